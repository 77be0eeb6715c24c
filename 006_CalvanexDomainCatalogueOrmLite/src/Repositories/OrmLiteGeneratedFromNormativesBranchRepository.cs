/*
 * Stores and reads user branches generated from normatives, always scoped to the current node
 * through NodeData.Id. Reads use raw SQL that joins each branch with the node's active material,
 * its profession and its normative excerpt, and the factory maps the result into entities. Include
 * and Update write the branch row and its per-topic percent rows inside one serializable
 * transaction. GenerateTickets runs the normative test generator and records the result in the
 * node's ActiveMaterialOnNode row. GetTopicsDistribution reads the percent rows back as a
 * dictionary keyed by lazily loaded topics.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using System.Collections.Generic;
using ServiceStack.OrmLite;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using NormativeExcerpt = Calvanex.Domain.Catalogue.Entities.NormativeExcerpt;
using NormativeExcerptTopic = Calvanex.Domain.Catalogue.Entities.NormativeExcerptTopic;
using Profession = Calvanex.Domain.Catalogue.Entities.Profession;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteGeneratedFromNormativesBranchRepository : OrmLiteUserMaterialBranchRepository<GeneratedFromNormativesUserMaterialBranch,
            GeneratedFromNormativesMaterialBranchDto, GeneratedFromNormativesMaterialBranchDto>,
        IGeneratedFromNormativesBranchRepository
    {
        /// <summary>
        /// The join chain runs from percent row to branch, then to topic, then to excerpt. Each
        /// result row is one topic's percent for one branch. The constant is internal, so other
        /// types in this assembly can use the same joins.
        /// </summary>
        internal const string DistributionFromAndJoins = "FROM NormativeExcerptTopicPercents netp INNER JOIN Branches b ON netp.GeneratedFromNormativesUserMaterialBranchId = b.Id INNER JOIN NormativeExcerptTopics net ON net.Id = netp.NormativeExcerptTopicId INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id ";
        internal const string DistributionWhere = "WHERE ne.NodeId = @nodeId AND b.Id = @branchId AND b.Type = 'GeneratedFromNormativeMaterialBranch'";

        /// <summary>
        /// The selected columns Id, Name and percent fill the topic distribution DTO. MapTopic
        /// reads its Id and Name, and GetTopicsDistribution reads its Percent.
        /// </summary>
        private const string GET_TOPICS_DISTRIBUTION_QUERY = "SELECT net.Id, net.Name, netp.\"percent\" " + DistributionFromAndJoins + DistributionWhere;
        /// <summary>
        /// Only this node's switched-on active material is joined, so CourseTicketsCount is null
        /// when no turned-on record exists for the node. Profession is a left join, so branches
        /// without a profession still appear. The excerpt is an inner join, so a branch whose
        /// excerpt row is missing is dropped. Only branches created by the current node are
        /// returned.
        /// </summary>
        private const string SELECT_ALL_QUERY =
            "SELECT b.Id, b.UniqueId, b.Name, b.\"order\", b.MaterialBranchCode, b.ParentId, b.UserMaterialBranchCreatorNodeId, " +
            " b.UserMaterialBranchQuestionsInTicket, b.UserMaterialBranchAllowedMistakesCount, b.UserMaterialBranchTicketsAmount, " +
            "b.UserMaterialBranchGeneratedVersionsCount, m.CourseTicketsCount, b.GeneratedFromNormativesUserMaterialBranchExcerptId, " +
            "ne.Name AS ExcerptName, b.GeneratedFromNormativesUserMaterialBranchProfessionId, p.Name AS ProfessionName, b.UserMaterialBranchIsSharedGlobally " +
            "FROM Branches b " +
            "LEFT OUTER JOIN ActiveMaterialsOnNodes amon " +
            "ON amon.MaterialUniqueId = b.UniqueId AND amon.NodeId = @nodeId AND amon.IsTurnedOn = true " +
            "LEFT OUTER JOIN Materials m ON m.Id = amon.ConcreteMaterialId " +
            "LEFT OUTER JOIN Professions p ON p.Id = b.GeneratedFromNormativesUserMaterialBranchProfessionId " +
            "INNER JOIN NormativeExcerpts ne ON ne.Id = b.GeneratedFromNormativesUserMaterialBranchExcerptId " +
            "WHERE b.Type = @type AND b.UserMaterialBranchCreatorNodeId = @nodeId";

        private const string SELECT_BY_ID_QUERY =
            "SELECT b.Id, b.UniqueId, b.Name, b.\"order\", b.MaterialBranchCode, b.ParentId, b.UserMaterialBranchCreatorNodeId, " +
            " b.UserMaterialBranchQuestionsInTicket, b.UserMaterialBranchAllowedMistakesCount, b.UserMaterialBranchTicketsAmount, " +
            "b.UserMaterialBranchGeneratedVersionsCount, m.CourseTicketsCount, b.GeneratedFromNormativesUserMaterialBranchExcerptId, " +
            "ne.Name AS ExcerptName, b.GeneratedFromNormativesUserMaterialBranchProfessionId, p.Name AS ProfessionName, b.UserMaterialBranchIsSharedGlobally " +
            "FROM Branches b " +
            "LEFT OUTER JOIN ActiveMaterialsOnNodes amon " +
            "ON amon.MaterialUniqueId = b.UniqueId AND amon.NodeId = @nodeId AND amon.IsTurnedOn = true " +
            "LEFT OUTER JOIN Materials m ON m.Id = amon.ConcreteMaterialId " +
            "LEFT OUTER JOIN Professions p ON p.Id = b.GeneratedFromNormativesUserMaterialBranchProfessionId " +
            "INNER JOIN NormativeExcerpts ne ON ne.Id = b.GeneratedFromNormativesUserMaterialBranchExcerptId " +
            "WHERE b.Type = @type AND b.UserMaterialBranchCreatorNodeId = @nodeId AND b.Id = @id";
        private readonly IContainerBranchRepository _containerBranchRepository;
        private readonly INormativeTestGenerator _normativeTestGenerator;
        private readonly IGeneratedFromNormativesUserMaterialBranchFactory _branchFactory;

        /// <summary>
        /// Built once from normativeRepository.GetById. The same instance is shared by every topic
        /// that MapTopic creates.
        /// </summary>
        private readonly LazyNormativeProvider<int> _lazyNormativeProvider;

        public OrmLiteGeneratedFromNormativesBranchRepository(NodeData nodeData, IDbConnectionFactory connectionFactory, INormativeRepository normativeRepository,
            IContainerBranchRepository containerBranchRepository, IGeneratedFromNormativesUserMaterialBranchFactory branchFactory,
            INormativeTestGenerator normativeTestGenerator) : base(connectionFactory, nodeData)
        {
            if (normativeRepository == null)
                throw new ArgumentNullException(nameof(normativeRepository));
            if (containerBranchRepository == null)
                throw new ArgumentNullException(nameof(containerBranchRepository));
            if (normativeTestGenerator == null)
                throw new ArgumentNullException(nameof(normativeTestGenerator));
            if (branchFactory == null)
                throw new ArgumentNullException(nameof(branchFactory));

            _containerBranchRepository = containerBranchRepository;
            _normativeTestGenerator = normativeTestGenerator;
            _branchFactory = branchFactory;
            _lazyNormativeProvider = new LazyNormativeProvider<int>(
                normativeRepository.GetById);
        }

        protected override BranchType BranchType => OrmLite.BranchType.GeneratedFromNormativeMaterialBranch;

        protected override GeneratedFromNormativesUserMaterialBranch MapEntityLazy(GeneratedFromNormativesMaterialBranchDto dto)
        {
            // The factory receives this repository along with the DTO, so the entity it builds has
            // access back to this repository.
            return _branchFactory.Create(dto, this);
        }

        protected override GeneratedFromNormativesUserMaterialBranch MapEntityUltraLazy(GeneratedFromNormativesMaterialBranchDto dto)
        {
            // The ultra-lazy mapping is identical to the lazy one.
            return MapEntityLazy(dto);
        }

        protected override void DeleteById(IDbConnection db, int id)
        {
            // Percent rows that point at the branch are removed before the base class deletes the
            // branch row. This keeps percent rows from referring to a branch id that no longer
            // exists.
            db.Delete<GeneratedFromNormativesTopicPercent>(p => p.GeneratedFromNormativesUserMaterialBranchId == id);
            base.DeleteById(db, id);
        }

        protected override IEnumerable<GeneratedFromNormativesMaterialBranchDto> SelectAll(IDbConnection db)
        {
            return db.Query<GeneratedFromNormativesMaterialBranchDto>(SELECT_ALL_QUERY, new
            { nodeId = NodeData.Id, type = BranchType.ToString() });
        }

        protected override GeneratedFromNormativesMaterialBranchDto SelectById(IDbConnection db, int id)
        {
            // SingleOrDefault returns null when the id does not exist, belongs to another node, or
            // has another branch type. It throws if the joins produce more than one row.
            return db.Query<GeneratedFromNormativesMaterialBranchDto>(SELECT_BY_ID_QUERY, new
            { id, nodeId = NodeData.Id, type = BranchType.ToString() }).SingleOrDefault();
        }

        protected override GeneratedFromNormativesMaterialBranchDto SelectByIdLong(IDbConnection dbConnection, int id)
        {
            // The long form loads the same data as SelectById.
            return SelectById(dbConnection, id);
        }

        protected virtual NormativeExcerptTopic MapTopic(GetGeneratedFromNormativesTopicsDistributionDto dto)
        {
            // Only Name is set from the query. Anything else about the topic is left to
            // LazyNormativeExcerptTopic, which gets the connection factory, the shared normative
            // provider and the topic id.
            return new LazyNormativeExcerptTopic(ConnectionFactory, _lazyNormativeProvider, dto.Id)
            {
                Name = dto.Name
            };
        }

        protected virtual GeneratedFromNormativesMaterialBranchInsertDto CreateGeneratedFromNormativesMaterialBranchInsertDto(
            string code, string name, int parentId, int? professionId, int excerptId, ITicketOptions options)
        {
            // Each call creates a fresh UniqueId, which later links the branch to
            // ActiveMaterialsOnNodes. A null code is stored as an empty string. New branches start
            // with order 0 and are never shared globally.
            return new GeneratedFromNormativesMaterialBranchInsertDto
            {
                UniqueId = Guid.NewGuid(),
                Code = code ?? string.Empty,
                Name = name,
                Order = 0,
                ParentId = parentId,
                CatalogueType = MaterialType.Course,
                Origin = CourseSource.GeneratedFromNormatives,
                Type = BranchType,
                CreatorNodeId = NodeData.Id,
                TicketsAmount = options.TicketsAmount,
                QuestionsInTicket = options.QuestionsInTicket,
                AllowedMistakesCount = options.AllowedMistakesCount,
                ExcerptId = excerptId,
                IsSharedGlobally = false,
                ProfessionId = professionId
            };
        }

        private ActiveMaterialOnNode CreateActiveMaterialOnNode(Guid materialUniqueId, int concreteMaterialId)
        {
            return new ActiveMaterialOnNode
            {
                MaterialUniqueId = materialUniqueId,
                NodeId = NodeData.Id,
                IsTurnedOn = true,
                ConcreteMaterialId = concreteMaterialId,
                CatalogueType = MaterialType.Course
            };
        }

        protected int GetParentBranchId(Profession profession)
        {
            // A null profession sends the branch to the default normative sub-branch. Otherwise
            // the sub-branch is looked up by the profession's name.
            return profession != null
                ? _containerBranchRepository.GetNormativeSubBranchId(profession.Name)
                : _containerBranchRepository.GetNormativeDefaultSubBranchId();
        }

        public IDictionary<NormativeExcerptTopic, double> GetTopicsDistribution(int branchId)
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                // Each row becomes one entry, with a new lazy topic as the key and the percent as
                // the value. For example, the row (5, "A", 40.0) becomes topic 5 mapped to 40.0.
                // No rows gives an empty dictionary.
                return db.Query<GetGeneratedFromNormativesTopicsDistributionDto>(GET_TOPICS_DISTRIBUTION_QUERY, new
                {
                    branchId,
                    nodeId = NodeData.Id
                }).ToDictionary(k => MapTopic(k), v => v.Percent);
            }
        }

        public GeneratedFromNormativesUserMaterialBranch Include(string code, string name, Profession profession, NormativeExcerpt excerpt,
            ITicketOptions options, IDictionary<int, double> topicDistribution)
        {
            if (excerpt == null)
                throw new ArgumentNullException(nameof(excerpt));
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            if (topicDistribution == null)
                throw new ArgumentNullException(nameof(topicDistribution));

            // The parent id is resolved through the container branch repository before this method
            // opens its own connection and transaction.
            int parentId = GetParentBranchId(profession);

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
            {
                var dto =
                    CreateGeneratedFromNormativesMaterialBranchInsertDto(
                        code, name, parentId, profession?.Id, excerpt.Id, options);
                db.Insert(dto);
                // GetLastInsertId returns a long, which is cast to int. The new id is used for the
                // percent rows and for the returned entity.
                int branchId = (int)db.GetLastInsertId();

                // Keys are topic ids and values are percents. For example, {3: 60, 7: 40} inserts
                // two rows for the new branch. An empty dictionary inserts no rows. The Select
                // runs only when InsertAll enumerates it, which happens inside the transaction.
                IEnumerable<GeneratedFromNormativesTopicPercent> percents = topicDistribution
                .Select(p => new GeneratedFromNormativesTopicPercent
                {
                    NormativeExcerptTopicId = p.Key,
                    GeneratedFromNormativesUserMaterialBranchId = branchId,
                    Percent = p.Value
                });
                db.InsertAll(percents);

                // Nothing is committed unless both the branch insert and the percent inserts
                // succeed.
                tran.Commit();

                // A new branch has no generated tickets yet, so CurrentTicketsCount is set to 0.
                // The excerpt name comes from the argument rather than from a new query.
                return MapEntityLazy(new GeneratedFromNormativesMaterialBranchDto(branchId, dto)
                {
                    CurrentTicketsCount = 0,
                    ExcerptName = excerpt.Name
                });
            }
        }

        public GeneratedFromNormativesUserMaterialBranch Update(int id, string code, string name, Profession profession, NormativeExcerpt excerpt, ITicketOptions options, IDictionary<int, double> topicDistribution)
        {
            // Unlike Include, a null topicDistribution is accepted here. The old percents are
            // still deleted and nothing new is inserted, which clears the distribution.
            if (excerpt == null)
                throw new ArgumentNullException(nameof(excerpt));
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            int? professionId = profession?.Id;

            int parentId = GetParentBranchId(profession);

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
            {

                // Reading the branch inside the transaction confirms that it belongs to this node
                // and branch type before anything is written. It also supplies the DTO that is
                // returned later.
                GeneratedFromNormativesMaterialBranchDto result = SelectById(db, id);
                if (result == null)
                    throw new KeyNotFoundException($"Branch {id} was not found for the current node.");
                var dto = new UpdateGeneratedFromNormativesBranchDto
                {
                    MaterialBranchCode = code,
                    Name = name,
                    UserMaterialBranchTicketsAmount = options.TicketsAmount,
                    UserMaterialBranchAllowedMistakesCount = options.AllowedMistakesCount,
                    UserMaterialBranchQuestionsInTicket = options.QuestionsInTicket,
                    GeneratedFromNormativesUserMaterialBranchExcerptId = excerpt.Id,
                    GeneratedFromNormativesUserMaterialBranchProfessionId = professionId,
                    ParentId = parentId
                };
                db.Update<Branch>(dto, b => b.Id == id);

                // The distribution is replaced as a whole: every old percent row is deleted, then
                // the new set is inserted.
                db.Delete<GeneratedFromNormativesTopicPercent>(p => p.GeneratedFromNormativesUserMaterialBranchId == id);

                if (topicDistribution != null)
                {
                    IEnumerable<GeneratedFromNormativesTopicPercent> percents = topicDistribution
                       .Select(p => new GeneratedFromNormativesTopicPercent
                       {
                           NormativeExcerptTopicId = p.Key,
                           GeneratedFromNormativesUserMaterialBranchId = id,
                           Percent = p.Value
                       });

                    db.InsertAll(percents);
                }
                tran.Commit();

                // The DTO read before the update is patched in memory instead of being read again.
                // Values not covered by the update, such as CourseTicketsCount, keep their earlier
                // values.
                result.UpdateWith(dto, excerpt, profession);
                return MapEntityLazy(result);
            }
        }

        public void GenerateTickets(int branchId)
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction())
            {
                GeneratedFromNormativesMaterialBranchDto dto = SelectById(db, branchId);
                // Whatever integer the generator returns is stored as ConcreteMaterialId of this
                // node's active material record.
                int ticketsAmount = _normativeTestGenerator.Generate(db, dto);

                // This acts as an upsert. An existing record for the branch's UniqueId and this
                // node is updated and switched on. When no row matches, a new record is inserted
                // in the same transaction.
                int updatedRowsCount = db.Update<ActiveMaterialOnNode>(new
                {
                    ConcreteMaterialId = ticketsAmount,
                    IsTurnedOn = true
                }, a => a.MaterialUniqueId == dto.UniqueId && a.NodeId == NodeData.Id);

                if (updatedRowsCount == 0)
                {
                    db.Insert(CreateActiveMaterialOnNode(dto.UniqueId, ticketsAmount));
                }

                tran.Commit();
            }
        }

        public void DeleteTickets(int branchId)
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                DeleteFromActiveMaterials(db, branchId);
            }
        }

        public bool Exists(string name)
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                // Only branches of this type created by the current node are counted, so another
                // node can use the same name.
                return db.Count<Branch>(b => b.UserMaterialBranchCreatorNodeId == NodeData.Id &&
                                             b.Type == BranchType &&
                                             b.Name == name) > 0;
            }
        }
    }
}
