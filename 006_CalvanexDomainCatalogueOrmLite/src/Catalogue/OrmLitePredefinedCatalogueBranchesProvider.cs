/*
 * Supplies the predefined personal-normative container branches from the base provider, each
 * wrapped in a LazyContainerBranchWrapper bound to the connection factory.
 * GetPersonalNormativeSubBranch returns the default sub-branch for its name. For any other name it
 * builds a branch under the personal normative branch and takes its id and order from a stored row
 * with the same name, if one exists.
 */
using System;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
	public class OrmLitePredefinedCatalogueBranchesProvider : PredefinedCatalogueBranchesProviderBase
	{
		private IDbConnectionFactory _connectionFactory;

		public OrmLitePredefinedCatalogueBranchesProvider(IDbConnectionFactory connectionFactory)
		{
			if (connectionFactory == null)
			{
				throw new ArgumentNullException("connectionFactory");
			}
			_connectionFactory = connectionFactory;
		}

#pragma warning disable 672
		public override ContainerBranch PersonalNormativeBranch
		{
			get
			{
				// A new wrapper is returned on every get, so callers do not share one instance.
				return new LazyContainerBranchWrapper(_connectionFactory, base.PersonalNormativeBranch);
			}
		}

		public override ContainerBranch PersonalNormativeDefaultSubBranch
		{
			get
			{
				return new LazyContainerBranchWrapper(_connectionFactory, base.PersonalNormativeDefaultSubBranch);
			}
		}
#pragma warning restore 672

		public override ContainerBranch GetPersonalNormativeSubBranch(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentException("name must contain value");
			}
			name = name.Trim();
			// The comparison uses the trimmed name and ignores case, so " Default " matches a
			// default named "default".
			if (string.Equals(name, PersonalNormativeDefaultSubBranch.Name, StringComparison.OrdinalIgnoreCase))
			{
				return PersonalNormativeDefaultSubBranch;
			}
			// Order 100000 applies when no stored branch has this name.
			var res = new SimpleContainerBranch(PersonalNormativeBranch)
			{
				Name = name,
				Order = 100000,
				Origin = default(CourseSource),
				CatalogueType = MaterialType.None
			};
			using (var db = _connectionFactory.CreateDbConnection())
			{
				// The lookup matches the trimmed name exactly, and only the first matching row is
				// used.
				var foundBranch = db.FirstOrDefault<ContainerBranchUidDto>("Name = {0}", name);
				if (foundBranch != null)
				{
					res.UniqueId = foundBranch.UniqueId;
					res.Order = foundBranch.Order;
				}
			}
			return new LazyContainerBranchWrapper(_connectionFactory, res);
		}
	}
}
