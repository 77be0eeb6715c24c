/*
 * Stores LDAP permission rules, each tying an LDAP group DN to a role, an access level and an
 * optional node, and answers which rules or roles apply to a user's groups on a node. Rows are
 * read with OrmLite and wrapped in LazyLdapPermissionRule. Each wrapper receives a NodesProvider,
 * the roles provider and the access level repository so it can resolve related objects when it
 * needs them. Rules with no NodeId apply to every node, so the lookup queries take the rows for
 * the given node together with those global rows. Writes go the other way through UnmapEntity,
 * which flattens the related objects to their ids.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Ldap
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Ldap;
    using Calvanex.Domain.Catalogue.OrmLite.Ldap.Lazy;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories;
    using Calvanex.Domain.Common;
    using Calvanex.Domain.Common.Nodes;
    using Calvanex.Domain.Common.Security;
    using ServiceStack.OrmLite;

    public class OrmLiteLdapPermissionRuleRepository : OrmLiteRepository<LdapPermissionRule, Schema.LdapPermissionRule, int>, ILdapPermissionRulesRepository
    {
        private readonly INodesRepository _nodeRepository;
        private readonly IRolesProvider _rolesProvider;
        private readonly IRepository<Entities.AccessLevel, int> _accessLevelRepo;

        public OrmLiteLdapPermissionRuleRepository(
            IDbConnectionFactory connectionFactory,
            INodesRepository nodeRepository,
            IRolesProvider rolesProvider,
            IRepository<Entities.AccessLevel, int> accessLevelRepo)
            : base(connectionFactory)
        {
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");
            if (rolesProvider == null)
                throw new ArgumentNullException("rolesProvider");
            if (accessLevelRepo == null)
                throw new ArgumentNullException("accessLevelRepo");

            this._nodeRepository = nodeRepository;
            this._rolesProvider = rolesProvider;
            this._accessLevelRepo = accessLevelRepo;
        }

        protected override LdapPermissionRule MapEntity(Schema.LdapPermissionRule dto)
        {
            // A rule without a node gets an empty id list, which makes the provider return an
            // empty cache without calling the nodes repository.
            Guid[] nodeIds = dto.NodeId.HasValue ? new[] { dto.NodeId.Value } : new Guid[0];
            var provider = new NodesProvider(this._nodeRepository, nodeIds);

            return new LazyLdapPermissionRule(dto, provider, this._rolesProvider, this._accessLevelRepo);
        }

        protected virtual Schema.LdapPermissionRule UnmapEntity(LdapPermissionRule entity)
        {
            return new Schema.LdapPermissionRule()
            {
                Id = entity.Id,
                NodeId = entity.Node == null ? default(Guid?) : entity.Node.Id,
                RoleName = entity.Role == null ? null : entity.Role.Id,
                AccessLevelId = entity.AccessLevel.Id,
                ExcludedPermissions = entity.ExcludedPermissions,
                LdapGroupDN = entity.LdapGroupDN,
                Description = entity.Description
            };
        }

        public override IEnumerable<LdapPermissionRule> GetAll()
        {
            List<Schema.LdapPermissionRule> dbos;
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // The rows are materialised before the connection closes, because they are used
                // after the using block.
                dbos = SelectAll(db).ToList();
            }

            var nodeIds = dbos
                .Where(e => e.NodeId.HasValue)
                .Select(e => e.NodeId.Value)
                .ToArray();
            // One provider for all rules means the nodes of every rule are fetched in a single
            // GetMany call the first time any rule asks for its node.
            var provider = new NodesProvider(this._nodeRepository, nodeIds);

            // The Select is deferred, so each enumeration of the result builds new wrapper
            // objects, though they all share the provider built above.
            return dbos.Select(e => new LazyLdapPermissionRule(e, provider, this._rolesProvider, this._accessLevelRepo));
        }

        public override int Add(LdapPermissionRule rule)
        {
            int id;
            using (var db = this.ConnectionFactory.OpenDbConnection())
            using (var tran = db.OpenTransaction())
            {
                var dbo = UnmapEntity(rule);
                db.Insert(dbo);

                // Read inside the same connection and transaction as the insert, so it yields this
                // row's generated key.
                id = (int)db.GetLastInsertId();

                tran.Commit();
            }

            return id;
        }

        public override void Update(LdapPermissionRule entity)
        {
            JALNOTIX.Core.Logging.Log.TryLogOperation(base._log, entity.Id, JALNOTIX.Core.Data.RepositoryAction.Update);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                var dbo = UnmapEntity(entity);

                db.Update(dbo);
            }
        }

        public IEnumerable<Role> IntersectWithLdapGroups(Guid currentNodeId, string[] groupDNs)
        {
            // Lowercasing both sides makes the DN comparison case-insensitive, e.g.
            // "CN=Admins,DC=corp" matches a stored "cn=admins,dc=corp".
            var lowerGroupDNs = groupDNs.Select(g => g.ToLower());

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // Only the node filter runs in SQL; the group match below is applied in memory to
                // the loaded rows.
                var expr = db.Select<Schema.LdapPermissionRule>("(NodeId = {0} or NodeId is null)", currentNodeId);
                var roleNames = expr
                    .Where(l => lowerGroupDNs.Contains(l.LdapGroupDN.ToLower()))
                    .Select(r => r.RoleName)
                    .Distinct()
                    .ToArray();

                // The roles are requested while the connection is still open.
                return this._rolesProvider.GetMany(roleNames);
            }
        }

        public IEnumerable<LdapPermissionRule> GetPermissions(Guid currentNodeId, string[] groupDns)
        {
            var lowerGroupDNs = groupDns.Select(g => g.ToLower());

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                var expr = db.Select<Schema.LdapPermissionRule>("(NodeId = {0} or NodeId is null)", currentNodeId);
                return expr
                    .Where(l => lowerGroupDNs.Contains(l.LdapGroupDN.ToLower()))
                    .Distinct()
                    .Select(this.MapEntity)
                    .ToList();
            }
        }

        /// <summary>
        /// Resolves nodes by id from a fixed id list, loading them all at once on first use and
        /// keeping the result for the provider's lifetime.
        /// </summary>
        internal class NodesProvider
        {
            private readonly INodesRepository _nodesRepository;
            private readonly Lazy<IDictionary<Guid, Node>> _nodesCache;
            private readonly Guid[] _nodeIds;

            public NodesProvider(INodesRepository nodesRepository, Guid[] nodeIds)
            {
                // Lazy in its default mode builds the cache only once, even if several threads ask
                // for it at the same time.
                _nodesCache = new Lazy<IDictionary<Guid, Node>>(BuildNodesCache);
                _nodeIds = nodeIds;
                _nodesRepository = nodesRepository;
            }

            private IDictionary<Guid, Node> BuildNodesCache()
            {
                if (_nodeIds.Length == 0)
                    return new Dictionary<Guid, Node>(0);

                return _nodesRepository.GetMany(_nodeIds).ToDictionary(k => k.Id);
            }

            public Node GetById(Guid id)
            {
                Node result;
                // Ids outside the list, or ones the repository did not return, yield null rather
                // than an exception.
                return _nodesCache.Value.TryGetValue(id, out result) ? result : null;
            }
        }
    }
}
