/*
 * Produces employee access tokens as HS256 JWTs. Sign uses the private key bytes as an HMAC secret
 * and sets the expiry to the configured number of minutes after the current UTC time. It stores
 * the employee id as base64 in the "ei" claim. It returns the token without its header segment,
 * together with that expiry.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using Microsoft.IdentityModel.Tokens;

namespace Calvanex.Auth.Domain.EmployeeAuthentication.Implementations
{
	public class DefaultEmployeeAccessTokenSigner : IEmployeeAccessTokenSigner
	{
		private readonly IIdentityKeyPairProvider _identityKeyPairProvider;
		private readonly IAuthConfiguration _configuration;

		public DefaultEmployeeAccessTokenSigner
		(
			IIdentityKeyPairProvider identityKeyPairProvider, 
			IAuthConfiguration configuration
		)
		{
			_identityKeyPairProvider = identityKeyPairProvider;
			_configuration = configuration;
		}

		public EmployeeAccessTokenSignResult Sign(EmployeeAccessTokenPayload payload)
		{
			var signingKey = _identityKeyPairProvider.FetchIdentityKeyPair().Private;
			var issued = DateTime.UtcNow;
			// With 30 configured minutes and an issue time of 10:00 UTC, expires is 10:30 UTC.
			var expires = issued.AddMinutes(_configuration.EmployeeAccessTokenExpirationInMinutes);

			var employeeIdBase64 = EncodeAsBase64(payload.EmployeeId);

			// Stops the handler from adding default iat and nbf claims, so exp is the only time
			// claim written.
			var tokenHandler = new JwtSecurityTokenHandler
			{
				SetDefaultTimesOnTokenCreation = false
			};
			
			var token = tokenHandler.CreateToken(new SecurityTokenDescriptor
			{
				Claims = new Dictionary<string, object>
				{
					{"ei", employeeIdBase64}
				},
				Expires = expires,
				SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(signingKey), "HS256")
			});

			return new EmployeeAccessTokenSignResult
			{
				AccessToken = RemoveHeader(tokenHandler.WriteToken(token)),
				Expires = expires
			};
		}

		/// <summary>
		/// A Guid gives 16 bytes, which encode to 24 base64 characters ending in "==".
		/// </summary>
		private static string EncodeAsBase64(Guid value) => Convert.ToBase64String(value.ToByteArray());
			
		/// <summary>
		/// Drops the first dot-separated segment, so "h.p.s" becomes "p.s" and only the payload and
		/// signature are returned.
		/// </summary>
		private static string RemoveHeader(string token) => string.Join(".", token.Split(".").Skip(1));
	}
}
