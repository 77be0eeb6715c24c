/*
 * Base class for hand-written entity maps that turns on dynamic insert and update, so generated
 * SQL lists only non-null columns on insert and changed columns on update.
 */
using System;
using FluentNHibernate.Mapping;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// Do not use, use AutoMappingConfigurationFactory instead.
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    [Obsolete]
    public abstract class NHibernateMap<TEntity> : ClassMap<TEntity>
        where TEntity : class, IEntity
    {
        protected NHibernateMap()
        {
            DynamicInsert();
            DynamicUpdate();


        }

        /// <summary>
        /// Chains to the default constructor first, so the dynamic settings apply here as well.
        /// </summary>
        protected NHibernateMap(string tableName) : this()
        {
            Table(tableName);
        }
    }
}
