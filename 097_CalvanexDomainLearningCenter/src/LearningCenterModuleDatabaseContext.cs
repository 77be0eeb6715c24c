/*
 * Database context for the learning center module that supplies its own NHibernate configuration
 * factory and a schema initializer built from the module, materials and plugins contexts.
 */
using Calvanex.Core.Data;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterModuleDatabaseContext : CalvanexModuleDatabaseContext
	{
		private IModuleContext _moduleContext;
		private Core.IModulePluginsContext _pluginsContext;
		private Core.IModuleMaterialsContext _materialsContext;

		/// <summary>
		/// The base class receives only the module and plugins contexts; the materials context is
		/// kept here for GetSchemaInitializer.
		/// </summary>
		public LearningCenterModuleDatabaseContext(IModuleContext moduleContext, Core.IModulePluginsContext pluginsContext, Core.IModuleMaterialsContext materialsContext)
			: base(moduleContext, pluginsContext)
		{
			_moduleContext = moduleContext;
            _pluginsContext = pluginsContext;
            _materialsContext = materialsContext;
		}

		protected override NHibernateConfigurationFactory CreateConfigurationFactory()
		{
			return new LearningCenterConfigurationFactory();
		}

		public override ISchemaInitializer GetSchemaInitializer()
		{
			return new LearningCenterSchemaInitializer(_moduleContext, _materialsContext, _pluginsContext);
		}
	}
}
