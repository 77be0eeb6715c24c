using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
    public class DefaultTableNameConvention : IClassConvention
    {
        /// <summary>
        /// Note pgsql table name has to be quoted because converted to lower case otherwise.
        /// </summary>
        /// <param name="instance"></param>
        public virtual void Apply(IClassInstance instance)
        {
            // PostgreSQL folds unquoted names to lower case, so the name is quoted. For example,
            // class CustomerOrder maps to table "customerorder".
            instance.Table("\"" + instance.EntityType.Name.Replace(".", "_").ToLower() + "\"");
        }
    }
}
