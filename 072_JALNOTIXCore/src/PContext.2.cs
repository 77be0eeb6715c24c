using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Provides some Platform specific operation like windows is 64bit, e.t.c.
    /// </summary>
    public static class PContext
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool IsWow64Process(IntPtr hSourceProcessHandle, out bool isWow64);

        /// <summary>
        /// Gets a value indicating whether this instance is application is 64 bit.
        /// </summary>
        /// <value>
        /// true if this instance if windows is 64 bit; otherwise, false.
        /// </value>
        public static bool Is64BitOperatingSystem
        {
            get
            {
                if (IntPtr.Size == 8)
                    return true;
                bool isWow64Process;
                if(IsWow64Process(Process.GetCurrentProcess().Handle, out isWow64Process))
                    return isWow64Process;
                return false;
            }
        }
        
        /// <summary>
        /// Gets the executing module (module that is currently running the linguist code).
        /// </summary>
        /// <value>
        /// The ecl.
        /// </value>
        public static IModule ExecutingModule { get; internal set; }

        /// <summary>
        /// Gets the executing module parameters.
        /// NOTE: Executing module params depends on platform.
        /// </summary>
        /// <value>
        /// The ecl params.
        /// </value>
        public static IDictionary<string, string> ExecutingModuleParams { get; internal set; }
    }
}
