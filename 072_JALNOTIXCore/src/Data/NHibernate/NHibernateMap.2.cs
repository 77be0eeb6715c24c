/*
 * Obsolete base for fluent class maps of IEntity types that turns on dynamic insert and update and
 * can also set the table name.
 */
using System;

using FluentNHibernate.Mapping;

namespace JALNOTIX.Core.Data.NHibernate
{
    [Obsolete]
    public abstract class NHibernateMap<TEntity> : ClassMap<TEntity> where TEntity : class, IEntity
    {
        protected NHibernateMap()
        {
            DynamicInsert();
            DynamicUpdate();
        }

        protected NHibernateMap(string tableName)
            : this()
        {
            // The parameterless constructor runs first, so dynamic insert and update are set
            // before the table name.
            Table(tableName);
        }
    }
}
