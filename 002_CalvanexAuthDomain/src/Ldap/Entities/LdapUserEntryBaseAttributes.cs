namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// Represents the most common attributes available on all <see href="https://learn.microsoft.com/en-us/windows/win32/adsi/user-objects">user entries</see>, regardless of the context in which
    /// they are viewed.
    /// </summary>
    public class LdapUserEntryBaseAttributes
    {
        /// <summary>
        /// An attribute with the Distinguished Name type representing the unique name for an object.
        /// </summary>
        public string DN { get; set; }
        
        /// <summary>
        /// An attribute with the Integer type representing an ID of the primary group to which this object belongs.
        /// </summary>
        public int PrimaryGroupID { get; set; }
        
        /// <summary>
        /// An attribute with the Windows NT Security Descriptor type that contains the security ID (SID) of the object.
        /// </summary>
        public string ObjectSid { get; set; }
    }
}
