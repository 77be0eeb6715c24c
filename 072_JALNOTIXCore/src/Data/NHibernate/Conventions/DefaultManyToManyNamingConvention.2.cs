/*
 * Names many-to-many join tables from the type names of both sides: sorted, joined by three
 * underscores, lower-cased and put in double quotes. Sorting makes both ends of a bidirectional
 * link produce the same name.
 */
using System;
using System.Linq;
using System.Text;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
	public class DefaultManyToManyNamingConvention : ManyToManyTableNameConvention
	{
		protected virtual string GetTableName(params Type[] types)
		{
			var sb = new StringBuilder();

			var orderedList = types.Select(t => t.Name.Replace(".", "_")).OrderBy(s => s);
			foreach (var name in orderedList) sb.Append(name + "___");
			// Drops the separator left after the last name, so Order and Product give
			// order___product.
			sb.Remove(sb.Length - 3, 3);

			return string.Format("\"{0}\"", sb.ToString().ToLower());
		}
		
		protected override string GetBiDirectionalTableName(IManyToManyCollectionInspector collection, IManyToManyCollectionInspector otherSide)
		{
			return GetTableName(collection.EntityType, otherSide.EntityType);
		}

		protected override string GetUniDirectionalTableName(IManyToManyCollectionInspector collection)
		{
			return GetTableName(collection.EntityType, collection.ChildType);
		}
	}
}
