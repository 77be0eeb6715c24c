/*
 * Identifies a distribution by number and the name of the company that requested it, serialized
 * with protobuf-net under tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace Calvanex.Package.Contracts
{
    [ProtoContract]
    public class DistributionInfo
    {
        /// <summary>
        /// Идентификатор дистрибутива.
        /// </summary>
        [ProtoMember(1)] public int DistributionId { get; set; }

        /// <summary>
        /// Имя компании, подавшей заявку на дистрибутив.
        /// </summary>
        [ProtoMember(2)] public string CompanyName { get; set; }

        public byte[] GetDistributionIdAsBytes()
        {
            // Returns the four bytes of the int in the machine's byte order.
            return BitConverter.GetBytes(DistributionId);
        }

        public override string ToString()
        {
            // The id is printed in lowercase hex, so id 255 gives "#ff: " followed by the company
            // name.
            return $"#{DistributionId:x}: {CompanyName}";
        }
    }
}
