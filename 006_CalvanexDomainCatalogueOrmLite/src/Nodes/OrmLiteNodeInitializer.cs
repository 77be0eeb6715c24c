/*
 * Creates the database row for a node by mapping it to a Schema.Node and inserting it on a freshly
 * opened connection.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Nodes
{
    using System;
    using Calvanex.Domain.Catalogue.Nodes;
    using Calvanex.Domain.Common.Nodes;
    using ServiceStack.OrmLite;

    public class OrmLiteNodeInitializer : INodeInitializer
    {
        #region Поля

        private IDbConnectionFactory _connectionFactory;

        #endregion

        #region Конструкторы

        public OrmLiteNodeInitializer(IDbConnectionFactory connectionFactory)
        {
            if (connectionFactory == null)
                throw new ArgumentNullException("connectionFactory");

            _connectionFactory = connectionFactory;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Because this is virtual, a subclass can change the row that Initialize inserts; the
        /// default delegates to NodesMapper.Unmap.
        /// </summary>
        protected virtual Schema.Node MapNode(Node node)
        {
            return NodesMapper.Unmap(node);
        }

        #endregion

        #region INodeInitializer

        public void Initialize(Node node)
        {
            using (var db = _connectionFactory.CreateDbConnection())
            {
                // CreateDbConnection returns the connection unopened, so it must be opened before
                // the insert.
                db.Open();

                var nodeSchema = MapNode(node);

                // Inserts a new row; nothing here checks whether the node is already stored.
                db.Insert(nodeSchema);
            }
        }

        #endregion
    }
}
