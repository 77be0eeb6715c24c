/*
 * Kinds of package members, a source of an ICryptoTransform for a given crypto direction, and a
 * provider that returns distribution info, all for the 5.4.3 package step.
 */
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3.Packages
{
    public enum PackageMemberType_5_4_3
    {
        File = 0,
        Directory = 1
    }

    public interface ICryptoService_5_4_3
    {
        ICryptoTransform CreateCryptoTransform(JALNOTIX.Core.Security.CryptoDirection direction);
    }

    public interface IDistributionInfoProvider_5_4_3
    {
        DistributionInfo_5_4_3 Get();
    }
}
