using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Security;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;
using Node = Calvanex.Domain.Common.Nodes.Node;
using User = Calvanex.Domain.Catalogue.Entities.User;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// The system users (Users, with their nodes in UsersOnNodes), read as LazyUser objects that load
    /// their nodes, roles and access level on first use. A global user belongs to every node; the
    /// others to the nodes listed for them (UserType Detached, Local or MultiNode by their count).
    /// Timestamp is the row version: an update or delete of another version fails.
    /// </summary>
    public class OrmLiteUserRepository : OrmLiteOptimisticLockedRepository<User, UserDto, int, DateTime>, IUserRepository
    {
        private readonly NodeData _node;
        private readonly Common.Nodes.INodesRepository _nodesRepository;
        private readonly IRolesProvider _rolesProvider;
        private readonly Common.IRepository<AccessLevel, int> _accessLevelRepo;

        public OrmLiteUserRepository(NodeData node, IDbConnectionFactory connectionFactory, Common.Nodes.INodesRepository nodesRepository,
            IRolesProvider rolesProvider, Common.IRepository<AccessLevel, int> accessLevelRepo)
            : base(connectionFactory)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (nodesRepository == null)
                throw new ArgumentNullException("nodesRepository");
            if (rolesProvider == null)
                throw new ArgumentNullException("rolesProvider");
            if (accessLevelRepo == null)
                throw new ArgumentNullException("accessLevelRepo");
            _node = node;
            _nodesRepository = nodesRepository;
            _rolesProvider = rolesProvider;
            _accessLevelRepo = accessLevelRepo;
        }

        protected override User MapEntity(UserDto dto)
        {
            return new LazyUser(dto, new NodesProvider(_nodesRepository), _rolesProvider, _accessLevelRepo);
        }

        protected override UserDto SelectById(IDbConnection db, int id)
        {
            return WithNodes(db, db.SelectParam<UserDto>(u => u.Id == id)).FirstOrDefault();
        }

        protected override IEnumerable<UserDto> SelectAll(IDbConnection db)
        {
            return WithNodes(db, db.Select<UserDto>());
        }

        protected virtual List<UserDto> WithNodes(IDbConnection db, IEnumerable<UserDto> users)
        {
            var list = users.ToList();
            if (list.Count == 0)
                return list;
            var links = db.Select<UserOnNode>("UserId IN ({0})", new SqlInValues(list.Select(u => u.Id)))
                .ToLookup(l => l.UserId, l => l.NodeId);
            foreach (var user in list)
                user.Nodes = links[user.Id].ToList();
            return list;
        }

        protected virtual IEnumerable<User> Get(Func<UserDto, bool> filter)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                return SelectAll(db).Where(filter).Select(MapEntity).ToList();
            }
        }

        protected bool IsOnCurrentNode(UserDto user)
        {
            return user.UserType == UserType.Global || user.Nodes.Contains(_node.Id);
        }

        public IEnumerable<User> GetLocal()
        {
            return Get(IsOnCurrentNode);
        }

        public IEnumerable<User> GetCrossNode()
        {
            return Get(u => u.UserType == UserType.Global || u.UserType == UserType.MultiNode);
        }

        public User GetByLogin(string login, bool localOnly)
        {
            return Get(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase) && (!localOnly || IsOnCurrentNode(u)))
                .FirstOrDefault();
        }

        public IEnumerable<User> WhereRoles(IEnumerable<string> roles)
        {
            var wanted = new HashSet<string>(roles, StringComparer.OrdinalIgnoreCase);
            return Get(u => u.Roles != null && u.Roles.Any(wanted.Contains));
        }

        public IEnumerable<User> WhereRolesLocal(IEnumerable<string> roles)
        {
            var wanted = new HashSet<string>(roles, StringComparer.OrdinalIgnoreCase);
            return Get(u => IsOnCurrentNode(u) && u.Roles != null && u.Roles.Any(wanted.Contains));
        }

        protected virtual Schema.User UnmapEntity(User user)
        {
            var nodes = user.Nodes ?? new List<Node>();
            return new Schema.User
            {
                Id = user.Id,
                Login = user.Login,
                IsBlocked = user.IsBlocked,
                PasswordHash = user.PasswordHash,
                Roles = user.Roles.Select(r => r.Id).ToList(),
                ExcludedPermissions = user.ExcludedPermissions == null ? new List<string>() : user.ExcludedPermissions.ToList(),
                UserType = user.IsGlobal ? UserType.Global
                    : nodes.Count > 1 ? UserType.MultiNode
                    : nodes.Count == 1 ? UserType.Local
                    : UserType.Detached,
                Timestamp = DateTime.UtcNow,
                AccessLevelId = user.AccessLevel.Id,
                RosMinTrudApiKey = user.RosMinTrudApiKey,
                Description = user.Description
            };
        }

        protected virtual void SaveNodes(IDbConnection db, int userId, User user)
        {
            db.Delete<UserOnNode>(l => l.UserId == userId);
            if (user.Nodes == null)
                return;
            foreach (var nodeId in user.Nodes.Select(n => n.Id).Distinct())
                db.Insert(new UserOnNode { UserId = userId, NodeId = nodeId });
        }

        public override int Add(User entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var tran = db.OpenTransaction())
            {
                var row = UnmapEntity(entity);
                db.Insert(row);
                var id = (int)db.GetLastInsertId();
                SaveNodes(db, id, entity);
                tran.Commit();
                entity.Id = id;
                entity.Timestamp = row.Timestamp;
                return id;
            }
        }

        public override void UpdateGivenVersion(User entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var tran = db.OpenTransaction())
            {
                var row = UnmapEntity(entity);
                var id = entity.Id;
                var version = entity.Timestamp;
                // Another version of the row (changed or deleted since it was read) updates nothing.
                if (db.Update(row, u => u.Id == id && u.Timestamp == version) == 0)
                    throw new OptimisticLockingException();
                SaveNodes(db, id, entity);
                tran.Commit();
                entity.Timestamp = row.Timestamp;
            }
        }

        /// <summary>
        /// Loads the nodes of the users read from one query, when a user's Nodes is first read.
        /// </summary>
        internal class NodesProvider
        {
            private readonly Common.Nodes.INodesRepository _nodesRepository;

            public NodesProvider(Common.Nodes.INodesRepository nodesRepository)
            {
                _nodesRepository = nodesRepository;
            }

            public IEnumerable<Node> GetMany(Guid[] ids)
            {
                return ids.Length == 0 ? Enumerable.Empty<Node>() : _nodesRepository.GetMany(ids);
            }
        }
    }
}
