/*
 * FluentNHibernate automapping override for LoginResult.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    public class LoginResultAutoMappingOverride : IAutoMappingOverride<LoginResult>
    {
        public void Override(AutoMapping<LoginResult> mapping)
        {
            // Maps Worker as a many-to-one reference.
            mapping.References(e => e.Worker);
        }
    }
}
