/*
 * Extends the Calvanex NHibernate configuration with the learning-center module's persistent types
 * and fluent mappings. AdditionalTypes appends to the base type list the exported types of the
 * CalvanexConfiguration assembly that IsModuleType accepts. ConfigureMapping runs the base
 * mappings, then adds every fluent mapping from the exam attempts assembly and three reporting
 * mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Configuration;
using Calvanex.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Reporting.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter
{
    public class LearningCenterConfigurationFactory : CalvanexConfigurationFactory
    {
        protected override IEnumerable<Type> AdditionalTypes()
        {
            // Prefix match also includes sub-namespaces. Types are taken from the assembly of
            // CalvanexConfiguration.
            IEnumerable<Type> types = typeof (CalvanexConfiguration).Assembly.GetExportedTypes().Where(IsModuleType);
            
            return base.AdditionalTypes().Concat(types);
        }

        /// <summary>
        /// The module's own entities and overrides (Calvanex.dll holds the other modules' too).
        /// </summary>
        protected override bool IsModuleType(Type t)
        {
            // Namespace is null for types in the global namespace, so it is tested before
            // StartsWith; a plain prefix test also accepts a sibling such as
            // Calvanex.Domain.LearningCenter.EntitiesX.
            return t.Namespace != null && (t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.Entities") ||
                   t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.Overrides"));
        }

        /// <summary>
        /// Gives derived factories the base type list alone, without this class's module types.
        /// </summary>
        protected IEnumerable<Type> AdditionalTypesFromCalvanexCore() {
            return base.AdditionalTypes();
        }

        protected override void ConfigureMapping(NHibernateConfigurationCreateContext ctx, FluentNHibernate.Cfg.MappingConfiguration mapping)
        {
            // The base mappings go in first, and the module's mappings are then added to the same
            // mapping configuration.
            base.ConfigureMapping(ctx, mapping);

            mapping.FluentMappings.AddFromAssemblyOf<NHibernateAttemptFactory>();
            mapping.FluentMappings.Add(typeof (EmployeeProfileCacheMapping));
            mapping.FluentMappings.Add(typeof (FinishedCoursesByProfileMapping));
            mapping.FluentMappings.Add(typeof (ReportMapping));
        }
    }
}
