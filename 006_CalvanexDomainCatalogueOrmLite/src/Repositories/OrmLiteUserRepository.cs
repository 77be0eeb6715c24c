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
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using Node = Calvanex.Domain.Common.Nodes.Node;
using User = Calvanex.Domain.Catalogue.Entities.User;
using AccessLevel = Calvanex.Domain.Catalogue.Entities.AccessLevel;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// System users (Users) and the nodes each one belongs to (UsersOnNodes), read as LazyUser.
    /// Local users are those on the current node; cross-node users are those on several nodes or
    /// global. Timestamp is the optimistic-lock version: an update or delete of a row whose
    /// Timestamp has moved on throws OptimisticLockingException.
    /// </summary>
    public class OrmLiteUserRepository : OrmLiteOptimisticLockedRepository<User, UserDto, int, DateTime>, IUserRepository
    {
        /// <summary>
        /// Hands LazyUser its nodes when they are first read.
        /// </summary>
        public class NodesProvider
        {
            private readonly INodesRepository _nodesRepository;

            public NodesProvider(INodesRepository nodesRepository)
            {
                _nodesRepository = nodesRepository;
            }

            public IEnumerable<Node> GetMany(params Guid[] ids)
            {
                return ids.Length == 0 ? Enumerable.Empty<Node>() : _nodesRepository.GetMany(ids);
            }
        }

        private readonly NodeData _node;
        private readonly NodesProvider _nodesProvider;
        private readonly IRolesProvider _rolesProvider;
        private readonly IRepository<AccessLevel, int> _accessLevelRepo;

        public OrmLiteUserRepository(NodeData node, IDbConnectionFactory connectionFactory, INodesRepository nodesRepository,
            IRolesProvider rolesProvider, IRepository<AccessLevel, int> accessLevelRepo)
            : base(connectionFactory)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (nodesRepository == null) throw new ArgumentNullException("nodesRepository");
            if (rolesProvider == null) throw new ArgumentNullException("rolesProvider");
            if (accessLevelRepo == null) throw new ArgumentNullException("accessLevelRepo");
            _node = node;
            _nodesProvider = new NodesProvider(nodesRepository);
            _rolesProvider = rolesProvider;
            _accessLevelRepo = accessLevelRepo;
        }

        protected override User MapEntity(UserDto dto)
        {
            return new LazyUser(dto, _nodesProvider, _rolesProvider, _accessLevelRepo);
        }

        private static List<UserDto> WithNodes(IDbConnection db, List<UserDto> users)
        {
            var ids = users.Select(u => u.Id).ToList();
            var links = ids.Count == 0 ? new List<UserOnNode>() : db.Select<UserOnNode>(l => ids.Contains(l.UserId));
            foreach (var user in users)
            {
                user.Nodes = links.Where(l => l.UserId == user.Id).Select(l => l.NodeId).ToList();
            }
            return users;
        }

        protected override UserDto SelectById(IDbConnection db, int id)
        {
            return WithNodes(db, db.Select<UserDto>(u => u.Id == id)).FirstOrDefault();
        }

        protected override IEnumerable<UserDto> SelectAll(IDbConnection db)
        {
            return WithNodes(db, db.Select<UserDto>());
        }

        private IEnumerable<User> Where(Func<UserDto, bool> predicate)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                return SelectAll(db).Where(predicate).Select(MapEntity).ToList();
            }
        }

        public IEnumerable<User> GetLocal()
        {
            return Where(u => u.Nodes.Contains(_node.Id));
        }

        public IEnumerable<User> GetCrossNode()
        {
            return Where(u => u.UserType == UserType.MultiNode || u.UserType == UserType.Global);
        }

        public User GetByLogin(string login, bool localOnly)
        {
            return Where(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase) && (!localOnly || u.Nodes.Contains(_node.Id)))
                .FirstOrDefault();
        }

        public IEnumerable<User> WhereRoles(IEnumerable<string> roles)
        {
            var names = roles.ToList();
            return Where(u => u.Roles != null && u.Roles.Intersect(names).Any());
        }

        public IEnumerable<User> WhereRolesLocal(IEnumerable<string> roles)
        {
            var names = roles.ToList();
            return Where(u => u.Roles != null && u.Roles.Intersect(names).Any() && u.Nodes.Contains(_node.Id));
        }

        private static UserDto UnmapEntity(User user)
        {
            var nodes = user.Nodes.Select(n => n.Id).Distinct().ToList();
            return new UserDto
            {
                Id = user.Id,
                Login = user.Login,
                IsBlocked = user.IsBlocked,
                PasswordHash = user.PasswordHash,
                Roles = user.Roles.Select(r => r.Id).ToList(),
                ExcludedPermissions = (user.ExcludedPermissions ?? new List<string>()).ToList(),
                UserType = user.IsGlobal ? UserType.Global
                    : nodes.Count == 0 ? UserType.Detached
                    : nodes.Count == 1 ? UserType.Local
                    : UserType.MultiNode,
                Timestamp = DateTime.Now,
                AccessLevelId = user.AccessLevel != null ? user.AccessLevel.Id : 0,
                RosMinTrudApiKey = user.RosMinTrudApiKey,
                Description = user.Description,
                Nodes = nodes
            };
        }

        private static void WriteNodes(IDbConnection db, UserDto dto)
        {
            db.Delete<UserOnNode>(l => l.UserId == dto.Id);
            foreach (var nodeId in dto.Nodes)
            {
                db.Insert(new UserOnNode { UserId = dto.Id, NodeId = nodeId });
            }
        }

        public override int Add(User entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            var dto = UnmapEntity(entity);
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction())
            {
                db.Insert((Schema.User)dto);
                dto.Id = (int)db.GetLastInsertId();
                WriteNodes(db, dto);
                transaction.Commit();
            }
            entity.Id = dto.Id;
            ((IOptimisticLocked<int, DateTime>)entity).Timestamp = dto.Timestamp;
            return dto.Id;
        }

        public override void UpdateGivenVersion(User entity)
        {
            if (entity == null) throw new ArgumentNullException("entity");
            var version = ((IOptimisticLocked<int, DateTime>)entity).Timestamp;
            var dto = UnmapEntity(entity);
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var transaction = db.OpenTransaction())
            {
                if (db.Update<Schema.User>(dto, u => u.Id == dto.Id && u.Timestamp == version) == 0)
                    throw new OptimisticLockingException();
                WriteNodes(db, dto);
                transaction.Commit();
            }
            ((IOptimisticLocked<int, DateTime>)entity).Timestamp = dto.Timestamp;
        }

        protected override bool TryDeleteByIdAndVersion(IDbConnection db, int id, DateTime version)
        {
            using (var transaction = db.OpenTransaction())
            {
                if (!base.TryDeleteByIdAndVersion(db, id, version))
                    return false;
                db.Delete<UserOnNode>(l => l.UserId == id);
                transaction.Commit();
                return true;
            }
        }
    }
}
