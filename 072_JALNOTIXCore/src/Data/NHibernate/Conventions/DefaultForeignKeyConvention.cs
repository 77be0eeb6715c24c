/*
 * Names foreign key columns by appending Id: a property Owner gives OwnerId, and with no property
 * the type name is used instead, so type User gives UserId.
 */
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
                                       ? type.Name + "Id"
                                       : property.Name + "Id";
        }
    }
}
