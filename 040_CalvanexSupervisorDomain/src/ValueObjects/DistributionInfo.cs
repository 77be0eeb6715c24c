/*
 * Holds a numeric distribution id and company name, renders them as text or bytes, and builds a
 * data file's path under the current working directory.
 */
using System;
using System.Text;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.IO;

using Calvanex.Supervisor.Shared;

namespace Calvanex.Supervisor.Domain.ValueObjects
{
    public class DistributionInfo
    {
        public int DistributionId { get; set; }
        public string CompanyName { get; set; }

        public byte[] GetDistributionIdAsBytes()
        {
            // Uses the machine's byte order: id 1 gives 01 00 00 00 on little-endian hardware.
            return BitConverter.GetBytes(DistributionId);
        }

        public override string ToString()
        {
            // Example: id 255 and name X give "#ff: X".
            return string.Format("#{0:x}: {1}", DistributionId, CompanyName);
        }

        public static string GetFilePath()
        {
            return Path.Combine(Directory.GetCurrentDirectory(), "modules", "Calvanex", "Calvanex.edi");
        }
    }
}
