namespace JALNOTIX.Core.Data
{
	public interface IConnectionStringProvider
	{
		string ConnectionString { get; }
		bool DatabaseExists { get; }
	}
}
