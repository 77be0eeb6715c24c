namespace Calvanex.Core.Cluster.Local
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Compares instances of <see cref="NodeInfo"/>.
    /// </summary>
    public class LocalNodeInfoEqualityComparer : IEqualityComparer<NodeInfo>
    {
        #region IEqualityComparer<NodeInfo> Members

        /// <summary>
        /// Compares to node infos using <see cref="NodeInfo.Name"/> property.
        /// </summary>
        /// <param name="x">The first node.</param>
        /// <param name="y">The second node.</param>
        /// <returns>`true` if instances are equal, otherwise `false`.</returns>
        public bool Equals(NodeInfo x, NodeInfo y)
        {
            if (x == null && y == null)
                return true;
            if (x == null ^ y == null)
                return false;

            if (!x.GetType().Equals(y.GetType()))
                return false;

            return string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Calculates hash code using <see cref="NodeInfo.Name"/> property
        /// and a type of the node info instance.
        /// </summary>
        /// <param name="obj">The node info instance to calcualte hash for.</param>
        /// <returns>A hash code based on name and type name.</returns>
        public int GetHashCode(NodeInfo obj)
        {
            if (obj == null)
                return 0;

            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name) + obj.GetType().GetHashCode();
        }

        #endregion
    }
}
