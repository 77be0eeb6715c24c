/*
 * Limits entity mapping to the creation context's own assembly. Plugin assemblies are left out,
 * and a plain NHibernateConfigurationCreateContext is enough.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calvanex.Core.Data
{
    public class LocalCalvanexConfigurationFactory : CalvanexConfigurationFactory
    {
        #region Methods

        protected override IEnumerable<Assembly> GetEntityAssemblies(JALNOTIX.Core.Data.NHibernate.NHibernateConfigurationCreateContext ctx)
        {
            return Enumerable.Repeat(ctx.Assembly, 1);
        }

        #endregion
    }
}
