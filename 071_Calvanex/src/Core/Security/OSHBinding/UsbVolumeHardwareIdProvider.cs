/*
 * Uses the serial number of the volume holding the application root as the hardware id, read
 * through the Win32 GetVolumeInformation call. The same helper supplies the system-volume serial
 * to DefaultHardwareIdProvider.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using JALNOTIX.Core;

namespace Calvanex.Core.Security.OSHBinding
{
    public class UsbVolumeHardwareIdProvider : IHardwareIdProvider
    {
        /// <summary>
        /// Capacity of the name buffers, in characters.
        /// </summary>
        const int MAX_SIZE = 261;

        [DllImport("kernel32.dll")]
        static extern uint GetVolumeInformation(
            string strPathName,
            StringBuilder strVolumeNameBuffer,
            int lngVolumeNameSize,
            out uint lngVolumeSerialNumber,
            out uint lngMaximumComponentLength,
            out uint lngFileSystemFlags,
            StringBuilder strFileSystemNameBuffer,
            uint lngFileSystemNameSize);

        internal static byte[] GetVolumeSerialNumber(string letter)
        {
            uint volSn, maxCompLength, volFlags;
            var sbVolName = new StringBuilder(MAX_SIZE);
            var sbFileSysName = new StringBuilder(MAX_SIZE);

            var result = GetVolumeInformation(
                letter,
                sbVolName,
                MAX_SIZE,
                out volSn,
                out maxCompLength,
                out volFlags,
                sbFileSysName,
                MAX_SIZE);

            // Returned as 4 bytes in the machine's byte order.
            return BitConverter.GetBytes(volSn);
        }

        public byte[] GetHardwareId()
        {
            // GetPathRoot turns a path such as D:\App into D:\, the root form passed to
            // GetVolumeInformation.
            var vol = Path.GetPathRoot(PlatformPaths.Default.Root);
            return GetVolumeSerialNumber(vol);
        }
    }
}
