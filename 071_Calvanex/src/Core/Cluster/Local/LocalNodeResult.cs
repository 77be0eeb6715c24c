using System.Runtime.Serialization;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// Local node operation result
    /// </summary>
    [DataContract]
    public class LocalNodeResult
    {
        /// <summary>
        /// Gets or sets error message
        /// </summary>
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Gets or sets the value indicating whether the operation was successful.
        /// </summary>
        [DataMember]
        public bool IsSuccessful { get; set; }
    }
}
