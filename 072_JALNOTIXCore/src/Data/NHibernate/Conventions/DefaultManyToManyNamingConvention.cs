/*
 * Names many-to-many join tables from the two entity names, sorted, joined by three underscores,
 * lowercased and wrapped in double quotes. Sorting makes both sides of a bidirectional pair agree:
 * Role and User give "role___user" whichever side is asked. Unidirectional collections use the
 * owning type and the child type.
 */
using System;
using System.Linq;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Inspections;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
    public class DefaultManyToManyNamingConvention : ManyToManyTableNameConvention
    {
        protected virtual string GetTableName(params Type[] types)
        {
            return "\"" + string.Join("___", types.Select(t => t.Name.Replace(".", "_")).OrderBy(s => s)).ToLower() + "\"";
        }

        protected override string GetBiDirectionalTableName(IManyToManyCollectionInspector collection, IManyToManyCollectionInspector otherSide)
        {
            return this.GetTableName(collection.EntityType, otherSide.EntityType);
        }

        protected override string GetUniDirectionalTableName(IManyToManyCollectionInspector collection) 
        {
            return this.GetTableName(collection.EntityType, collection.ChildType);
        }
    }
}
