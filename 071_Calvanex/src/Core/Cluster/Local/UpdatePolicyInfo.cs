using System;

namespace Calvanex.Core.Cluster.Local
{
    /// <summary>
    /// One update policy as the update utility runs it (/policy:"from=>to" and its arguments);
    /// ordered by the version it starts from, then by its priority.
    /// </summary>
    public class UpdatePolicyInfo : IComparable<UpdatePolicyInfo>
    {
        public UpdatePolicyInfo(string currentVersion, string targetVersion, int priority)
        {
            CurrentVersion = currentVersion;
            TargetVersion = targetVersion;
            Priority = priority;
            Args = string.Empty;
        }

        public string CurrentVersion { get; private set; }

        public string TargetVersion { get; private set; }

        public int Priority { get; private set; }

        public string Args { get; set; }

        public int CompareTo(UpdatePolicyInfo other)
        {
            var result = VersionNumberComparer.Compare(CurrentVersion, other.CurrentVersion);
            return result != 0 ? result : Priority.CompareTo(other.Priority);
        }
    }
}
