/*
 * Names each entity's table after its assembly and full type name. Dots become underscores in
 * both, and hyphens too in the assembly name, so type App.User in assembly App-Core gives
 * App_Core__App_User.
 */
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace JALNOTIX.Core.Data.NHibernate.Conventions
{
    public class SqliteTableNameConvention : IClassConvention
    {
        public virtual void Apply(IClassInstance instance)
        {
            var assemblyTitle =  instance.EntityType.Assembly.GetName().Name.Replace(".", "_").Replace("-", "_");
            instance.Table(string.Format("{0}__{1}", assemblyTitle, instance.EntityType.FullName.Replace(".", "_")));
        }
    }
}
