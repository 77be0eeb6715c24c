namespace Calvanex.Core.Cluster.Local
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents node.
    /// </summary>
    [DataContract]
    public class LocalNodeInfo : NodeInfo
    {
        /// <summary>
        /// Gets or sets key, which allows node starting.
        /// <b>NULL</b> - disallow.
        /// </summary>
        [DataMember]
        public virtual string ActivationKey { get; set; }
    }
}
