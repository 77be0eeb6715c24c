/*
 * Signs a token for a new employee id with the external signer, and passes it to the legacy check
 * through the request cookie. It then swaps the employee id inside the payload but keeps the
 * original signature, and expects the check to refuse that token. Both sides get the same random
 * key pair. The module has to be created before Authorize is called, because the check reads the
 * key pair from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Calvanex.Core.Mvc.Security;
using JALNOTIX.Core;
using JALNOTIX.Core.Security;
using Xunit;

namespace Calvanex.ExamDomain.Tests
{
    /// <summary>
    /// An employee access token signed by Calvanex.Auth's own signer (net10, run as the small
    /// program EmployeeTokenSigner built beside these tests) is read by the legacy program's
    /// check. Both sides get one identity key pair of the test's own where they read the
    /// distribution info: the signer through its distribution-info provider, the check through
    /// the executing module's (no .edi is made).
    /// </summary>
    public class EmployeeAccessTokenTests
    {
        [Fact]
        public void Token_signed_by_the_Auth_signer_is_accepted_and_an_altered_one_refused()
        {
            Installation.Ensure();
            // Each key is 32 random bytes.
            var pair = new DistributionInfo { PrivateIK = RandomKey(), PublicIK = RandomKey() };
            new ModuleFactory(null, new PModuleContextFactory { DistributionInfoProviderFactory = new GivenDistributionInfo(pair) })
                .CreateModule(new NodeData(Guid.NewGuid(), "token", "test"), typeof(EmployeeAccessTokenTests).Assembly, ModuleLoadFlags.ExecutingModule | ModuleLoadFlags.Local, ModuleDatabaseProvider.PostgreSql);

            var employee = Guid.NewGuid();
            var token = Sign(pair, employee);
            var accepted = Authorize(token);
            Assert.True(accepted.IsAuthorized, accepted.ErrorMessage);
            Assert.Equal(employee, accepted.EmployeeId);

            // The token has two dot-separated base64url parts: the payload first, then the
            // signature.
            var parts = token.Split('.');
            // The payload is read as UTF-8 text, and the Base64 of the employee Guid's ToByteArray
            // bytes is replaced by that of a new Guid. If that exact text were missing, Replace
            // would change nothing, the token would stay valid and the assertion below would fail.
            var payload = Encoding.UTF8.GetString(FromBase64Url(parts[0]))
                .Replace(Convert.ToBase64String(employee.ToByteArray()), Convert.ToBase64String(Guid.NewGuid().ToByteArray()));
            // The re-encoded payload is joined to the untouched signature, so only the signature
            // check can tell the two tokens apart.
            var refused = Authorize(ToBase64Url(Encoding.UTF8.GetBytes(payload)) + "." + parts[1]);
            Assert.False(refused.IsAuthorized);
            Assert.Equal("Access token signature is invalid", refused.ErrorMessage);
        }

        private static Calvanex.Core.Security.EmployeeAccessTokenAuthorizationResult Authorize(string token)
        {
            // An empty file name and query are enough here; the check only needs the cookie,
            // reached through HttpRequestWrapper.
            var request = new HttpRequest("", "http://127.0.0.1/", "");
            request.Cookies.Add(new HttpCookie(EmployeeAccessTokenAuthorization.CookieName, token));
            return EmployeeAccessTokenAuthorization.Authorize(new HttpRequestWrapper(request));
        }

        private static string Sign(DistributionInfo pair, Guid employee)
        {
            // The signer's path is taken relative to the test assembly's folder, three levels up
            // and then into its Debug net10.0 output, so the signer has to be built in Debug
            // beforehand.
            var signer = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(EmployeeAccessTokenTests).Assembly.Location),
                "../../../EmployeeTokenSigner/bin/Debug/net10.0/EmployeeTokenSigner.dll"));
            // Standard Base64 and the Guid's default form contain no spaces, so each of them
            // arrives as one argument. Only the path is quoted.
            var start = new ProcessStartInfo("dotnet", "\"" + signer + "\" " + Convert.ToBase64String(pair.PrivateIK) + " " + Convert.ToBase64String(pair.PublicIK) + " " + employee)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so the child process
                // cannot block on a full output pipe. Trim removes the line break added by
                // WriteLine.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
                return output.Trim();
            }
        }

        private static byte[] RandomKey()
        {
            var key = new byte[32];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(key);
            return key;
        }

        private static string ToBase64Url(byte[] bytes)
        {
            // Turns Base64 into base64url. For example, bytes FB FF become "+/8=", and then "-_8".
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromBase64Url(string text)
        {
            var base64 = text.Replace('-', '+').Replace('_', '/');
            // Adds back the padding that was stripped. For a length of 22, (4 - 2) % 4 = 2
            // characters of "=" are added; for a length of 24, (4 - 0) % 4 = 0 are added.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }

        private sealed class GivenDistributionInfo : IDistributionInfoProviderFactory, IDistributionInfoProvider
        {
            private readonly DistributionInfo _info;

            public GivenDistributionInfo(DistributionInfo info)
            {
                _info = info;
            }

            /// <summary>
            /// Every module name gets this same instance, so any module reads the one pair.
            /// </summary>
            public IDistributionInfoProvider Create(string moduleName)
            {
                return this;
            }

            public DistributionInfo Get()
            {
                return _info;
            }
        }
    }
}
