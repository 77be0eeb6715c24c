/*
 * Builds and signs an HS256 JWT for a ProctorEdu attempt from the payload and the configuration.
 * Times are computed once: issued-at and not-before are now minus the backdating minutes, and
 * expiry counts the lifetime from that backdated point. Secrets shorter than 32 characters are
 * signed with the JWT.Builder library, and longer ones with JwtSecurityTokenHandler. Both paths
 * emit the same claim names, but labels and tags are written as one array claim in the first path
 * and as repeated claims in the second.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;
using JWT.Algorithms;
using JWT.Builder;
using Microsoft.IdentityModel.Tokens;

namespace Calvanex.Auth.Domain.ProctorEdu.Implementations
{
        public class ProctorEduJwtSigner : IProctorEduJwtSigner
        {
                private readonly IProctorEduConfiguration _proctorEduConfiguration;

                public ProctorEduJwtSigner(IProctorEduConfiguration proctorEduConfiguration)
                {
                        _proctorEduConfiguration = proctorEduConfiguration;
                }

                public string Sign(ProctorEduJwtPayload payload)
                {
                        var now = DateTime.UtcNow;
                        var notBefore = now.AddMinutes(-_proctorEduConfiguration.NotBeforeAndIssuedAtMinutesAgo);
                        // Expiry is measured from notBefore, not from now. With backdating 5 and
                        // lifetime 60, a token signed at time T has iat and nbf at T−5 and exp at
                        // T+55, so it stays valid for 55 minutes after signing.
                        var expire = notBefore.AddMinutes(_proctorEduConfiguration.JwtExpirationInMinutes);

                        // Microsoft.IdentityModel rejects HMAC-SHA256 keys under 256 bits, so
                        // shorter secrets take the JWT.Builder path. A secret of 32 or more
                        // characters always has at least 32 UTF-8 bytes.
                        if (_proctorEduConfiguration.JwtSecret.Length < 32)
                        {
                                var proctorEduJwtBuilder = new JwtBuilder()
                                        .WithAlgorithm(new HMACSHA256Algorithm())
                                        .WithSecret(Encoding.UTF8.GetBytes(_proctorEduConfiguration.JwtSecret))
                                        .AddClaim("username", payload.Username)
                                        .AddClaim("nickname", payload.Nickname)
                                        .AddClaim("template", payload.Template ?? _proctorEduConfiguration.Template)
                                        .AddClaim("identifier", payload.AttemptId.ToString())
                                        .AddClaim("subject", payload.Material)
                                        .AddClaim("lang", payload.Lang)
                                        .AddClaim("api", payload.ApiUrl);

                                // Labels and tags are added only when present and non-empty, each
                                // as a single array-valued claim.
                                if (payload.Labels is {Length: > 0})
                                {
                                        proctorEduJwtBuilder.AddClaim("labels", payload.Labels);
                                }

                                if (payload.Tags is {Length: > 0})
                                {
                                        proctorEduJwtBuilder.AddClaim("tags", payload.Tags);
                                }

                                // IssuedAt uses notBefore, so iat and nbf are always equal.
                                return proctorEduJwtBuilder
                                        .ExpirationTime(expire)
                                        .NotBefore(notBefore)
                                        .IssuedAt(notBefore)
                                        .Encode();
                        }

                        // A Claim requires a non-null value, so a null Username, Nickname,
                        // Material, Lang or ApiUrl throws ArgumentNullException on this path.
                        var claims = new List<Claim>
                        {
                                new Claim("username", payload.Username),
                                new Claim("nickname", payload.Nickname),
                                new Claim("template", payload.Template ?? _proctorEduConfiguration.Template),
                                new Claim("identifier", payload.AttemptId.ToString()),
                                new Claim("subject", payload.Material),
                                new Claim("lang", payload.Lang),
                                new Claim("api", payload.ApiUrl)
                        };

                        if (payload.Labels is {Length: > 0})
                        {
                                // Each label becomes its own "labels" claim. The handler merges
                                // repeated claim types into a JSON array, so a single label is
                                // written as a plain string.
                                claims.AddRange(payload.Labels.Select(l => new Claim("labels", l)));
                        }

                        if (payload.Tags is {Length: > 0})
                        {
                                claims.AddRange(payload.Tags.Select(l => new Claim("tags", l)));
                        }

                        var securityTokenDescriptor = new SecurityTokenDescriptor
                        {
                                Subject = new ClaimsIdentity(claims),
                                IssuedAt = notBefore,
                                NotBefore = notBefore,
                                Expires = expire,
                                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_proctorEduConfiguration.JwtSecret)), "HS256")
                        };
                        var jwtSecurityTokenHandler = new JwtSecurityTokenHandler();
                        var securityToken = jwtSecurityTokenHandler.CreateToken(securityTokenDescriptor);

                        return jwtSecurityTokenHandler.WriteToken(securityToken);
                }
        }
}
