/*
 * ProctorEdu token settings: template, JWT secret, lifetime and minutes to back-date nbf and iat.
 */
namespace Calvanex.Auth.Domain.ProctorEdu;

public interface IProctorEduConfiguration
{
	string Template { get; }
  string JwtSecret { get; }

  int JwtExpirationInMinutes { get; }
  
  int NotBeforeAndIssuedAtMinutesAgo { get; }
}
