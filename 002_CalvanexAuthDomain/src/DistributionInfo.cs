/*
 * Protobuf-serialized record that pairs a numeric distribution id and a company name with a
 * private and a public key, each held as raw bytes.
 */
using System;
using ProtoBuf;

namespace Calvanex.Auth.Domain
{
    [ProtoContract] public class DistributionInfo
    {
        [ProtoMember(1)] public int    DistributionId { get; set; }
        [ProtoMember(2)] public string CompanyName    { get; set; }
        [ProtoMember(3)] public byte[] PrivateIK      { get; set; }
        [ProtoMember(4)] public byte[] PublicIK       { get; set; }

        /// <summary>
        /// The byte order follows the platform's endianness, so on a little-endian host id 0x1234
        /// gives 34 12 00 00.
        /// </summary>
        public byte[] GetDistributionIdAsBytes() => BitConverter.GetBytes(DistributionId);

        /// <summary>
        /// The id is formatted in lowercase hex, so id 255 with company X prints "#ff: X".
        /// </summary>
        public override string ToString() => $"#{DistributionId:x}: {CompanyName}";
    }
}
