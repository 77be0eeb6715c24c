namespace Calvanex.Domain.Catalogue.OrmLite.Schema.Dto
{
    /// <summary>
    /// One key/value entry of a node's Params or Settings, stored serialized in the Nodes row.
    /// </summary>
    public class NodeParamDto
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
