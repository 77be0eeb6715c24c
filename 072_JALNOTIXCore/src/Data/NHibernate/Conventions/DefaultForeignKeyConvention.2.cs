using System;
using FluentNHibernate;
using FluentNHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class DefaultForeignKeyConvention : ForeignKeyConvention
	{
		protected override string GetKeyName(Member property, Type type)
		{
			return property == null
					? type.Name + "Id"			// type is the Type of this instance
					: property.Name + "Id";		// property is the property for this Type
		}
	}
}
