namespace Calvanex.Core.Cluster.Local
{
    using System.Runtime.Serialization;
    
    /// <summary>
    /// Provides information about node instance state.
    /// </summary>
    [DataContract]
    public class LocalNodeStateInfo
    {
        /// <summary>
        /// Gets or sets the node.
        /// </summary>
        [DataMember]
        public NodeInfo Node { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether node is alive.
        /// </summary>
        [DataMember]
        public bool IsAlive { get; set; }
    }
}
