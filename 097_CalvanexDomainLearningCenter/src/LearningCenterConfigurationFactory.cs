/*
 * Builds the NHibernate configuration for this module. It adds this assembly's exported types from
 * the Reporting, Entities, Overrides and DbCaching namespaces to the types the base factory
 * already supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calvanex.Core;
using Calvanex.Core.Data;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data.NHibernate.Events;
using JALNOTIX.Core.Msg;
using Calvanex.I18N;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Courses;
using Calvanex.Courses.StaticDefinitions;
using NHibernate.Mapping.ByCode.Conformist;
using Processing = NHibernate.Cfg;
using NHibernate.Mapping.ByCode;
using Calvanex.Domain.LearningCenter.DbCaching;

namespace Calvanex.Domain.LearningCenter
{
    public class LearningCenterConfigurationFactory
		: CalvanexConfigurationFactory
	{
		protected override IEnumerable<Type> AdditionalTypes()
		{
			// StartsWith also matches nested namespaces, such as anything under Entities. The base
			// types come first in the combined sequence.
			var extraTypes = typeof(LearningCenterConfigurationFactory).Assembly.GetExportedTypes()
				.Where(t =>
					t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.Reporting")
					||
					t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.Entities")
					||
					t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.Overrides")
					||
					t.Namespace.StartsWith("Calvanex.Domain.LearningCenter.DbCaching")
					);

			return base.AdditionalTypes().Concat(extraTypes);
		}

    }
}
