/*
 * Holds process-wide state, namely the executing module, its parameters and the console
 * allocation, all assignable only from this assembly, plus a check of the operating system's
 * bitness.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JALNOTIX.Core
{
    public static class PContext
    {
        /// <summary>
        /// Native WOW64 query; the out flag is meaningful only when the call returns true.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CallingConvention = CallingConvention.Winapi)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool IsWow64Process(
            [In] IntPtr hSourceProcessHandle,
            [Out] out bool isWow64
        );

        static PContext()
        {

        }


        /// <summary>
        /// True when this process is 64-bit, or when the call succeeds and reports that this process runs under WOW64.
        /// </summary>
        public static bool Is64BitOperatingSystem
        {
            get
            {
                bool result;
                var currentProcess = Process.GetCurrentProcess();

                // A 64-bit process implies a 64-bit system, so the native call runs only in a
                // 32-bit process; a failed call counts as not 64-bit.
                return Environment.Is64BitProcess || (IsWow64Process(currentProcess.Handle, out result) && result);
            }
        }

        public static ConsoleAllocation ConsoleAllocation { get; internal set; }

        public static IModule ExecutingModule { get; internal set; }

        public static IDictionary<string, string> ExecutingModuleParams { get; internal set; }

    }
}
