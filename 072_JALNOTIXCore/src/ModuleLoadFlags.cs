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
        LoadInDebugMode = 8,
        Debug = LoadInDebugMode,
        Local = 16,
        Eclm = 32,
        EclxView = 64,
        Eclproj = 128,
        LoadDatabase = 256,
        FullLoad = 512
    }
}
