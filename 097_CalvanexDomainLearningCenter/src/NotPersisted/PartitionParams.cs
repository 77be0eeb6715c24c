namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// What a partition of flattened profile results is read by: the filter and the ordering.
    /// </summary>
    public class PartitionParams
    {
        public FlattenedProfileResultFilter Filter { get; set; }

        public OrderPart[] OrderByParts { get; set; }
    }
}
