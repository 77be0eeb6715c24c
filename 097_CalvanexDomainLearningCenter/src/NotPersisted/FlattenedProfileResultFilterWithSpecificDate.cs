using System;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// A flattened profile result filter taken as of one given date.
    /// </summary>
    public class FlattenedProfileResultFilterWithSpecificDate : FlattenedProfileResultFilter
    {
        public DateTime SpecificDate { get; set; }
    }
}
