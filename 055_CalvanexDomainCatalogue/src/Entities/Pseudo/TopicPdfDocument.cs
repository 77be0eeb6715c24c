/*
 * A PDF document attached to a topic, identified by id, name and file name.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class TopicPdfDocument
    {
        public virtual Guid UniqueId { get; set; }

        public virtual String Name { get; set; }

        public virtual String FileName { get; set; }
    }
}
