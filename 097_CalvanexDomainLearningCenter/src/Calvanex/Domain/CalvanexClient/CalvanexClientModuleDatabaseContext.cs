/*
 * Database context of the client module that passes the module's context, plugins and materials to
 * the learning center base. It swaps in the client schema initializer, which receives the whole
 * module kept by the constructor.
 */
using Calvanex.Core;
using Calvanex.Domain.LearningCenter;
using Calvanex.Validation;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Validation;

namespace Calvanex.Domain.CalvanexClient
{
	public class CalvanexClientModuleDatabaseContext : LearningCenterModuleDatabaseContext
	{
        CalvanexMaterialsModule _module;

		public CalvanexClientModuleDatabaseContext(CalvanexMaterialsModule module)
			: base(module.Context, module.Plugins, module.Materials)
		{
            _module = module;
		}

		#region IModuleDatabaseContext Members

		public override ISchemaInitializer GetSchemaInitializer()
		{
			return new CalvanexClientSchemaInitializer(_module);
		}

		#endregion
	}
}
