namespace Calvanex.Auth.Domain.Ldap.Entities
{
    /// <summary>
    /// User claims that represents search result record.
    /// </summary>
    public class LdapUserSearchResultRecord : Entity<int>
    {
        /// <summary>
        /// Hash of
        /// <see cref="Services.Searchers.LdapUsersVirtualSearchRequest"/> and <see cref="LdapAuthScheme.FetchDecryptedPassword"/>. 
        /// To identify that search result record is a search result of request.
        /// </summary>
        public string RequestHash { get; set; }
        /// <summary>
        /// Serialized result user claims of <see cref="Services.Searchers.LdapUsersVirtualSearchRequest"/>.
        /// </summary>
        public string Claims { get; set; }

        /// <summary>
        /// Full name from one of the fields.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Login from one of the fields.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Requirements are not met, e.g. <see cref="FullName"/> is empty.
        /// </summary>
        public bool IsIncorrect { get; set; }
    }
}
