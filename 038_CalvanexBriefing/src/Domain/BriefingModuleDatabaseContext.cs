/*
 * Database context for the briefing module. It passes the module's context and plugins to the
 * shared base class, then substitutes briefing-specific pieces: the schema initializer, the
 * NHibernate configuration factory and the session context class.
 */
using NHibernate;
using Calvanex.Core;
using Calvanex.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core;

namespace Calvanex.Briefing.Domain
{
    public class BriefingModuleDatabaseContext : CalvanexModuleDatabaseContext
    {
        private readonly CalvanexModule _module;

        public BriefingModuleDatabaseContext(CalvanexModule module)
            : base(module.Context, module.Plugins)
        {
            if (module == null) throw new ArgumentNullException("module");
            _module = module;
        }

        public CalvanexModule Module
        {
            get { return _module; }
        }

        public override ISchemaInitializer GetSchemaInitializer()
        {
            return new BriefingSchemaInitializer(Module);
        }

        protected override NHibernateConfigurationFactory CreateConfigurationFactory()
        {
            return new BriefingConfigurationFactory();
        }

        public override NHibernateConfigurationCreateContext CreateConfigurationCreateContext()
        {
            var result = base.CreateConfigurationCreateContext();
            // Only the session context class is changed; every other setting in the create context
            // is kept as the base implementation built it.
            result.SessionContext = typeof(HybridWebSessionContext);
            return result;
        }
    }
}
