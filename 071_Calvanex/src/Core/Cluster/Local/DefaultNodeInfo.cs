namespace Calvanex.Core.Cluster.Local
{
    using System;
    using System.Runtime.Serialization;
    using JALNOTIX.Core;

    /// <summary>
    /// The default implementation of <see cref="NodeInfo"/> to identify default node.
    /// </summary>
    [DataContract]
    public class DefaultNodeInfo : NodeInfo
    {
        /// <summary>
        /// Gets or sets the node name.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">
        /// Attempt to rename default node or to force it rename to anything else except <see cref="Platform.DefaultNodeName"/>.
        /// </exception>
        public override string Name
        {
            get { return JALNOTIX.Core.Platform.DefaultNodeName; }
            set
            {
                if (!JALNOTIX.Core.Platform.DefaultNodeName.Equals(value))
                    throw new InvalidOperationException("Can't rename default node");
            }
        }
    }
}
