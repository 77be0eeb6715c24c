/*
 * Carries a login and password with a scope string and a node Guid.
 */
using System;

namespace Calvanex.Auth.Models
{
    public class LdapUserCredentials
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public string Scope { get; set; }

        public Guid CalvanexNodeId { get; set; }
    }
}
