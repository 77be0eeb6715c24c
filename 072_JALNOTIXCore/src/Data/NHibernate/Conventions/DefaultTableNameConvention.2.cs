/*
 * Names each class's table after its type name, lower-cased and in double quotes, so OrderLine
 * maps to "orderline".
 */
using FluentNHibernate;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class DefaultTableNameConvention : IClassConvention
	{
		public virtual void Apply(IClassInstance instance)
		{
			instance.Table(string.Format("\"{0}\"", instance.EntityType.Name.Replace(".", "_").ToLower()));
		}
	}
}
