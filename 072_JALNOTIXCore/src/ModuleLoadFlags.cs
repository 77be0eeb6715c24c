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
        /// <summary>
        /// Only the database, in a process that serves no web request (070's scheduler loads the
        /// Calvanex module so): a local load, so its sessions are not tied to a request.
        /// </summary>
        LoadDatabase = Local | 256,
        FullLoad = 512
    }
}
