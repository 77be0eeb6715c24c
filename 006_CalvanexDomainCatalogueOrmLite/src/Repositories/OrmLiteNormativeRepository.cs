using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using CourseSource = Calvanex.Courses.CourseSource;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// Reads the regulatory documents that are switched on for one site. Every query is limited to
    /// ActiveMaterialsOnNodes rows for this node that are turned on, so a document switched off
    /// here is not found even if it exists in Materials.
    /// </summary>
    public class OrmLiteNormativeRepository : OrmLiteDeleteOnlyRepository<Normative, SelectNormativeByIdDto, int>, Calvanex.Domain.Catalogue.Normatives.INormativeRepository
    {
        internal const string SelectNormativeIdByBranchId = @"SELECT m.Id FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true " + SelectByBranchIdWhereAddition;
        
        private const string SelectByUniqueIdQuery = @"SELECT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.NormativeItemsCount, m.NormativeQuestionsCount FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true  AND b.UniqueId = @uniqueId;";

        /// <summary>
        /// DISTINCT m.Id counts a document once even when several branches point to it. COUNT gives
        /// 0 on no rows, but SUM gives NULL there, unlike the excerpt query below.
        /// </summary>
        private const string GetNormativesStatisticsQuery = @"SELECT COUNT(*) AS TotalNormativesCount, SUM(NormativeQuestionsCount) AS TotalQuestionsCount, SUM(NormativeItemsCount) AS TotalItemsCount FROM ( SELECT DISTINCT m.Id, m.NormativeQuestionsCount, m.NormativeItemsCount FROM Branches b INNER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id WHERE b.CatalogueType = 'Normative' AND b.Type = 'MaterialBranch' AND amon.NodeId = @nodeId AND amon.IsTurnedOn = true) sub";

        /// <summary>
        /// The inner joins count only excerpts that have at least one topic with at least one
        /// question. Each excerpt's questions are counted distinct, then summed. COALESCE turns an
        /// empty site into 0.
        /// </summary>
        private const string GetExcerptsStatisticsQuery = @"SELECT COUNT(id) AS TotalExcerptsCount, COALESCE(SUM(cnt::numeric), 0) AS TotalExcerptsQuestionsCount FROM ( SELECT e.Id AS id, COUNT(DISTINCT q.Id) AS cnt FROM NormativeExcerpts e INNER JOIN NormativeExcerptTopics t ON t.ExcerptId = e.Id INNER JOIN NormativeExcerptTopicQuestions q ON q.NormativeExcerptTopicId = t.Id WHERE e.NodeId = @nodeId GROUP BY e.Id) sub";
        
        private const string SelectByBranchIdQuery = @"SELECT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.NormativeItemsCount, m.NormativeQuestionsCount FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true " + SelectByBranchIdWhereAddition;
        private const string InnerJoinBranchesPart = @"INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId ";
        private const string SelectByIdQuery = @"SELECT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.NormativeItemsCount, m.NormativeQuestionsCount FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true " + SelectByIdWhereAddition;
        private const string SelectAllQuery = @"SELECT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.NormativeItemsCount, m.NormativeQuestionsCount FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true ";
        
        private const string MaterialsSelectList = "m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.NormativeItemsCount, m.NormativeQuestionsCount ";
        private const string SeleactAllFromPart = "FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id ";
        private const string SelectAllWherePart = "WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType AND amon.IsTurnedOn = true ";
        private const string SelectByIdWhereAddition = " AND m.Id = @id ";
        /// <summary>
        /// Needs the Branches join aliased as b in the query it is appended to.
        /// </summary>
        private const string SelectByBranchIdWhereAddition = " AND b.Id = @id ";
        private NodeData _node;
        private global::Calvanex.Core.IMaterialRepository<Calvanex.Courses.INormativeFacade> _facadeRepository;
        
        public OrmLiteNormativeRepository(NodeData node, ServiceStack.OrmLite.IDbConnectionFactory dbConnectionFactory, global::Calvanex.Core.IMaterialRepository<Calvanex.Courses.INormativeFacade> facadeRepository) : base(dbConnectionFactory)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            if (facadeRepository == null)
                throw new ArgumentNullException("facadeRepository");
            _node = node;
            _facadeRepository = facadeRepository;
        }

        /// <summary>
        /// The DTO's Normative* counters are renamed to ItemsCount and QuestionsCount on the
        /// entity.
        /// </summary>
        protected override Normative MapEntity(SelectNormativeByIdDto dto)
        {
            return new Normative() { 
                Id = dto.Id, 
                ActivationNumber = dto.ActivationNumber, 
                FileName = dto.FileName, 
                MaterialId = dto.MaterialId, 
                Version = dto.Version, 
                Checksum = dto.Checksum, 
                DateIssued = dto.DateIssued, 
                UploadDate = dto.UploadDate, 
                CourseSource = dto.CourseSource, 
                Code = dto.Code, 
                Name = dto.Name,
                ItemsCount = dto.NormativeItemsCount,
                QuestionsCount = dto.NormativeQuestionsCount
            };
        }
        
        protected override IEnumerable<SelectNormativeByIdDto> SelectAll(IDbConnection db)
        {
            // CatalogueType is compared as text, so the enum's name is passed rather than its
            // number.
            return db.Query<SelectNormativeByIdDto>(SelectAllQuery, new { NodeId = (_node.Id), MaterialType = Calvanex.Core.Model.Materials.MaterialType.Normatives.ToString() });
        }

        protected override SelectNormativeByIdDto SelectById(IDbConnection db, int id)
        {
            // Returns null when the document is missing, belongs to another site or is switched
            // off here.
            return db.Query<SelectNormativeByIdDto>(SelectByIdQuery, new { Id = id, NodeId = (_node.Id), MaterialType = Calvanex.Core.Model.Materials.MaterialType.Normatives.ToString() }).FirstOrDefault();
        }
        
        /// <summary>
        /// Used as the file check when listing documents with their state. It is virtual, so the
        /// file lookup can be replaced.
        /// </summary>
        protected virtual bool NormativeFileExists(SelectNormativeByIdDto dto)
        {
            return _facadeRepository.Exists(dto.FileName);
        }

        public Normative GetByUniqueId(Guid uniqueId)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = db.Query<SelectNormativeByIdDto>(SelectByUniqueIdQuery, new { UniqueId = uniqueId, NodeId = (_node.Id), MaterialType = Calvanex.Core.Model.Materials.MaterialType.Normatives.ToString() }).FirstOrDefault();
                if (dto == null)
                    return null;
                return MapEntity(dto);
            }
        }
        
        public NormativesInfo GetStatistics()
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // Aggregate queries without GROUP BY always return exactly one row, so Single
                // cannot fail on an empty site.
                var normativesStatistics = db.Query<GetNormativesStatisticsDto>(GetNormativesStatisticsQuery, new { NodeId = (_node.Id) }).Single();
                var excerptsStatistics = db.Query<GetExcerptsStatisticsDto>(GetExcerptsStatisticsQuery, new { NodeId = (_node.Id) }).Single();
                return new NormativesInfo() { TotalExcerptsCount = excerptsStatistics.TotalExcerptsCount, TotalExcerptsQuestionsCount = excerptsStatistics.TotalExcerptsQuestionsCount, TotalItemsCount = normativesStatistics.TotalItemsCount, TotalNormativesCount = normativesStatistics.TotalNormativesCount, TotalQuestionsCount = normativesStatistics.TotalQuestionsCount };
            }
        }

        public Normative GetByBranchId(int id)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                var dto = db.Query<SelectNormativeByIdDto>(SelectByBranchIdQuery, new { Id = id, NodeId = (_node.Id), MaterialType = Calvanex.Core.Model.Materials.MaterialType.Normatives.ToString() }).FirstOrDefault();
                if (dto == null)
                    return null;
                return MapEntity(dto);
            }
        }

        public IEnumerable<MaterialState<Normative>> GetAvailableWithState()
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            {
                return MaterialUtils.GetAllWithState<SelectNormativeByIdDto, Normative>(db, MaterialsSelectList, _node.Id, MaterialType.Normatives, MapEntity, NormativeFileExists, null);
            }
        }
        
        public SwitchMaterialResult Switch(int id, bool isTurnedOn)
        {
            using (var db = ConnectionFactory.OpenDbConnection())
            using (var tr = db.OpenTransaction())
            {
                // If Switch throws, the transaction is disposed without Commit and its changes are
                // rolled back.
                var result = MaterialUtils.Switch(db, MaterialType.Normatives, (_node.Id), id, isTurnedOn);
                tr.Commit();
                return result;
            }
        }
    }
}
