/*
 * Builds join table names from the assembly name and full type name of each side, with dots turned
 * into underscores. The parts are sorted and joined by three underscores, with no quoting or
 * lower-casing.
 */
using System;
using System.Linq;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class SqliteManyToManyNamingConvention : DefaultManyToManyNamingConvention
	{
		protected override string GetTableName(params Type[] types)
		{
			var orderedList = types.Select(t => string.Join("__", t.Assembly.GetName().Name.Replace(".", "_"), t.FullName.Replace(".", "_"))).OrderBy(s => s);
			return string.Join("___", orderedList);
		}
	}
}
