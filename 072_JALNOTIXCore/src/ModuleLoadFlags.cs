using System;

namespace JALNOTIX.Core
{
    [Flags]
    public enum ModuleLoadFlags
    {
        /// <summary>
        /// None is bit 1, not zero, so it combines like the other flags.
        /// </summary>
        None = 1,
        ExecutingModule = 2,
        LoadForDatabaseInitialization = 4,
        LoadInDebugMode = 8
    }
}
