/*
 * Reports whether the process runs on Windows, counting any of the four Windows platform IDs the
 * environment reports.
 */
using System;

namespace Calvanex.Supervisor.Domain
{
    public static class Os
    {
        public static bool IsWindows()
        {
            PlatformID platformId = Environment.OSVersion.Platform;

            return platformId == PlatformID.Win32NT || platformId == PlatformID.Win32Windows ||
                   platformId == PlatformID.Win32S || platformId == PlatformID.WinCE;
        }
    }
}
