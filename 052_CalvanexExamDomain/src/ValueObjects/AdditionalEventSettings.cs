/*
 * Extra event settings read from JSON: a training flag, an optional preparation material, and
 * material themes that pass only when all their modules pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Calvanex.Exam.Domain.ValueObjects
{
    [DataContract]
    public class AdditionalEventSettings
    {
        [DataMember]
        public bool IsTraining { get; set; }
        
        [DataMember]
        public Guid? PrepareMaterialId { get; set; }

        [DataMember]
        public ICollection<MaterialTheme> MaterialThemes { get; set; }

        /// <summary>
        /// Returns true when MaterialThemes is null or empty, or when every theme passes.
        /// </summary>
        public bool IsAllThemesPassed() => MaterialThemes?.All(e => e.IsPassed()) != false; 
    }
}
