/*
 * A training on a topic, identified by code and link, with responsive and confirmation flags
 * matching a content link and a flag for inclusion into the course.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class TopicTraining
    {
        public virtual Guid UniqueId { get; set; }

        public virtual string Code { get; set; }

        public virtual string Link { get; set; }


        public virtual bool IsResponsive { get; set; }

        public virtual bool NotRequireConfirm { get; set; }

        public virtual bool MaterialNotRequireConfirm { get; set; }

        public virtual bool IsTrainingIncludeIntoCourse { get; set; }
    }
}
