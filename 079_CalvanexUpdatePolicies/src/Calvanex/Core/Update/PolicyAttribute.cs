/*
 * Marks a policy class, at most once, with the from and to versions that GetMigrationScriptName
 * turns into a resource name, plus an optional priority (0 when omitted). The two schema versions
 * and RunAnyway can be set as named arguments.
 */
using System;

namespace Calvanex.Core.Update
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PolicyAttribute : Attribute
    {
        public PolicyAttribute(string from, string to)
        {
            CurrentVersion = from;
            TargetVersion = to;
        }

        public PolicyAttribute(string from, string to, int priority)
            : this(from, to)
        {
            Priority = priority;
        }

        public string CurrentVersion { get; private set; }

        public string TargetVersion { get; private set; }

        public int Priority { get; private set; }

        public int CatalogueSchemaVersion { get; set; }

        public int ExamSchemaVersion { get; set; }

        public bool RunAnyway { get; set; }
    }
}
