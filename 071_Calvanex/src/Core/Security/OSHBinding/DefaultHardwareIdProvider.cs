/*
 * Builds an 8-byte machine fingerprint. On Windows it combines the system volume serial with
 * registry data: a GUID from a vendor registry value (or, failing that, the system
 * DigitalProductId) followed by the Windows install date. Elsewhere it uses the D-Bus machine id
 * and the root drive's volume label. The combined bytes are hashed with MD5, and the two 8-byte
 * halves are XORed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using JALNOTIX.Core;

#pragma warning disable 649   // Unused fields
#pragma warning disable 169

namespace Calvanex.Core.Security.OSHBinding
{
    public class DefaultHardwareIdProvider : IHardwareIdProvider
    {
        /// <summary>
        /// Win32 registry access rights, the predefined key handle and value type codes used by the
        /// advapi32 calls below.
        /// </summary>
        private const int KEY_QUERY_VALUE = 0x0001;
        private const int KEY_WOW64_64KEY = 0x0100;
        private const int KEY_WOW64_32KEY = 0x0200;

        private const uint HKEY_LOCAL_MACHINE = 0x80000002u;

        private const uint REG_SZ = 0x00000001u;
        private const uint REG_BINARY = 0x00000003u;
        private const uint REG_DWORD = 0x00000004u;

        [DllImport("Advapi32.dll", CharSet = CharSet.Auto)]
        private static extern int RegOpenKeyEx(UIntPtr hKey, string lpSubKey, int ulOptions, int samDesired, out UIntPtr phkResult);

        [DllImport("Advapi32.dll", SetLastError = true)]
        private static extern int RegQueryValueEx(UIntPtr hKey, string lpValueName, int lpReserved, out UInt32 lpType, byte[] lpData, ref UInt32 lpcbData);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// Returns the 16 GUID bytes or the raw DigitalProductId bytes, followed by the 4
        /// InstallDate bytes, or null if a required key or value is missing or has the wrong type.
        /// </summary>
        private static byte[] GetRegistryData()
        {
            var hKey = UIntPtr.Zero;
            int lResult = 0;
            uint lpType = 0;
            uint lpDataFixedSize = 512;
            uint lpDateSize = 4;
            // 32 hex digits, 4 hyphens and a terminating null for a GUID stored as text.
            uint lpIdSize = 32 + 4 + 1; // guid text size

            byte[] lpData = null;

            try
            {
                int bits = KEY_QUERY_VALUE;
                if (PContext.Is64BitOperatingSystem)
                    bits |= KEY_WOW64_32KEY;

                lResult = RegOpenKeyEx(new UIntPtr(HKEY_LOCAL_MACHINE), @"SOFTWARE\Rendarel", 0, KEY_QUERY_VALUE | KEY_WOW64_32KEY, out hKey);
                if (lResult == 0)
                {
                    lpData = new byte[lpIdSize];
                    // On success lpIdSize is updated to the byte count actually read, which bounds
                    // the decoded string below.
                    if (RegQueryValueEx(hKey, "MachineId", 0, out lpType, lpData, ref lpIdSize) == 0 && lpType == REG_SZ)
                    {
                        // This code is written in evil way, but it have to work
                        Guid id;
                        // Decoded with code page 1251 with trailing nulls trimmed; text that is
                        // not a valid GUID clears lpData, so the product id is read instead.
                        string stringId = Encoding.GetEncoding(1251).GetString(lpData, 0, (int) lpIdSize).TrimEnd(new char[] {'\0'});
                        if (Guid.TryParse(stringId, out id))
                            lpData = id.ToByteArray();
                        else
                            lpData = null;
                    }
                    else
                    {
                        lpData = null;
                    }
                }
            }
            finally
            {
                // The handle is closed only when the open succeeded.
                if(lResult == 0)
                    RegCloseKey(hKey);
            }


            try
            {
                int bits = KEY_QUERY_VALUE;
                if (PContext.Is64BitOperatingSystem)
                    bits |= KEY_WOW64_64KEY;

                // On 64-bit Windows the 64-bit registry view is requested, so a 32-bit process
                // reads the native key.
                lResult = RegOpenKeyEx(new UIntPtr(HKEY_LOCAL_MACHINE), @"SOFTWARE\MICROSOFT\Windows NT\CurrentVersion", 0, bits, out hKey);        
                if (lResult != 0)
                    return null;

                byte[] ids = null;
                // The product id is read only when no GUID was found.
                if (lpData == null)
                {
                    ids = new byte[lpDataFixedSize];
                    if (RegQueryValueEx(hKey, "DigitalProductId", 0, out lpType, ids, ref lpDataFixedSize) != 0 || lpType != REG_BINARY)
                    {
                        return null;
                    }
                }

                byte[] dates = new byte[lpDateSize];
                if (RegQueryValueEx(hKey, "InstallDate", 0, out lpType, dates, ref lpDateSize) != 0 || lpType != REG_DWORD)
                {
                    return null;
                }

                // lpDataFixedSize now holds the real length, so only bytes actually read are kept;
                // on the GUID path the result is 16 + 4 = 20 bytes.
                IEnumerable<byte> ret = lpData == null ? ids.Take((int)lpDataFixedSize) : (IEnumerable<byte>) lpData;
                return ret.Concat(dates.Take((int)lpDateSize)).ToArray();
            }
            finally
            {
                // lResult here comes from the second open, so this closes the second handle.
                if (lResult == 0)
                    RegCloseKey(hKey);
            }
        }

        public byte[] GetHardwareId()
        {
            byte[] data;
            if (Platform.IsWindows)
            {
                // PC id
                var vol = Path.GetPathRoot(Environment.SystemDirectory);
                // Missing registry data is fatal rather than producing a shorter id.
                var regData = GetRegistryData();
                if(regData == null)
                    throw new InvalidDataException("Generating machine id failed.");
                // Four-byte serial of the system drive root, for example C:\.
                var volData = UsbVolumeHardwareIdProvider.GetVolumeSerialNumber(vol);

                data = new byte[regData.Length + volData.Length];
                Array.Copy(regData, data, regData.Length);
                Array.Copy(volData, 0, data, regData.Length, volData.Length);
            }
            else
            {
                // File contents are used as read, including any trailing newline.
                var machineId = File.ReadAllText("/var/lib/dbus/machine-id");
                var drive = new Mono.Unix.UnixDriveInfo("/");
                data = Encoding.ASCII.GetBytes(machineId).Concat(Encoding.ASCII.GetBytes(drive.VolumeLabel)).ToArray();
            }

            // With hash bytes h0..h15 the result is h0^h8, h1^h9 through h7^h15.
            byte[] src = MD5.Create().ComputeHash(data);
            byte[] a = src.Take(8).ToArray(), b = src.Skip(8).ToArray();
            for (int i = 0; i < b.Length; ++i)
                a[i] ^= b[i];
            return a;
        }
    }
}
