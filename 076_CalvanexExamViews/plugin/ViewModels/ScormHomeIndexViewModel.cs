using System.Collections.Generic;

namespace Calvanex.Exam.ViewModels
{
    /// <summary>
    /// The courses tree of the exam opened from a SCORM package (Home/ExamScormCoursesTree).
    /// </summary>
    public class ScormHomeIndexViewModel
    {
        public string CalvanexPath { get; set; }

        public string EmployeeFullName { get; set; }

        public object TreeData { get; set; }

        public IEnumerable<object> PassedMaterials { get; set; }

        public string ProfileActivationMessage { get; set; }
    }
}
