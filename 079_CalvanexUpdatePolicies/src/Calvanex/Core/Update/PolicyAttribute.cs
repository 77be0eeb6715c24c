using System;

namespace Calvanex.Core.Update
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PolicyAttribute : Attribute
    {
        public PolicyAttribute(string currentVersion, string targetVersion)
        {
            CurrentVersion = currentVersion;
            TargetVersion = targetVersion;
        }

        public string CurrentVersion { get; private set; }

        public string TargetVersion { get; private set; }
    }
}
