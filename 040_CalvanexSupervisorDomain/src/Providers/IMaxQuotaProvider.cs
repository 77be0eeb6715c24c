using System.Collections.Generic;

using Calvanex.Supervisor.Domain.Entities;

namespace Calvanex.Supervisor.Domain.Providers
{
    public interface IMaxQuotaProvider
    {
        /// <summary>
        /// The total quota of the custom nodes; -1 means no limit.
        /// </summary>
        int Get(ICollection<KVPartition> kvPartitions);
    }
}
