/*
 * Name, quota and root activation key resolved from a custom node's activation key, compared
 * against the node by DefaultSupervisor.IsValid.
 */
using System.Net.NetworkInformation;
using System.Security.Cryptography;

using Calvanex.Supervisor.Shared;

namespace Calvanex.Supervisor.Domain.ValueObjects
{
    public class CustomNodeActivationKeyInfo
    {
        public string Name { get; set; }
        public int Quota { get; set; }
        public string RootActivationKey { get; set; }
    }
}
