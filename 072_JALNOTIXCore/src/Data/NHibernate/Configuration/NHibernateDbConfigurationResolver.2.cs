using JALNOTIX.Core.Data.NHibernate.Configuration.PostgreSql;
using JALNOTIX.Core.Data.NHibernate.Configuration.SQLite;

namespace JALNOTIX.Core.Data.NHibernate.Configuration
{
	public static class NHibernateDbConfigurationResolver
	{
		public static NHibernateDbConfiguration ResolveBy(bool showSql, ModuleDatabaseProvider moduleDatabaseProvider)
		{
			switch (moduleDatabaseProvider)
			{
				case ModuleDatabaseProvider.PostgreSql:
					return new PostgreSqlNHibernateDbConfiguration(showSql);
				case ModuleDatabaseProvider.Sqlite:
					return new SQLiteNHibernateDbConfiguration(showSql);
				default:
					return new PostgreSqlNHibernateDbConfiguration(showSql);
			}
		}
	}
}
