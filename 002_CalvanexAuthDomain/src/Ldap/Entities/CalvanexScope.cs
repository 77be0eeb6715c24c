/*
 * Two scopes with fixed values 0 and 1, used as keys for schemes and claim caches.
 */
namespace Calvanex.Auth.Domain.Ldap.Entities;

public enum CalvanexScope
{
  Administration = 0,
  ExamOrPreparation = 1
}
