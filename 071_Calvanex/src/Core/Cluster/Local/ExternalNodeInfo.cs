namespace Calvanex.Core.Cluster.Local
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The node instance representation.
    /// </summary>
    [DataContract]
    public class ExternalNodeInfo : NodeInfo
    {
        /// <summary>
        /// Gets or sets the module path.
        /// </summary>
        [DataMember(IsRequired = true)]
        public virtual string Path { get; set; }
    }
}
