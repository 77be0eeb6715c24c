/*
 * Protobuf-serialized distribution record holding an integer id, a company name and two byte
 * arrays. The id can be built from four bytes and read back as four bytes, which
 * CryptoService_5_4_3 uses to derive its key.
 */
using ProtoBuf;
using System;
using System.Linq;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    [ProtoContract]
    public class DistributionInfo_5_4_3
    {
        static DistributionInfo_5_4_3()
        {
            _rand = new KnuthRandom();
        }

        DistributionInfo_5_4_3() { }

        public DistributionInfo_5_4_3(int distributionId, string companyName)
        {
            DistributionId = distributionId;
            CompanyName = companyName;
        }

        /// <summary>
        /// BitConverter reads the first four bytes in machine byte order; extra bytes are ignored,
        /// and fewer than four throw.
        /// </summary>
        public DistributionInfo_5_4_3(byte[] distributionId, string companyName)
            : this(BitConverter.ToInt32(distributionId, 0), companyName)
        {
        }

        [ProtoMember(1)]
        public int DistributionId { get; protected set; }

        [ProtoMember(2)]
        public string CompanyName { get; protected set; }

        [ProtoMember(3)]
        public byte[] PrivateIK { get; set; }

        [ProtoMember(4)]
        public byte[] PublicIK { get; set; }

        public byte[] GetDistributionIdBytes()
        {
            return BitConverter.GetBytes(DistributionId);
        }

        public static DistributionInfo_5_4_3 CreateNew(string companyName)
        {
            // The id is built from four values drawn by _rand.Next with Byte.MaxValue as the
            // argument, each cast to byte.
            return new DistributionInfo_5_4_3(Enumerable
                .Repeat<byte>(Byte.MaxValue, 4)
                .Select(b => (byte)_rand.Next(b))
                .ToArray(), companyName);
        }

        public override string ToString()
        {
            // The id is written in lower-case hex, so id 255 and name Demo give '#ff: Demo'.
            return string.Format("#{0:x}: {1}", DistributionId, CompanyName);
        }

        static readonly KnuthRandom _rand;
    }
}
