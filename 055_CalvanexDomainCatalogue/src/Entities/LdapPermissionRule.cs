/*
 * Links an LDAP group DN to a Role, a Node and an AccessLevel, with a description and a set of
 * permission names excluded from the grant; the constructor starts ExcludedPermissions as an empty
 * collection.
 */
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using System.Collections.ObjectModel;

namespace Calvanex.Domain.Catalogue.Entities {
    using System.Collections.Generic;

    public class LdapPermissionRule {
        public LdapPermissionRule() {
            ExcludedPermissions = new Collection<string>();
        }

        public virtual int Id { get; set; }

        public virtual Role Role { get; set; }

        public virtual string LdapGroupDN { get; set; }

        public virtual Node Node { get; set; }

        public ICollection<string> ExcludedPermissions { get; set; }
        public virtual AccessLevel AccessLevel { get; set; }
        public virtual string Description { get; set; }
    }
}
