/*
 * Builds the list of attribute names to request for an LDAP entry. It always includes five group
 * and identity names taken from configuration, and adds each attribute name mapped in the scheme
 * that is not blank, with duplicates removed through a HashSet.
 */
using System.Collections.Generic;
using System.Linq;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories;

public class DefaultLdapEntryAttributesFactory : ILdapEntryAttributesFactory
{
    public DefaultLdapEntryAttributesFactory(IAuthConfiguration configuration)
    {
        _configuration = configuration;
    }

    public string[] Make(LdapAuthScheme scheme)
    {
        // These configuration names are added without a blank check, unlike the scheme fields
        // below.
        var requested = new HashSet<string>
        {
            // Users Groups
            _configuration.MemberOf,
            _configuration.ObjectClass,
            _configuration.DistinguishedName,

            _configuration.PrimaryGroupId,
            _configuration.ObjectSid
        };

        // From scheme
        var names = new[]
        {
            scheme.ObjectGuidField!,
            scheme.FullNameField!,
            scheme.SurnameField!,
            scheme.NameField!,
            scheme.GivenNameField!,

            scheme.LoginField!,
            scheme.CompanyField!,
            scheme.PlacementField!,
            scheme.EmailField!,
            scheme.NumberField!,
            scheme.SnilsField!,
            scheme.BirthdayField!,

            scheme.LocaleField!,
            scheme.ProfessionField!,
            scheme.IsLockedField!
        };
        // Scheme fields that are unset or whitespace are skipped, so unmapped attributes are never
        // requested. A field whose name matches a configuration name appears only once.
        foreach (string name in names)
        {
            if (!string.IsNullOrWhiteSpace(name)) requested.Add(name);
        }

        // The array order follows HashSet enumeration, so callers should not depend on the
        // position of any attribute.
        return requested.ToArray();
    }

    private readonly IAuthConfiguration _configuration;
}
