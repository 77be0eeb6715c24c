/*
 * Data-contract form of the proxy settings that the update policy scrapes from a config file and
 * stores as JSON; the use flag is set only when an address was found.
 */
using System.Runtime.Serialization;

namespace Calvanex.UpdatePolicies.From_5_4_0_To_5_4_1
{
    [DataContract]
    public class NetworkProxyServerSettings
	{
        [DataMember]
        public virtual bool UseNetworkProxyServerSettings { get; set; }
        [DataMember]
        public virtual string ProxyAddress { get; set; }
        [DataMember]
        public virtual bool BypassProxyOnLocal { get; set; }
        [DataMember]
        public virtual string ProxyLogin { get; set; }
        [DataMember]
        public virtual string ProxyPassword { get; set; }
    }
}
