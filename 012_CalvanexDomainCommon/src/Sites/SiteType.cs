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
        Remote = 3
    }
}
