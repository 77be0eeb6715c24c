/*
 * Applies a sequence of automapping alterations to one model as if they were a single alteration,
 * running each in enumeration order against the same AutoPersistenceModel.
 */
using System.Collections.Generic;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Alterations
{
    public class CompositeAlteration : IAutoMappingAlteration
    {
        private IEnumerable<IAutoMappingAlteration> _alterations;

        public CompositeAlteration(IEnumerable<IAutoMappingAlteration> alterations)
        {
            // Kept without copying, so a lazy query passed in here is evaluated again on every
            // Alter call.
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
