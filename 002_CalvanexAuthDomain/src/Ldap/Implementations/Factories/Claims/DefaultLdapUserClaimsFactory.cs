/*
 * Produces a user's claims in one of two shapes. Without takeIdentity it passes the whole entry to
 * ILdapClaimsFactory. With takeIdentity it builds only the claims the scheme names: login, name
 * fields, a unique id and a locked flag, each keyed by the scheme's field name. The id and locked
 * claims are built differently for FreeIPA and for other providers.
 */
using System.Collections.Generic;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Claims
{
    /// <inheritdoc cref="ILdapUserClaimsFactory"/>
    public class DefaultLdapUserClaimsFactory : ILdapUserClaimsFactory
    {
        private readonly ILdapClaimsFactory _ldapClaimsFactory;

        /// <summary>
        /// </summary>
        /// <param name="ldapClaimsFactory"></param>
        public DefaultLdapUserClaimsFactory(ILdapClaimsFactory ldapClaimsFactory)
        {
            _ldapClaimsFactory = ldapClaimsFactory;
        }

        /// <inheritdoc />
        public IReadOnlyDictionary<string, LdapClaim> Make(LdapEntry ldapEntry, bool takeIdentity, LdapAuthScheme scheme)
        {
            return !takeIdentity ? _ldapClaimsFactory.Make(ldapEntry) : MakeIdentityClaims(ldapEntry, scheme);
        }
        
        private static IReadOnlyDictionary<string, LdapClaim> MakeIdentityClaims(LdapEntry ldapEntry, LdapAuthScheme scheme)
        {
            // Keys are the scheme's configured attribute names. Two settings with the same name
            // make Add throw ArgumentException, and a null name throws ArgumentNullException.
            var claims = new Dictionary<string, LdapClaim>
            {
                {scheme.LoginField, LdapClaim.MakeAsString(ldapEntry, scheme.LoginField)}
            };

            AddNamesClaims(ldapEntry, scheme, claims);

            if (scheme.IsFreeIPA())
            {
                AddIdentityClaimsFromFreeIPA(ldapEntry, scheme, claims);
            }
            else
            {
                AddIdentityClaimsFromAD(ldapEntry, scheme, claims);
            }

            return claims;
        }
        
        private static void AddNamesClaims(LdapEntry ldapEntry, LdapAuthScheme scheme, IDictionary<string, LdapClaim> claims)
        {
            // A set FullNameField takes priority, and surname, name and given name are then
            // skipped even if configured. Otherwise SurnameField and NameField are always added,
            // and GivenNameField only when it is set.
            if (!string.IsNullOrWhiteSpace(scheme.FullNameField))
            {
                claims.Add(scheme.FullNameField, LdapClaim.MakeAsString(ldapEntry, scheme.FullNameField));
                return;
            }

            claims.Add(scheme.SurnameField, LdapClaim.MakeAsString(ldapEntry, scheme.SurnameField));
            claims.Add(scheme.NameField, LdapClaim.MakeAsString(ldapEntry, scheme.NameField));

            if (!string.IsNullOrWhiteSpace(scheme.GivenNameField))
            {
                claims.Add(scheme.GivenNameField, LdapClaim.MakeAsString(ldapEntry, scheme.GivenNameField));
            }
        }
        
        private static void AddIdentityClaimsFromAD(LdapEntry ldapEntry, LdapAuthScheme scheme, IDictionary<string, LdapClaim> claims)
        {
            // For AD the id is read as bytes through MakeAsByte; FreeIPA below uses
            // MakeFreeIPAUniqueID instead.
            claims.Add(scheme.ObjectGuidField, LdapClaim.MakeAsByte(ldapEntry, scheme.ObjectGuidField));

            // An entry without the locked attribute gets the string "FALSE", so this claim is
            // present for both providers.
            claims.Add(scheme.IsLockedField, ldapEntry.GetAttributeSet().ContainsKey(scheme.IsLockedField) 
                    ? LdapClaim.MakeAsString(ldapEntry, scheme.IsLockedField) 
                    : new LdapClaim
                    {
                        StringValue = "FALSE"
                    }
            );
        }
        
        private static void AddIdentityClaimsFromFreeIPA(LdapEntry ldapEntry, LdapAuthScheme scheme, IDictionary<string, LdapClaim> claims)
        {
            claims.Add(scheme.ObjectGuidField, LdapClaim.MakeFreeIPAUniqueID(ldapEntry, scheme.ObjectGuidField));

            claims.Add(scheme.IsLockedField, ldapEntry.GetAttributeSet().ContainsKey(scheme.IsLockedField)
                    ? LdapClaim.MakeAsString(ldapEntry, scheme.IsLockedField)
                    : new LdapClaim
                    {
                        StringValue = "FALSE"
                    }
            );
        }
    }
}
