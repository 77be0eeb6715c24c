namespace JALNOTIX.Core.Data.Entities
{
	public interface INamedEntity
	{
		string Name { get; set; }
	}
}
