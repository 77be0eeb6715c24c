/*
 * Builds a user from a UserDto. Scalar fields are copied at once. Role names, node ids and the
 * access-level id are kept. Nodes, Roles and AccessLevel are resolved through their providers on
 * first read and cached in fields. Their setters replace the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    class LazyUser : User
    {
        private string _hash;
        private readonly IEnumerable<string> _roleNames;
        private readonly IEnumerable<Guid> _nodeGuids;

        private readonly int _accessLevelId;
        private ICollection<Role> _roles;
        private ICollection<Node> _nodes;
        private AccessLevel _accessLevel;
        private string _rosMinTrudApiKey;
        private string _description;

        private readonly OrmLiteUserRepository.NodesProvider _nodesProvider;
        private readonly IRolesProvider _rolesProvider;
        private readonly IRepository<AccessLevel, int> _accessLevelRepo;

        public LazyUser(UserDto dto, OrmLiteUserRepository.NodesProvider nodesProvider, IRolesProvider rolesProvider, IRepository<AccessLevel, int> accessLevelRepo)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }

            if (nodesProvider == null)
            {
                throw new ArgumentNullException("nodesProvider");
            }

            if (rolesProvider == null)
            {
                throw new ArgumentNullException("rolesProvider");
            }

            if (accessLevelRepo == null)
            {
                throw new ArgumentNullException("accessLevelRepo");
            }

            _nodesProvider = nodesProvider;
            _rolesProvider = rolesProvider;
            _accessLevelRepo = accessLevelRepo;

            Id = dto.Id;
            // IsGlobal is true only for UserType.Global. Every other user type maps to false.
            IsGlobal = dto.UserType == UserType.Global;
            IsBlocked = dto.IsBlocked;
            Login = dto.Login;

            // Only the id is kept. The AccessLevel getter loads the entity on demand.
            _accessLevelId = dto.AccessLevelId;

            ((IOptimisticLocked<int, DateTime>)this).Timestamp = dto.Timestamp;

            _hash = dto.PasswordHash;
            _roleNames = dto.Roles;
            _rosMinTrudApiKey = dto.RosMinTrudApiKey;
            _description = dto.Description;

            // When the DTO has no excluded permissions, the base class value is left untouched.
            // Otherwise the list is a new copy.
            if (dto.ExcludedPermissions != null)
            {
                ExcludedPermissions = dto.ExcludedPermissions.ToList();
            }

            // The sequence is kept as given and enumerated only on the first read of Nodes. If it
            // is null, ToArray throws at that point.
            _nodeGuids = dto.Nodes;
        }

        public override bool IsGlobal { get; set; }

        public override ICollection<Node> Nodes
        {
            get
            {
                if (_nodes == null)
                {
                    // The HashSet drops nodes that compare equal. Since the set is cached, the
                    // provider is called once unless Nodes is reassigned.
                    _nodes = new HashSet<Node>(_nodesProvider.GetMany(_nodeGuids.ToArray()));
                }

                return _nodes;
            }
            protected set
            {
                // Null is refused because a null field would make the next read reload from the
                // provider.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _nodes = value;
            }
        }

        public override string PasswordHash
        {
            get { return _hash; }
            protected set { _hash = value; }
        }

        public override ICollection<Role> Roles
        {
            get
            {
                if (_roles == null)
                {
                    // Works like Nodes. Role names are enumerated on first read, and a null names
                    // sequence makes ToArray throw there.
                    _roles = new HashSet<Role>(_rolesProvider.GetMany(_roleNames.ToArray()));
                }

                return _roles;
            }
            protected set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _roles = value;
            }
        }

        public override AccessLevel AccessLevel
        {
            // The result is cached only when it is not null. If the repository returns null, each
            // later read queries it again.
            get { return _accessLevel ?? (_accessLevel = _accessLevelRepo.GetById(_accessLevelId)); }
            set {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _accessLevel = value;
            }
        }

        public override string RosMinTrudApiKey
        {
            // The setter accepts null, but the getter turns null into an empty string. Description
            // behaves the same way.
            get { return _rosMinTrudApiKey ?? String.Empty; }
            set { _rosMinTrudApiKey = value;}
        }

        public override string Description
        {
            get { return _description ?? String.Empty; }
            set { _description = value; }
        }
    }
}
