using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calvanex.Core.Update;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// The update policies of this assembly (the classes marked [Policy]), each as the versions it
    /// migrates between. A restored snapshot is migrated again by those from its version on.
    /// </summary>
    public static class UpdatePolies
    {
        public static List<UpdatePolicyInfo> PolicyList
        {
            get
            {
                return typeof(UpdatePolies).Assembly.GetTypes()
                    .Select(t => t.GetCustomAttribute<PolicyAttribute>(false))
                    .Where(a => a != null)
                    .Select(a => new UpdatePolicyInfo(a.CurrentVersion, a.TargetVersion, a.Priority))
                    .ToList();
            }
        }
    }
}
