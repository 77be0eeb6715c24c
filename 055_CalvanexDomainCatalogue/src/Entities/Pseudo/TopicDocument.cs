/*
 * A document attached to a topic, with its name, file name, and flags for having files, a body and
 * a heading.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class TopicDocument
    {
        public virtual Guid UniqueId { get; set; }

        public virtual String Name { get; set; }

        public virtual String FileName { get; set; }

        public virtual bool HasFiles { get; set; }

        public virtual bool HasBody { get; set; }

        public virtual bool HasHeading { get; set; }
    }
}
