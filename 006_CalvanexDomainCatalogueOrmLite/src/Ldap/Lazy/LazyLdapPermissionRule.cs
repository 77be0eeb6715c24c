/*
 * Adapts a stored LDAP permission rule row to the domain LdapPermissionRule entity. Scalar
 * properties read and write the row directly. Role, node and access level are looked up through
 * their providers on first access and then kept in Lazy fields. Setting Role or Node writes the id
 * to the row and swaps in a Lazy that holds the given object, so that object is never looked up.
 */
using System;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;
using Node = Calvanex.Domain.Common.Nodes.Node;

namespace Calvanex.Domain.Catalogue.OrmLite.Ldap.Lazy
{
    internal class LazyLdapPermissionRule : Entities.LdapPermissionRule
    {
        /// <summary>
        /// Setters change this row object in place.
        /// </summary>
        readonly Schema.LdapPermissionRule _dto;
        readonly IRolesProvider _rolesProvider;
        readonly OrmLiteLdapPermissionRuleRepository.NodesProvider _nodesProvider;
        readonly IRepository<AccessLevel, int> _accessLevelRepo;

        /// <summary>
        /// Not readonly because the Role and Node setters replace these Lazy fields.
        /// </summary>
        Lazy<Role> _role;
        Lazy<Node> _node;
        /// <summary>
        /// AccessLevel has no setter, so it is looked up at most once.
        /// </summary>
        readonly Lazy<AccessLevel> _accessLevel;

        public LazyLdapPermissionRule(Schema.LdapPermissionRule dto, OrmLiteLdapPermissionRuleRepository.NodesProvider nodesProvider,
            IRolesProvider rolesProvider, IRepository<AccessLevel, int> accessLevelRepo)
        {
            if (dto == null) throw new ArgumentNullException("dto");
            if (nodesProvider == null) throw new ArgumentNullException("nodesProvider");
            if (rolesProvider == null) throw new ArgumentNullException("rolesProvider");
            if (accessLevelRepo == null) throw new ArgumentNullException("accessLevelRepo");

            _dto = dto;
            _nodesProvider = nodesProvider;
            _rolesProvider = rolesProvider;
            _accessLevelRepo = accessLevelRepo;

            // Copied into a new list; later edits to that list do not change the row's own
            // collection, and a null collection leaves the inherited value untouched.
            if (dto.ExcludedPermissions != null) ExcludedPermissions = dto.ExcludedPermissions.ToList();

            _node = new Lazy<Node>(GetNode);
            _role = new Lazy<Role>(GetRole);
            _accessLevel = new Lazy<AccessLevel>(GetAccessLevel);
        }

        Role GetRole()
        {
            return _rolesProvider.GetById(_dto.RoleName);
        }

        Node GetNode()
        {
            // A null NodeId means the rule has no node, and the provider is not called.
            return _dto.NodeId == null ? null : _nodesProvider.GetById(_dto.NodeId.Value);
        }

        AccessLevel GetAccessLevel()
        {
            return _accessLevelRepo.GetById(_dto.AccessLevelId);
        }

        public override int Id
        {
            get { return _dto.Id; }
            set { _dto.Id = value; }
        }

        public override string LdapGroupDN
        {
            get { return _dto.LdapGroupDN; }
            set { _dto.LdapGroupDN = value; }
        }

        public override Role Role
        {
            get { return _role.Value; }
            set
            {
                // A role is required, so null is rejected, unlike Node.
                if (value == null) throw new ArgumentNullException("value");
                _dto.RoleName = value.Id;
                // The getter then returns this exact instance instead of reloading by role name.
                _role = new Lazy<Role>(() => value);
            }
        }

        public override Node Node
        {
            get { return _node.Value; }
            set
            {
                // Null clears NodeId, detaching the rule from any node.
                _dto.NodeId = value == null ? null : (Guid?)value.Id;
                _node = new Lazy<Node>(() => value);
            }
        }

        public override AccessLevel AccessLevel
        {
            get
            {
                return _accessLevel.Value;
            }
        }

        public override string Description
        {
            get { return _dto.Description; }
            set { _dto.Description = value; }
        }
    }
}
