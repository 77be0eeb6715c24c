/*
 * Names each table after its entity's assembly and full type name, joined by a double underscore.
 * Dots and hyphens in the assembly name, and dots in the type name, become underscores. For
 * example, Calvanex.Orders.Order in assembly Calvanex gives Calvanex__Calvanex_Orders_Order.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;
using System;
using System.Reflection;

namespace Calvanex.Core.Data
{
    /// <summary>
    /// Implements a <see cref="IClassConvention"/> for naming of tables.
    /// </summary>
    public class TableNameConvention : IClassConvention
    {
        #region Methods

        public void Apply(IClassInstance instance)
        {
            AssemblyName assemblyName = instance.EntityType.Assembly.GetName();
            string module = assemblyName.Name.Replace(".", "_").Replace("-", "_");
            instance.Table(String.Format("{0}__{1}",
                module,
                instance.EntityType.FullName.Replace(".", "_")));
        }

        #endregion
    }
}
