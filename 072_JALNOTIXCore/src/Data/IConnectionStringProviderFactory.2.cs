namespace JALNOTIX.Core.Data
{
	public interface IConnectionStringProviderFactory
	{
		IConnectionStringProvider CreateProvider(string nodeName);
	}
}
