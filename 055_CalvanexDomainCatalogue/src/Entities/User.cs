using System;
using System.Collections.Generic;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Представляет собой обьект системного пользователя.
    /// </summary>
    public class User : UserBase, IOptimisticLocked<int, DateTime>
    {
        ICollection<Node> _nodes;

        /// <summary>
        /// Признак того, что системный пользователь глобальный (т.е. Системный администратор)
        /// </summary>
        public virtual bool IsGlobal { get; set; }

        public virtual AccessLevel AccessLevel { get; set; }

        /// <summary>
        /// Узлы которые входят в зону ответственности данного системного пользователя.
        /// </summary>
        public virtual ICollection<Node> Nodes {
            get {
                // Created lazily as an empty HashSet, so Nodes is never null on read.
                return _nodes ?? (_nodes = new HashSet<Node>());
            }
            protected set {
                // Null is rejected so the getter can keep its never-null rule.
                if (value == null) throw new ArgumentNullException("value");
                _nodes = value;
            }
        }

        public virtual string RosMinTrudApiKey { get; set; }

        public virtual String Description { get; set; }
        #region IOptimisticLocked<int,DateTime> Members

        /// <summary>
        /// Explicit implementation, so Timestamp is reachable only through the
        /// IOptimisticLocked&lt;int, DateTime&gt; interface and not from a plain User reference.
        /// </summary>
        DateTime IOptimisticLocked<int, DateTime>.Timestamp { get; set; }

        #endregion
    }
}
