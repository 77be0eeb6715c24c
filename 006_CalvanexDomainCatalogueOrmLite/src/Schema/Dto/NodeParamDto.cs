namespace Calvanex.Domain.Catalogue.OrmLite.Schema.Dto
{
	/// <summary>
	/// One entry of a node's Params or Settings as it is stored in the node row.
	/// </summary>
	public class NodeParamDto
	{
		public string Key { get; set; }

		public string Value { get; set; }
	}
}
