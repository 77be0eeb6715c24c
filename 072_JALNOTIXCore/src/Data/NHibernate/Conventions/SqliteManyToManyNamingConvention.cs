/*
 * Overrides the join table name with assembly-qualified names that are neither quoted nor
 * lowercased. Example: types Shop.Data.User and Shop.Data.Role in assembly Shop.Data give
 * Shop_Data__Shop_Data_Role___Shop_Data__Shop_Data_User after sorting.
 */
using System;
using System.Linq;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
    public class SqliteManyToManyNamingConvention : DefaultManyToManyNamingConvention
    {
        protected override string GetTableName(params Type[] types)
        {
            var names = from t in types
                                select string.Join("__", new[]{
                                    t.Assembly.GetName().Name.Replace(".", "_"), 
                                    t.FullName.Replace(".", "_")
                                });

            return string.Join("___",
                names
                    .OrderBy(s => s));
        }
    }
}
