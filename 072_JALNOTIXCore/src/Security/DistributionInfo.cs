/*
 * Holds a distribution's protobuf-encoded fields: its id, company name and the PrivateIK and
 * PublicIK byte arrays.
 */
using System;
using ProtoBuf;

namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// The distribution's information, read from the module's .edi file.
    /// </summary>
    [ProtoContract]
    public class DistributionInfo
    {
        [ProtoMember(1)] public int DistributionId { get; set; }
        [ProtoMember(2)] public string CompanyName { get; set; }
        [ProtoMember(3)] public byte[] PrivateIK { get; set; }
        [ProtoMember(4)] public byte[] PublicIK { get; set; }

        public byte[] GetDistributionIdBytes()
        {
            // Four bytes in the machine's byte order, so on a little-endian host id 1 gives 01 00
            // 00 00.
            return BitConverter.GetBytes(DistributionId);
        }

        public override string ToString()
        {
            // The id is printed in lowercase hex: id 255 with company X gives "#ff: X".
            return string.Format("#{0:x}: {1}", DistributionId, CompanyName);
        }
    }
}
