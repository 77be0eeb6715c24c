/*
 * LDAP directory kinds a login scheme can use, each shown with a display name from the
 * LdapAuthSchemes resources.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Calvanex;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// DataContract with EnumMember on each value makes the values serialize by member name, so
    /// renaming a member changes the serialized form.
    /// </summary>
    [DataContract]
    public enum AuthProvider
    {
        [EnumMember]
        [Display(ResourceType = typeof(LdapAuthSchemes), Name = "AD")]
        AD,

        [EnumMember]
        [Display(ResourceType = typeof(LdapAuthSchemes), Name = "FreeIPA")]
        FreeIPA,

        [EnumMember]
        [Display(ResourceType = typeof(LdapAuthSchemes), Name = "Dcs")]
        Dcs
    }
}
