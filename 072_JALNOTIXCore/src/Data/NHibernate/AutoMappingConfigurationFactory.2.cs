/*
 * Builds automapped NHibernate mappings for the IEntity types in the context's assembly.
 * ConfigureMapping creates the automapping configuration from the type the context names. It adds
 * many-to-many-on-self alterations for collections of an entity's own type and applies overrides
 * from the same assembly. Database-specific conventions are set up before the shared ones, which
 * here include the default foreign key and cascade conventions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using JALNOTIX.Core.Data.NHibernate.Alterations;
using JALNOTIX.Core.Data.NHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class AutoMappingConfigurationFactory : NHibernateConfigurationFactory
    {
        protected override void SetConventions(IConventionFinder conventions)
        {
            // The base conventions, which default mappings to lazy loading, are added before the
            // two below.
            base.SetConventions(conventions);
            conventions.Add<DefaultForeignKeyConvention>();
            conventions.Add<DefaultCascadeConvention>();
        }

        protected virtual void AddManyToManyOnSelfAlterations(AutoMappingAlterationCollection alterations, IEnumerable<Type> entities)
        {
            var manyToManyOnSelfAlterations = entities.SelectMany(
                 e => e
                     .GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                     .Where(p => p.PropertyType.IsGenericType && typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType.GetGenericTypeDefinition()) && p.PropertyType.GetGenericArguments().First().Equals(e))
                     .Select(p => new ManyToManyOnSelfAlteration(e, p))
                 );

            // All qualifying properties across every entity are added together as one composite
            // alteration.
            alterations.Add(new CompositeAlteration(manyToManyOnSelfAlterations));
        }

        protected override void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
        {
            // Interfaces and abstract types implementing IEntity are collected too; the
            // automapping configuration's own ShouldMap still decides which types get mapped.
            var entities = ctx.Assembly.GetTypes().Where(t => typeof(IEntity).IsAssignableFrom(t));
            // The type named by the context needs a parameterless constructor and must implement
            // IAutomappingConfiguration, or this creation or cast throws.
            var autoMappingConfiguration = (IAutomappingConfiguration) Activator.CreateInstance(ctx.AutoMappingConfiguration);

            mapping.AutoMappings.Add(
                AutoMap
                    .Assembly(ctx.Assembly, autoMappingConfiguration)
                    .Alterations(a => AddManyToManyOnSelfAlterations(a, entities))
                    .UseOverridesFromAssembly(ctx.Assembly)
                    .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                    .Conventions.Setup(SetConventions));
        }
    }
}
