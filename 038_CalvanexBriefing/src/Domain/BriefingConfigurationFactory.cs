/*
 * Adds to the base factory's type list every public type of this assembly whose namespace starts
 * with the Entities, Overrides or Views prefix under Calvanex.Briefing.Domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core.Data;

namespace Calvanex.Briefing.Domain
{
    public class BriefingConfigurationFactory : CalvanexConfigurationFactory
    {
        protected override IEnumerable<Type> AdditionalTypes()
        {
            // StartsWith also matches nested namespaces, so a type in
            // Calvanex.Briefing.Domain.Entities.Sub is included too.
            var mapTypes = typeof(BriefingConfigurationFactory).Assembly.GetExportedTypes()
                .Where(t => t.Namespace.StartsWith("Calvanex.Briefing.Domain.Entities") ||
                    t.Namespace.StartsWith("Calvanex.Briefing.Domain.Overrides") ||
                    t.Namespace.StartsWith("Calvanex.Briefing.Domain.Views"));

            return base.AdditionalTypes().Concat(mapTypes);
        }
    }
}
