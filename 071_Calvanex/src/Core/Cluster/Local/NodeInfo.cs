namespace Calvanex.Core.Cluster.Local
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// The node representation.
    /// Enhance this type to specify node startup details.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DefaultNodeInfo))]
    [KnownType(typeof(LocalNodeInfo))]
    [KnownType(typeof(ExternalNodeInfo))]
    public abstract class NodeInfo
    {
        /// <summary>
        /// Initializes new instance of <see cref="NodeInfo"/> class.
        /// </summary>
        public NodeInfo()
        {
            Params = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets node name. This is an unique identifier of node instance inside a cluster.
        /// </summary>
        [DataMember]
        public virtual string Name { get; set; }

        /// <summary>
        /// Gets or sets node port.
        /// </summary>
        [DataMember]
        public virtual int Port { get; set; }

        /// <summary>
        /// Gets custom parameters for node.
        /// </summary>
        [DataMember]
        public virtual Dictionary<string, string> Params { get; protected set; }
    }
}
