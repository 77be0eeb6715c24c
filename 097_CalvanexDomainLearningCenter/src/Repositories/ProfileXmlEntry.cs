using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// A profile as the profile list file describes it: name, periodicity, early exam access,
    /// exam areas and the codes of its courses.
    /// </summary>
    public class ProfileXmlEntry
    {
        public string Name { get; set; }

        public int Periodicity { get; set; }

        public int ExamEarlyAccessInDays { get; set; }

        public List<string> ExamAreas { get; set; }

        public List<string> CourseCodes { get; set; }
    }
}
