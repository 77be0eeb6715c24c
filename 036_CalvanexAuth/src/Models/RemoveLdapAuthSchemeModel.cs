/*
 * Holds only a scope string and a node Guid.
 */
using System;

namespace Calvanex.Auth.Models
{
    public class RemoveLdapAuthSchemeModel
    {
        public string Scope { get; set; }

        public Guid CalvanexNodeId { get; set; }
    }
}
