/*
 * Plain data holders describing a profile, its learning duration and its list of coded materials.
 */
using System.Collections.Generic;
using Calvanex.Domain.Exam;

namespace Calvanex.Reporting.Protocols
{
    public class MetaProfile
    {
        public string Name { get; set; }
        public string AlternativeName { get; set; }
        /// <summary>
        /// Falls back to Name when AlternativeName is null, empty or only whitespace.
        /// </summary>
        public string AlternativeNameOrName => string.IsNullOrWhiteSpace(AlternativeName) ? Name : AlternativeName;
        public string LearningDurationInHours { get; set; }
        public ICollection<MetaMaterial> Materials { get; set; }
    }

    public class MetaMaterial
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
