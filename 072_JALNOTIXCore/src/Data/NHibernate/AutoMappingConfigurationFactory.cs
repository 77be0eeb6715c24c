/*
 * Builds the Fluent NHibernate automapping for a module assembly. Types there assignable to
 * IEntity are scanned, and each public generic collection property whose first type argument is
 * the declaring entity gets a ManyToManyOnSelfAlteration. On top of the base conventions it adds
 * the foreign-key and cascade conventions, and mapping overrides from the same assembly are
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Cfg;
using FluentNHibernate.Conventions;
using JALNOTIX.Core.Data.NHibernate.Alterations;
using JALNOTIX.Core.Data.NHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// Basics are taken from http://nhforge.org/blogs/nhibernate/archive/2011/03/07/10-ways-to-avoid-fluent-nhibernate-automapping-pitfalls.aspx
    /// I mean about many to many to self when both collection sides are marked as Inverse(), connections are 
    /// saved in duplicated way :( So, some hack must be implemented.
    /// </summary>
    public class AutoMappingConfigurationFactory : NHibernateConfigurationFactory
    {
        protected override void SetConventions(IConventionFinder conventions)
        {
            base.SetConventions(conventions);
            // Added after the base call, so they sit alongside DefaultLazy.Always rather than
            // replacing it.
            conventions.Add<DefaultForeignKeyConvention>();
            conventions.Add<DefaultCascadeConvention>();
        }

        protected virtual void AddManyToManyOnSelfAlterations(AutoMappingAlterationCollection alterations, IEnumerable<Type> entities)
        {
            // Example: an entity Category with IList<Category> Children yields one alteration for
            // Children, while an IList<Product> property on Category is skipped because its first
            // type argument is not Category. The query is deferred and runs when the composite
            // alteration enumerates it.
            var manyToManyOnSelfAlterations =
                from e in entities
                from p in e.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.PropertyType.IsGenericType 
                        && typeof(System.Collections.IEnumerable).IsAssignableFrom( p.PropertyType.GetGenericTypeDefinition())
                        && p.PropertyType.GetGenericArguments().First().Equals(e))
                select new ManyToManyOnSelfAlteration(e, p);

            alterations.Add(new CompositeAlteration(manyToManyOnSelfAlterations));
        }

        protected override void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
        {
            // Also deferred, so the assembly is scanned only when the alterations run.
            var allEntities = ctx.Assembly.GetTypes().Where(t => typeof (IEntity).IsAssignableFrom(t));
            var autoMappingConfig = ctx.AutoMappingConfiguration;
            // The configured type is created through its parameterless constructor.
            var autoMappingConfigObject = (IAutomappingConfiguration) Activator.CreateInstance(autoMappingConfig);
            Action<AutoMappingAlterationCollection> addAlterations =
                a => { AddManyToManyOnSelfAlterations(a, allEntities); };

            // Database-specific conventions are set up before the ones from SetConventions.
            mapping.AutoMappings.Add(
                AutoMap.Assembly(ctx.Assembly, autoMappingConfigObject)
                    .Alterations(addAlterations)
                    .UseOverridesFromAssembly(ctx.Assembly)
                    .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                    .Conventions.Setup(SetConventions)
                );
        }
    }
}
