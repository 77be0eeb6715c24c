namespace JALNOTIX.Core
{
	/// <summary>
	/// Describes module database provider
	/// </summary>
	public enum ModuleDatabaseProvider
	{
		PostgreSql = 1,
		Sqlite = 2
	}
}
