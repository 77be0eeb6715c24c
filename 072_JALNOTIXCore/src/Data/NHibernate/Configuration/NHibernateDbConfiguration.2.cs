using System;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Configuration
{
	public abstract class NHibernateDbConfiguration
	{
		public abstract IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString);
		public abstract void SetupSpecificConventions(IConventionFinder conventions);
		
		protected abstract Type ConnectionProvider { get; }
		protected abstract Type Driver { get; }
		protected abstract Type Dialect { get; }

		protected virtual bool ShowSql { get; set; }
	}
}
