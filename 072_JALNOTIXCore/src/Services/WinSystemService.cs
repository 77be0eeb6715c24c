/*
 * Declares Win32 interop for hosting a process as a Windows service: service state codes, service
 * type masks, accepted-control flags, control codes, the status record layout and advapi32 entry
 * points. In Win32 a service passes StartServiceCtrlDispatcher a table of name and main-procedure
 * entries that ends with an all-null entry. Its main procedure then registers a control handler
 * and reports each state change through SetServiceStatus.
 */
using System;
using System.Runtime.InteropServices;

namespace JALNOTIX.Core.Services
{
    public enum Win32ServiceState
    {
        /// <summary>
        /// These match the Win32 current-state codes, so a value cast to int can go directly into
        /// the currentState field.
        /// </summary>
        Stopped = 0x00000001,
        StartPending = 0x00000002,
        StopPending = 0x00000003,
        Running = 0x00000004,
        ContinuePending = 0x00000005,
        PausePending = 0x00000006,
        ServicePaused = 0x00000007,
    }

    static class UnsafeNativeMethods
    {
        public const int SERVICE_WIN32_OWN_PROCESS = 0x00000010;
        public const int SERVICE_WIN32_SHARE_PROCESS = 0x00000020;
        /// <summary>
        /// Equals 0x10 | 0x20 = 0x30, covering both own-process and shared-process services.
        /// </summary>
        public const int SERVICE_WIN32 = SERVICE_WIN32_OWN_PROCESS | SERVICE_WIN32_SHARE_PROCESS;

        /// <summary>
        /// Flags, so accepted controls combine by OR; for example Stop | Shutdown gives 0x5 in
        /// controlsAccepted.
        /// </summary>
        [Flags]
        public enum Win32ServiceAccept
        {
            Stop = 0x00000001,
            PauseContinue = 0x00000002,
            Shutdown = 0x00000004,
            ParamChange = 0x00000008,
            NetBindChange = 0x00000010,
            HardwareProfileChange = 0x00000020,
            PowerEvent = 0x00000040,
            SessionChange = 0x00000080,
            PreShutdown = 0x00000100,
            TimeChange = 0x00000200,
            TriggerEvent = 0x00000400,
        }
        /// <summary>
        /// Plain codes rather than flags, delivered to the control handler; Continue is 3, so these
        /// codes must not be tested as bits.
        /// </summary>
        public enum Win32ServiceControl
        {
            Stop = 0x00000001,
            Pause = 0x00000002,
            Continue = 0x00000003,
            Interrogate = 0x00000004,
            Shutdown = 0x00000005,
            ParamChange = 0x00000006,
            NetBindAdd = 0x00000007,
            NetBindRemove = 0x00000008,
            NetBindEnable = 0x00000009,
            NetBindDisable = 0x0000000A,
            DeviceEvent = 0x0000000B,
            HardwareProfileChange = 0x0000000C,
            PowerEvent = 0x0000000D,
            SessionChange = 0x0000000E,
            PreShutdown = 0x0000000F,
            TimeChange = 0x00000010,
            TriggerEvent = 0x00000020,
        }

        /// <summary>
        /// Sequential layout keeps the seven int fields in the order the native status record
        /// expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Win32ServiceStatus
        {
            public int serviceType;
            public int currentState;
            public int controlsAccepted;
            public int win32ExitCode;
            public int serviceSpecificExitCode;
            public int checkPoint;
            public int waitHint;
        }
        /// <summary>
        /// Pairs a pointer to the service name with the main delegate. Because
        /// StartServiceCtrlDispatcher takes an IntPtr, a table built from these entries has to be
        /// marshalled to unmanaged memory first.
        /// </summary>
        internal struct Win32ServiceTableEntry
        {
            public IntPtr serviceName;
            public Delegate serviceProc;
        }

        /// <summary>
        /// With SetLastError set, Marshal.GetLastWin32Error gives the failure reason after a false
        /// return.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool StartServiceCtrlDispatcher(IntPtr entry);
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr RegisterServiceCtrlHandler(
            string serviceName, Delegate callback);
        /// <summary>
        /// Unlike the plain variant, the Ex variant passes userData back to the callback. The
        /// delegate must stay referenced while it is registered, or the garbage collector may free
        /// it while native code still calls it.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr RegisterServiceCtrlHandlerEx(
            string serviceName, Delegate callback, IntPtr userData);
        /// <summary>
        /// Takes a pointer to Win32ServiceStatus, so callers need an unsafe context and a fixed or
        /// stack-allocated status value.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static unsafe extern bool SetServiceStatus(IntPtr serviceStatusHandle,
            Win32ServiceStatus* status);

        /// <summary>
        /// ServiceMain shape: the argument count and a pointer to the argument string array.
        /// </summary>
        public delegate void Win32ServiceMain(int argc, IntPtr argv);
        /// <summary>
        /// Receives one of the Win32ServiceControl codes as statusCode.
        /// </summary>
        public delegate void Win32ServiceHandler(int statusCode);
    }
}
