/*
 * Loads the excerpt tree of one node: all of its excerpts, each with its topics. It runs two
 * queries inside one read-committed transaction. Topics are grouped by excerpt in memory and
 * sorted by name, and each excerpt gets an empty list when it has none.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Normatives {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Calvanex.Domain.Catalogue.Normatives;
    using Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto;

    using JALNOTIX.Core;

    using ServiceStack.OrmLite;

    #endregion

    public class OrmLiteNormativeExcerptTreeProvider : INormativeExcerptTreeProvider {
        /// <summary>
        /// Excerpts come back already ordered by name.
        /// </summary>
        private const string GetAllExcerptsQuery = @"SELECT Id, Name FROM NormativeExcerpts WHERE NodeId = @nodeId ORDER BY Name;";

        /// <summary>
        /// Fetches every topic of the node in one query instead of one query per excerpt. Order is
        /// applied later, in memory.
        /// </summary>
        private const string GetAllTopicsQuery = @"SELECT t.* FROM NormativeExcerptTopics t INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId WHERE e.NodeId = @nodeId;";

        #region Fields

        /// <summary>
        /// Every connection, and so every transaction, is opened through this factory.
        /// </summary>
        private IDbConnectionFactory _connectionFactory;

        private NodeData _nodeData;
        #endregion

        public OrmLiteNormativeExcerptTreeProvider(NodeData nodeData, IDbConnectionFactory connectionFactory) {
            if (nodeData == null) {
                throw new ArgumentNullException("nodeData");
            }

            if (connectionFactory == null) {
                throw new ArgumentNullException("connectionFactory");
            }

            this._nodeData = nodeData;
            this._connectionFactory = connectionFactory;
        }

        #region INormativeExcerptTreeProvider Members
        public object GetWholeTree() {
            using (var connection = this._connectionFactory.OpenDbConnection()) {
                // Both queries run in one transaction, so they see a consistent state of the node.
                // The transaction is only read from.
                using (connection.OpenTransaction(IsolationLevel.ReadCommitted)) {
                    List<GetExcerptTreeExcerptDto> excerpts = connection.Query<GetExcerptTreeExcerptDto>(
                        OrmLiteNormativeExcerptTreeProvider.GetAllExcerptsQuery,
                        new { nodeId = this._nodeData.Id });

                    // Groups the topics by ExcerptId and sorts each group by Name, since the query
                    // itself has no ORDER BY.
                    Dictionary<int, List<GetExcerptTreeTopicDto>> allTopics = connection.Query<GetExcerptTreeTopicDto>(
                            OrmLiteNormativeExcerptTreeProvider.GetAllTopicsQuery,
                            new { nodeId = this._nodeData.Id })
                        .GroupBy(t => t.ExcerptId)
                        .ToDictionary(
                            k => k.Key,
                            v => v.OrderBy(t => t.Name).ToList());

                    foreach (GetExcerptTreeExcerptDto excerpt in excerpts) {
                        List<GetExcerptTreeTopicDto> topics;
                        // An excerpt with no topics gets a new empty list rather than null.
                        if (!allTopics.TryGetValue(excerpt.Id, out topics)) {
                            topics = new List<GetExcerptTreeTopicDto>(0);
                        }

                        excerpt.Topics = topics;
                    }

                    // The list is returned as object, as the interface requires, with Topics set
                    // on every excerpt.
                    return excerpts;
                }
            }
        }
        #endregion
    }
}
