/*
 * A payload pairing an old and a new tag name with a node Guid.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System;

    public class RenameProfileTagEvent
    {
        public string OldTagName { get; set; }
        public string NewTagName { get; set; }
        public Guid CalvanexNodeId { get; set; }
    }
}
