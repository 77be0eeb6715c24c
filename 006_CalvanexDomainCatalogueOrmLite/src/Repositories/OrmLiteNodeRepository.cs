/*
 * Stores catalogue nodes in a database through OrmLite, converting between domain nodes and schema
 * rows with NodesMapper. Rows are never physically removed: deletion sets IsDeleted, and every
 * select here skips deleted rows. Writes run in a transaction opened on the connection. The
 * NodeChanged event is raised only after Commit, so handlers run only once the change is stored.
 * Adding a local node also copies active materials from the default node onto the new one.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Linq.Expressions;

	using JALNOTIX.Core.Logging;

	using ServiceStack.OrmLite;

	using Calvanex.Domain.Catalogue.OrmLite.Nodes;
	using Calvanex.Domain.Catalogue.OrmLite.Schema;
	using Calvanex.Domain.Common.Nodes;
	using Calvanex.Domain.Common.Properties;

	using Node = Calvanex.Domain.Common.Nodes.Node;

	public class OrmLiteNodeRepository : OrmLiteRepository<Node, Schema.Node, Guid>, INodesRepository
    {
		/// <summary>
		/// SQL template that copies active-material rows between nodes: {0} is the target node id,
		/// cast to uuid, and {1} is the source node id. Only turned-on rows whose branch is
		/// commercial or globally shared are copied. DISTINCT drops duplicate rows, and every copy
		/// is inserted turned on.
		/// </summary>
		private const string CloneActiveMaterials = "INSERT INTO ActiveMaterialsOnNodes (MaterialUniqueId, ConcreteMaterialId, NodeId, CatalogueType, IsTurnedOn) SELECT DISTINCT amon.MaterialUniqueId, amon.ConcreteMaterialId, ({0})::uuid, amon.CatalogueType, true FROM ActiveMaterialsOnNodes amon INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.IsTurnedOn = true AND (b.Origin = 'Commercial' OR b.UserMaterialBranchIsSharedGlobally = true) AND amon.NodeId = {1};";

		/// <summary>
		/// Carries the kind of change plus the old and new node; old is null for inclusions and new
		/// is null for exclusions.
		/// </summary>
		public event EventHandler<NodesChangedEventArgs> NodeChanged;

		public OrmLiteNodeRepository(IDbConnectionFactory factory)
            : base(factory)
		{
		}

	    protected override Node MapEntity(Schema.Node dto)
	    {
	        return NodesMapper.Map(dto);
	    }

	    /// <summary>
	    /// Works on the caller's connection and transaction, so the caller's Commit decides whether
	    /// these steps take effect. It flags the node row as deleted and stops global sharing of
	    /// branches the node created. It then hard-deletes the node's active-material and
	    /// global-storage rows.
	    /// </summary>
	    private void DeleteNodeById(IDbConnection db, Guid id)
	    {
	        _log.TryLogOperation(id, JALNOTIX.Core.Data.RepositoryAction.Delete);
	        db.Update<Schema.Node>(new { IsDeleted = true }, n => n.Id == id);
	        db.Update<Branch>(new { UserMaterialBranchIsSharedGlobally = false }, b => b.UserMaterialBranchCreatorNodeId == id);
	        db.Delete<ActiveMaterialOnNode>(a => a.NodeId == id);
	        db.Delete<GlobalStorageEntry>(a => a.NodeId == id);
        }

        protected override void DeleteById(IDbConnection db, Guid id)
		{
		    using (var transaction = db.OpenTransaction())
		    {
		        // Read before the soft delete, because SelectById skips deleted rows and the
		        // exclusion event needs the node's last stored state.
		        var node = SelectById(db, id);
		        this.DeleteNodeById(db, id);
		        transaction.Commit();

		        // Raised after Commit, so listeners are not told about a deletion that failed to
		        // store.
		        this.OnNodeExcluded(this.MapEntity(node));
		    }
		}

		protected virtual Schema.Node UnmapEntity(Node node)
		{
		    return NodesMapper.Unmap(node);
		}

	    protected override IEnumerable<Schema.Node> SelectAll(IDbConnection db)
	    {
	        return db.SelectParam<Schema.Node>(n => !n.IsDeleted);
	    }

	    protected override Schema.Node SelectById(IDbConnection db, Guid id)
	    {
	        return db.SelectParam<Schema.Node>(n => !n.IsDeleted && n.Id == id).FirstOrDefault();
	    }

        protected virtual Schema.Node SelectByName(IDbConnection db, string name)
	    {
	        // Case-insensitive match through ToLower on both sides; when several live rows match,
	        // the first one returned is used.
	        return db.SelectParam<Schema.Node>(n => n.Name.ToLower() == name.ToLower() && !n.IsDeleted).FirstOrDefault();
	    }

	    protected virtual Schema.Node SelectByReadableName(IDbConnection db, string name)
	    {
	        // Same case-insensitive lookup as SelectByName, but on LocalNodeDistributionLabel.
	        return db.SelectParam<Schema.Node>(n => n.LocalNodeDistributionLabel.ToLower() == name.ToLower() && !n.IsDeleted).FirstOrDefault();
	    }

	    protected virtual void OnNodeChanged(NodeChanges changes, Node oldValue, Node newValue)
	    {
	        // Skips raising when no handler is attached.
	        if (this.NodeChanged != null)
	        {
	            this.NodeChanged.Invoke(this, new NodesChangedEventArgs(changes, oldValue, newValue));
	        }
	    }

	    protected virtual void OnNodeUpdated(Node oldValue, Node newValue)
	    {
	        this.OnNodeChanged(NodeChanges.NodeUpdated, oldValue, newValue);
	    }

	    protected virtual void OnNodeIncluded(Node node)
	    {
	        this.OnNodeChanged(NodeChanges.NodeIncluded, null, node);
	    }

	    protected virtual void OnNodeExcluded(Node node)
	    {
	        this.OnNodeChanged(NodeChanges.NodeExcluded, node, null);
	    }

	    public virtual IEnumerable<Node> GetMany(params Guid[] ids)
		{
		    using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
		    {
		        // SqlInValues expands ids into the IN list. Ids that match no live node are simply
		        // absent, so the result can be shorter than ids.
		        return db.Select<Schema.Node>("IsDeleted = false AND Id IN ({0})", new SqlInValues(ids)).Select(this.MapEntity);
		    }
		}

		public virtual Node GetByName(string name)
		{
		    using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
		    {
		        var dto = this.SelectByName(db, name);
		        
		        return dto != null 
                    ? this.MapEntity(dto) 
                    : null;
		    }
		}

		public virtual Node GetByReadableName(string name)
		{
		    using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
		    {
		        var dto = this.SelectByReadableName(db, name);

		        return dto != null
		            ? this.MapEntity(dto)
		            : null;
		    }
		}

	    /// <summary>
	    /// Checks the name, inserts the row and, for a LocalNode, copies materials, all in one
	    /// transaction. The inclusion event fires after that transaction. The node's own Id is
	    /// returned, not a value generated by the database.
	    /// </summary>
	    public override Guid Add(Node node)
	    {
	        var nodeModel = this.UnmapEntity(node);

	        using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
	        using (IDbTransaction transaction = db.OpenTransaction())
	        {
	            // Unlike SelectByName, this duplicate check compares Name with == and no ToLower.
	            if (db.Count<Schema.Node>(n => !n.IsDeleted && n.Name == nodeModel.Name) > 0)
	            {
	                throw new InvalidOperationException("Node with the same name already exists");
	            }

                db.Insert(nodeModel);

	            if (node is LocalNode)
	            {
	                // SqlFormat fills {0} with the new node's id and {1} with
	                // NodesSettings.Default.DefaultNodeId. The new node therefore starts with the
	                // default node's shareable, turned-on materials.
	                db.ExecuteSql(CloneActiveMaterials.SqlFormat(node.Id, NodesSettings.Default.DefaultNodeId));  
	            }

	            transaction.Commit();
	        }

            this.OnNodeIncluded(node);

	        return node.Id;
	    }

        public override void Update(Node node)
		{
		    this._log.TryLogOperation(node.Id, JALNOTIX.Core.Data.RepositoryAction.Update);

            var nodeModel = this.UnmapEntity(node);

            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            using (IDbTransaction transaction = db.OpenTransaction())
            {
                // Read before the write so the update event can carry the stored state from before
                // the change.
                var oldValue = this.SelectById(db, node.Id);                

		        // Only these fields are copied from the unmapped node into the update; Name is not
		        // among them.
		        var upDated = new Repositories.Dto.UpdateNodeDto
		        {
		            ActivatableNodeActivationKey = nodeModel.ActivatableNodeActivationKey,
                    DefaultNodeActivationNumber = nodeModel.DefaultNodeActivationNumber,
                    DefaultNodeLastActivation = nodeModel.DefaultNodeLastActivation,
                    ExternalNodePath = nodeModel.ExternalNodePath,
                    LocalNodeDistributionLabel = nodeModel.LocalNodeDistributionLabel,
                    LocalNodeQuota = nodeModel.LocalNodeQuota,
                    Params = nodeModel.Params,
                    Port = nodeModel.Port,
                    ProxyPort = nodeModel.ProxyPort,
                    Settings = nodeModel.Settings
                };

                db.Update<Schema.Node>(upDated, n => n.Id == node.Id);
                transaction.Commit();

                // Gets the old stored node, mapped from the row read earlier, and the node passed
                // in; it runs only after a successful Commit.
                this.OnNodeUpdated(this.MapEntity(oldValue), node);
            }
        }

		public void DeleteByName(string name)
		{
		    using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
		    using (IDbTransaction transaction = db.OpenTransaction())
		    {
		        // Case-insensitive lookup; when no live node has this name the method returns
		        // without deleting or raising anything.
		        var node = this.SelectByName(db, name);
		        if (node == null)
		        {
		            return;
		        }

		        DeleteNodeById(db, node.Id);
		        transaction.Commit();

		        this.OnNodeExcluded(this.MapEntity(node));
		    }
		}

		public Node GetByPort(int port)
		{
		    using (IDbConnection db = ConnectionFactory.OpenDbConnection())
		    {
		        // When several live nodes share a port, the first row returned is used; null means
		        // no live node uses it.
		        var node = db.SelectParam<Schema.Node>(n => n.Port == port && !n.IsDeleted).FirstOrDefault();

		        return node == null
		            ? null
		            : this.MapEntity(node);
		    }
		}

		public Node GetByProxyPort(int proxyPort)
		{
		    using (IDbConnection db = ConnectionFactory.OpenDbConnection())
		    {
		        // Same first-row rule as GetByPort, applied to ProxyPort.
		        Schema.Node node = db.SelectParam<Schema.Node>(n => n.ProxyPort == proxyPort && !n.IsDeleted).FirstOrDefault();
		        return node == null
		            ? null
		            : this.MapEntity(node);
		    }
		}
	}
}
