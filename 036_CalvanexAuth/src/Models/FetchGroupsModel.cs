/*
 * Holds a login, a scope string and a node Guid.
 */
using System;

namespace Calvanex.Auth.Models
{
    public class FetchGroupsModel
    {
        public string Login { get; set; }

        public string Scope { get; set; }

        public Guid CalvanexNodeId { get; set; }
    }
}
