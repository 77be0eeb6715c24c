/*
 * A SCORM package on a topic: name, link, and the iSpring, responsive and no-confirmation flags
 * that a content link also carries.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class TopicScorm
    {
        public virtual Guid UniqueId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Link { get; set; }

        public virtual bool ISpringIntegration { get; set; }

        public virtual bool IsResponsive { get; set; }

        public virtual bool NotRequireConfirm { get; set; }
    }
}
