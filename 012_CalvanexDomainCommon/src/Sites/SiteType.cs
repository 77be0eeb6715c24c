namespace Calvanex.Domain.Common.Sites
{
    /// <summary>
    /// Тип сайта
    /// </summary>
    public enum SiteType
    {
        /// <remarks/>
        CurrentNode = 1,

        /// <remarks/>
        ForeignNode = 2,

        /// <remarks/>
        Remote = 3,

        /// <remarks>The current node under the names the exam sites use</remarks>
        Local = CurrentNode,
        NodeCurrent = CurrentNode,

        /// <remarks>A foreign node under the name the exam sites use</remarks>
        Node = ForeignNode
    }
}
