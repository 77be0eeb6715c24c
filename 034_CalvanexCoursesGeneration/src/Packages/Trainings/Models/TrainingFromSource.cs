/*
 * Carries one training as read from a source: its name, code, material id and version, SCORM
 * reference, exercise settings and themes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses.Model.Dto;

namespace Calvanex.Courses.Generation.Packages.Trainings.Models
{
    public class TrainingFromSource
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public Guid LearningMaterialId { get; set; }

        public int Version { get; set; }

        public ScormReferenceDto Scorm { get; set; }

        public int ExerciseVariantsCount { get; set; }

        public int AcceptableFailCount { get; set; }

        public ICollection<TrainingThemeDto> Themes { get; set; }
        
        public bool DontShuffleQuestions { get; set; }

        public bool MaterialNotRequireConfirm { get; set; }

        public bool HasExercises()
        {
            // True only when Themes is not null and at least one theme reports exercises; a null
            // or empty collection gives false.
            return Themes?.Any(t => t.HasExercises()) == true;
        }
    }
}
