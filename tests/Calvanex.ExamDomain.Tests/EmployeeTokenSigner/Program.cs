using System;
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Auth.Domain;
using Calvanex.Auth.Domain.EmployeeAuthentication;
using Calvanex.Auth.Domain.EmployeeAuthentication.Implementations;
using Calvanex.Auth.Domain.Implementations;

namespace EmployeeTokenSigner
{
    /// <summary>
    /// Signs an employee access token as Calvanex.Auth does: the identity key pair given on the
    /// command line (private, public; Base64) is what the distribution-info read hands to
    /// Security, then DefaultEmployeeAccessTokenSigner signs for the employee id given. Prints the
    /// token.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var pair = new DistributionInfo { PrivateIK = Convert.FromBase64String(args[0]), PublicIK = Convert.FromBase64String(args[1]) };
            Security.LoadIdentityKeyPairAsync(new GivenDistributionInfo(pair), CancellationToken.None).Wait();

            var configuration = new DefaultAuthConfiguration(10, 300000, 3600000, "objectClass", "memberOf", "distinguishedName", "primaryGroupID", "objectSid",
                "objectName", "uidNumber", "ipaNTSecurityIdentifier", "ipaUniqueID", 1000, "member", "", 2, 100, 10, 3000, 2, "", 240);
            var signer = new DefaultEmployeeAccessTokenSigner(new DefaultIdentityKeyPairProvider(), configuration);
            Console.WriteLine(signer.Sign(new EmployeeAccessTokenPayload { EmployeeId = Guid.Parse(args[2]) }).AccessToken);
        }

        private sealed class GivenDistributionInfo : IDistributionInfoProvider
        {
            private readonly DistributionInfo _info;

            public GivenDistributionInfo(DistributionInfo info)
            {
                _info = info;
            }

            public Task<DistributionInfo> FetchAsync(CancellationToken cancellationToken) => Task.FromResult(_info);
        }
    }
}
