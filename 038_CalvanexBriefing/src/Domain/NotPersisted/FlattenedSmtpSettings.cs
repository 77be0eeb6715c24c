/*
 * Minimal projection of SMTP settings: an id and the transport type.
 */
using Calvanex.Core.Cluster.Local;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class FlattenedSmtpSettings
    {
        public int Id { get; set; }
        
        public TransportType TransportType { get; set; }
    }
}
