/*
 * Tests the auth service's token-signing endpoints over HTTP through the AuthService fixture
 * shared by the "auth service" collection. Each test posts a request and takes the JWT apart by
 * hand instead of validating it with a library. The first test recomputes the HMAC-SHA256
 * signature over header and payload with the key "secret", then checks the payload's claims and
 * timing. The second test checks that labels and tags come back as arrays, and the third test
 * checks that an employee token request without distribution info is answered with a 500 error.
 */
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;
using Xunit;

namespace Calvanex.Auth.Tests
{
    /// <summary>
    /// The token jobs of api-auth over HTTP.
    /// </summary>
    [Collection("auth service")]
    public class TokenJobTests
    {
        /// <summary>
        /// Supplied by xUnit from the "auth service" collection fixture, so every test in that
        /// collection shares one running service.
        /// </summary>
        private readonly AuthService _service;

        public TokenJobTests(AuthService service)
        {
            _service = service;
        }

        [Fact]
        public void ProctorEdu_token_is_signed_with_the_configured_secret_and_carries_the_payload()
        {
            var attempt = Guid.NewGuid();
            var signed = _service.Post("api-auth/proctor-edu/jwt-tokens/sign", new { AttemptId = attempt, Username = "alice", Nickname = "Alice Smith", Lang = "en", ApiUrl = "http://127.0.0.1/api", Material = "Safety", Labels = new[] { "l1" } });

            // A compact JWT is header, payload and signature joined by dots, so index 0 is the
            // header, 1 the payload and 2 the signature.
            var parts = signed["token"]!.GetValue<string>().Split('.');
            using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("secret"));
            // The signature is recomputed over the exact "header.payload" text, then Base64Url
            // encoded without padding, so the check only passes if the service signed with
            // "secret".
            Assert.Equal(Base64UrlEncoder.Encode(hmac.ComputeHash(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))), parts[2]);

            var claims = JsonNode.Parse(Base64UrlEncoder.Decode(parts[1]))!;
            Assert.Equal("alice", claims["username"]!.GetValue<string>());
            Assert.Equal(attempt.ToString(), claims["identifier"]!.GetValue<string>());
            Assert.Equal("Safety", claims["subject"]!.GetValue<string>());
            Assert.Equal("default", claims["template"]!.GetValue<string>());
            // The lifetime is fixed at 180 minutes, so exp minus nbf must be exactly 10800
            // seconds.
            Assert.Equal(180 * 60, claims["exp"]!.GetValue<long>() - claims["nbf"]!.GetValue<long>());
            Assert.Equal(claims["nbf"]!.GetValue<long>(), claims["iat"]!.GetValue<long>());
            // nbf must lie 50 to 70 seconds before now. A token whose nbf is set about a minute
            // before signing passes, with some slack for the time the request takes.
            Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - claims["nbf"]!.GetValue<long>(), 50, 70);
        }

        [Fact]
        public void ProctorEdu_token_carries_two_labels_and_two_tags_as_arrays()
        {
            var signed = _service.Post("api-auth/proctor-edu/jwt-tokens/sign", new { AttemptId = Guid.NewGuid(), Username = "alice", Nickname = "Alice Smith", Lang = "en", ApiUrl = "http://127.0.0.1/api", Material = "Safety", Labels = new[] { "l1", "l2" }, Tags = new[] { "t1", "t2" } });

            var claims = JsonNode.Parse(Base64UrlEncoder.Decode(signed["token"]!.GetValue<string>().Split('.')[1]))!;
            // Both the contents and the order of the arrays are compared, so the service must keep
            // the posted order.
            Assert.Equal(new[] { "l1", "l2" }, claims["labels"]!.AsArray().Select(l => l!.GetValue<string>()));
            Assert.Equal(new[] { "t1", "t2" }, claims["tags"]!.AsArray().Select(t => t!.GetValue<string>()));
        }

        [Fact]
        public void Employee_token_is_refused_without_the_installations_distribution_info()
        {
            // Only EmployeeId is sent. The call blocks on Result rather than awaiting, and reads
            // the raw response instead of parsing JSON.
            var response = _service.Http.PostAsJsonAsync("api-auth/employee/access-tokens/sign", new { EmployeeId = Guid.NewGuid() }).Result;
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal("An internal server error occurred.", response.Content.ReadAsStringAsync().Result);
        }
    }
}
