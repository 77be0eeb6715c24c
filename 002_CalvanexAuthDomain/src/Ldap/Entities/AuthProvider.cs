/*
 * Names the two directory kinds: AD and FreeIPA.
 */
namespace Calvanex.Auth.Domain.Ldap.Entities;

public enum AuthProvider
{
  AD,
  FreeIPA,
}
