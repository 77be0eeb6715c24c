/*
 * Describes a material's instruction and training modules. A theme passes only when every module
 * in it passes. A null module collection counts as passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calvanex.Exam.Domain.ValueObjects
{
    [DataContract]
    public class MaterialTheme
    {
        [DataMember]
        public ICollection<InstructionModule> InstructionModules { get; set; }

        [DataMember]
        public ICollection<TrainingModule> TrainingModules { get; set; }

        public bool IsPassed()
        {
            // A training module passes when its own training is passed and, if it has SCORM
            // content, that SCORM part is passed too.
            return InstructionModules?.All(e => e.IsPassed) != false && TrainingModules?.All(e => (!e.IsTrainingHasScorm || e.IsScormModulePassed) && e.IsTrainingModulePassed) != false;
        }
    }

    [DataContract]
    public class InstructionModule
    {
        [DataMember]
        public Guid InstructionModuleId { get; set; }

        [DataMember]
        public bool IsPassed { get; set; }
    }

    [DataContract]
    public class TrainingModule
    {
        [DataMember]
        public Guid TrainigModuleId { get; set; }

        [DataMember]
        public bool IsTrainingHasScorm { get; set; }

        [DataMember]
        public bool IsScormModulePassed { get; set; }

        [DataMember]
        public bool IsTrainingModulePassed { get; set; }
    }
}
