/*
 * Holds a list of training entries, which the constructor starts empty, plus flags for including
 * trainings into the course and for material confirmation.
 */
using System.Collections.Generic;
using Calvanex.Courses;

namespace Calvanex.Courses.Generation.Packages.Trainings.Models
{
    public class TrainingData
    {
        public TrainingData()
        {
            Trainings = new List<TrainingInfo>();
        }

        public List<TrainingInfo> Trainings { get; set; }

        public bool IsTrainingIncludeIntoCourse { get; set; }

        public bool MaterialNotRequireConfirm { get; set; }
    }
}
