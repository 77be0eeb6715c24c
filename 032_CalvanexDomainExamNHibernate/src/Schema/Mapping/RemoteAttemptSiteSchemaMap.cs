/*
 * Registers remote sites under discriminator value 3 with offline flag and binding key columns.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class RemoteAttemptSiteSchemaMap : SubclassMap<RemoteSiteSchema>
    {
        public RemoteAttemptSiteSchemaMap()
        {
            DiscriminatorValue(3);
            Map(a => a.IsOffline);
            Map(a => a.BindingKey);
        }
    }
}
