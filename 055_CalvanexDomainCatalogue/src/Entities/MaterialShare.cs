using System.Collections.Generic;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Информация о расшаренности материала
    /// </summary>
    public class MaterialShare
    {
        public MaterialShare()
        {
            // Starts empty, so a new share is open on no nodes until some are added.
            Nodes = new List<Node>();
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Ветка материала к которой привязана расшаренность
        /// </summary>
        public virtual MaterialBranch Branch { get; set; }

        /// <summary>
        /// ID узлов на которых открыта расшаренность информации
        /// </summary>
        public virtual IList<Node> Nodes { get; protected set; }
    }
}
