/*
 * Checks the employee access token cookie and turns it into a result. A missing, malformed,
 * wrongly signed or expired token gives an unauthorized result with a reason; a valid one gives
 * the employee id. The signature is recomputed with the key of the executing module's
 * distribution, over the rebuilt header and the token's payload. It is compared with the token's
 * before any claim is read. Logout expires the cookie in the browser.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Calvanex.Core.Security;
using JALNOTIX.Core;
using ServiceStack.Text;

namespace Calvanex.Core.Mvc.Security
{
    /// <summary>
    /// Checks the employee access token the browser holds in a cookie. The Calvanex.Auth service
    /// signs it (api-auth/employee/access-tokens/sign): a JWT written without its header,
    /// "payload.signature", HS256 under the distribution's private identity key, with the employee
    /// id in base64 (claim "ei") and its expiry (claim "exp", Unix seconds).
    /// </summary>
    public static class EmployeeAccessTokenAuthorization
    {
        public const string CookieName = "EmployeeAccessToken";

        // The header the signer drops: it is the same for every token.
        private const string Header = "{\"alg\":\"HS256\",\"typ\":\"JWT\"}";

        public static EmployeeAccessTokenAuthorizationResult Authorize(HttpRequestBase request)
        {
            var cookie = request.Cookies[CookieName];
            // The flag passed is false only for a missing or blank cookie; every other refusal
            // below passes true.
            if (cookie == null || string.IsNullOrWhiteSpace(cookie.Value))
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token is missing", false);

            var parts = cookie.Value.Split('.');
            if (parts.Length != 2)
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token is malformed", true);

            var key = PContext.ExecutingModule.Context.DistributionInfoProvider.Get().PrivateIK;
            // The signing input is base64url(header) + "." + payload, as a JWT HS256 signature
            // covers it, so the header text must match the signer's byte for byte.
            var signed = Encoding.ASCII.GetBytes(ToBase64Url(Encoding.UTF8.GetBytes(Header)) + "." + parts[0]);
            string signature;
            using (var hmac = new HMACSHA256(key))
            {
                signature = ToBase64Url(hmac.ComputeHash(signed));
            }
            // Ordinal comparison, since base64url text is case-sensitive.
            if (!string.Equals(signature, parts[1], StringComparison.Ordinal))
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token signature is invalid", true);

            Dictionary<string, string> claims;
            try
            {
                // The payload is decoded only after the signature matches. Claims are read as
                // strings, so "exp" must parse as a long.
                claims = JsonSerializer.DeserializeFromString<Dictionary<string, string>>(Encoding.UTF8.GetString(FromBase64Url(parts[0])));
            }
            catch (FormatException)
            {
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token is malformed", true);
            }

            string employeeId, expires;
            long expiresAt;
            if (claims == null || !claims.TryGetValue("ei", out employeeId) || !claims.TryGetValue("exp", out expires)
                || !long.TryParse(expires, out expiresAt))
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token is malformed", true);

            // A token whose exp equals the current second already counts as expired.
            if (DateTimeOffset.UtcNow.ToUnixTimeSeconds() >= expiresAt)
                return EmployeeAccessTokenAuthorizationResult.AsUnauthorized("Access token has expired", true);

            // The "ei" claim is decoded as standard base64, not base64url, and must yield 16 bytes
            // for the Guid.
            return EmployeeAccessTokenAuthorizationResult.AsAuthorized(new Guid(Convert.FromBase64String(employeeId)));
        }

        public static void Logout(HttpResponseBase response)
        {
            response.Cookies.Add(new HttpCookie(CookieName, string.Empty) { Expires = DateTime.Now.AddDays(-1d) });
        }

        private static string ToBase64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static byte[] FromBase64Url(string text)
        {
            var base64 = text.Replace('-', '+').Replace('_', '/');
            // Pads to a multiple of 4. A 22-character segment gets (4 - 22 % 4) % 4 = 2 '=' signs;
            // a 24-character one gets none.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }
    }
}
