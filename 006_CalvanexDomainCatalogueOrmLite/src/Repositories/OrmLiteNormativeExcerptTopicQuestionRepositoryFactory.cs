/*
 * Creates question repositories that are each bound to one topic. The constructor checks and
 * stores a node, a connection factory, a topic repository and a material repository. Create passes
 * these shared dependencies, together with the given topic id, into a new
 * OrmLiteNormativeExcerptTopicQuestionRepository, so every call returns a fresh instance.
 */
using System;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Normatives;
using ServiceStack.OrmLite;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
	public class OrmLiteNormativeExcerptTopicQuestionRepositoryFactory : INormativeExcerptTopicQuestionRepositoryFactory
	{
		private readonly IDbConnectionFactory _connectionFactory;
		private readonly INormativeExcerptTopicRepository _topicRepository;
		private readonly global::Calvanex.Core.IMaterialRepository<INormativeFacade> _materialRepository;
		private readonly NodeData _nodeData;

		/// <summary>
		/// Each dependency is checked here, so Create never forwards a null; a null argument throws
		/// ArgumentNullException naming that parameter.
		/// </summary>
		public OrmLiteNormativeExcerptTopicQuestionRepositoryFactory(NodeData nodeData, IDbConnectionFactory connectionFactory, INormativeExcerptTopicRepository topicRepository, global::Calvanex.Core.IMaterialRepository<INormativeFacade> materialRepository)
		{
			if (nodeData == null)
			{
				throw new ArgumentNullException(nameof(nodeData));
			}
			if (connectionFactory == null)
			{
				throw new ArgumentNullException(nameof(connectionFactory));
			}
			if (topicRepository == null)
			{
				throw new ArgumentNullException(nameof(topicRepository));
			}
			if (materialRepository == null)
			{
				throw new ArgumentNullException(nameof(materialRepository));
			}

			_nodeData = nodeData;
			_connectionFactory = connectionFactory;
			_materialRepository = materialRepository;
			_topicRepository = topicRepository;
		}

		/// <summary>
		/// topicId is not validated here and reaches the new repository unchanged.
		/// </summary>
		public INormativeExcerptTopicQuestionRepository Create(int topicId)
		{
			return new OrmLiteNormativeExcerptTopicQuestionRepository(topicId, _nodeData, _connectionFactory, _topicRepository, _materialRepository);
		}
	}
}
