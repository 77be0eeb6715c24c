namespace Calvanex.Domain.Common.Nodes
{
    /// <summary>
    /// Тип узла
    /// </summary>
    public enum NodeType
    {
        /// <remarks/>
        Default = 1,

        /// <remarks/>
        Local = 2,

        /// <remarks/>
        External = 3,
    }
}
