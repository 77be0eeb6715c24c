namespace Calvanex.Domain.Common.Nodes
{
    /// <summary>
    /// Тип события изменения ноды
    /// </summary>
    public enum NodeChanges
    {
        /// <remarks/>
        ChangedRemotely = 0,

        /// <remarks/>
        NodeIncluded = 1,

        /// <remarks/>
        NodeExcluded = 2,

        /// <remarks/>
        NodeUpdated = 3,
    }
}
