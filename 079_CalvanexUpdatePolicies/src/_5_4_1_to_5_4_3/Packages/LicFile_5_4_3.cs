/*
 * Reads a DistributionInfo_5_4_3 from a file with protobuf, closing the file once the object is
 * built.
 */
using System.IO;
using JALNOTIX.Core;
using ProtoBuf;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public static class LicFile_5_4_3
    {
        public static DistributionInfo_5_4_3 Read(string filePath)
        {
            using (var file = File.OpenRead(filePath))
            {
                var info = Serializer.Deserialize<DistributionInfo_5_4_3>(file);
                return info;
            }
        }
    }
}
