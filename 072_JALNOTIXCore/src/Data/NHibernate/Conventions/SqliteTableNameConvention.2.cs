/*
 * Names each table from its assembly and full type name, with separators turned into underscores.
 * For example, assembly Shop-Core with type Shop.Core.Order gives Shop_Core__Shop_Core_Order.
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class SqliteTableNameConvention : IClassConvention
	{
		public virtual void Apply(IClassInstance instance)
		{
			var asmName = (instance.EntityType).Assembly.GetName().Name.Replace(".", "_").Replace("-", "_");
			instance.Table(string.Format("{0}__{1}", asmName, instance.EntityType.FullName.Replace(".", "_")));
		}
	}
}
