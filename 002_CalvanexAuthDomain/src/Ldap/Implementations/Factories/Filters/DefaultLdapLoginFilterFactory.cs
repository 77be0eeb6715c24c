/*
 * Builds a search filter that finds one user by exact login, in the form "(&" + the provider's
 * user condition + "(attr=value)" + ")". The login is escaped, but the attribute name and the
 * configured condition are inserted as given.
 */
using System.Text;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories.Filters
{
    /// <inheritdoc cref="ILdapLoginFilterFactory"/>
    public class DefaultLdapLoginFilterFactory : ILdapLoginFilterFactory
    {
        private readonly IAuthConfiguration _configuration;

        /// <summary>
        /// </summary>
        /// <param name="configuration"></param>
        public DefaultLdapLoginFilterFactory(IAuthConfiguration configuration)
        {
            _configuration = configuration;
        }

        /// <inheritdoc />
        public string Make(string loginAttribute, string login, LdapAuthScheme scheme)
        {
            var filter = new StringBuilder();
            filter.Append("(&");
            filter.Append(scheme.IsFreeIPA() ? _configuration.FreeIPAUserQueryFilterCondition : _configuration.ADUserQueryFilterCondition);
            // For example, login "j(doe)" with attribute uid gives "(uid=j\28doe\29)" inside the
            // AND.
            filter.AppendFormat("({0}={1})", loginAttribute, EscapeFilterValue(login));
            filter.AppendFormat(")");
            return filter.ToString();
        }

        private static string EscapeFilterValue(string value)
        {
            // Null or empty input is returned unchanged, so an empty login yields "(attr=)".
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var escaped = new StringBuilder();
            foreach (var c in value)
            {
                switch (c)
                {
                    // Backslash, asterisk, both parentheses and NUL become a backslash plus two
                    // hex digits, as LDAP filter syntax requires. All other characters pass
                    // through unchanged.
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }

            return escaped.ToString();
        }
    }
}
