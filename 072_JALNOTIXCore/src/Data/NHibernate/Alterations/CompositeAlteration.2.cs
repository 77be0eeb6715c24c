/*
 * Applies a set of automapping alterations to one model, calling each in the order the sequence
 * yields them.
 */
using System.Collections.Generic;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace JALNOTIX.Core.Data.NHibernate.Alterations
{
	public class CompositeAlteration : IAutoMappingAlteration
	{
		private readonly IEnumerable<IAutoMappingAlteration> _alterations;

		public CompositeAlteration(IEnumerable<IAutoMappingAlteration> alterations)
		{
			// The sequence reference is kept as given and enumerated again on every Alter call.
			_alterations = alterations;
		}

		public void Alter(AutoPersistenceModel model)
		{
			foreach (var alteration in _alterations)
			{
				alteration.Alter(model);
			}
		}
	}
}
