namespace Calvanex.Domain.Catalogue.OrmLite.Repositories {
    using System;
    using System.Collections.Generic;
    using System.Linq;


    using Dto;
    using Entities;
    using Entities.Pseudo;

    using Lazy;

    using Schema;
    using System.Data;

    using Domain.Common;
    using Domain.Common.Nodes;

    using JALNOTIX.Core;

    using ServiceStack.OrmLite;
    using Calvanex.Core;
    using Node = Calvanex.Domain.Common.Nodes.Node;

    public class OrmLiteTrainingRepository : OrmLiteRepository<Training, SelectTrainingByIdDto, int>, ITrainingRepository {
        private const string MaterialsSelectList =
            "DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId ";

        private readonly NodeData _nodeData;
        private readonly global::Calvanex.Core.IMaterialRepository<ITrainingFacade> _facadeRepository;
        private readonly IRepository<Node, Guid> _nodeRepository;

        public OrmLiteTrainingRepository(
            NodeData nodeData,
            IDbConnectionFactory connectionFactory,
            global::Calvanex.Core.IMaterialRepository<ITrainingFacade> facadeRepository,
            IRepository<Node, Guid> nodeRepository)
            : base(connectionFactory) {
            if (nodeData == null) {
                throw new ArgumentNullException("nodeData");
            }
            if (facadeRepository == null) {
                throw new ArgumentNullException("facadeRepository");
            }
            if (nodeRepository == null) {
                throw new ArgumentNullException("nodeRepository");
            }

            _nodeData = nodeData;
            _facadeRepository = facadeRepository;
            _nodeRepository = nodeRepository;
        }

        protected override Training MapEntity(SelectTrainingByIdDto dto) {
            Training training;

            if (dto.CourseSource == CourseSource.Site) {
                training = new Training();
            }
            else {
                training = new LazyUserTraining(_nodeRepository, dto.UserCourseCreatorNodeId ?? Guid.Empty);
            }
            training.Id = dto.Id;
            training.ActivationNumber = dto.ActivationNumber;
            training.FileName = dto.FileName;
            training.MaterialId = dto.MaterialId;
            training.Version = dto.Version;
            training.Checksum = dto.Checksum;
            training.DateIssued = dto.DateIssued;
            training.UploadDate = dto.UploadDate;
            training.CourseSource = dto.CourseSource;
            training.Code = dto.Code;
            training.Name = dto.Name;
            training.QuestionsCount = dto.CourseQuestionsCount ?? 0;
            training.HasScorms = dto.CourseHasScorms ?? false;
            training.HasDocuments = dto.CourseHasDocuments ?? false;
            if (dto.CourseHasMultimedia.HasValue) {
                training.HasMultimedia = dto.CourseHasMultimedia.Value;
            }
            return training;
        }

        private Material UnmapEntity(Training training) {
            return new Material {
                Id = training.Id,
                ActivationNumber = training.ActivationNumber,
                FileName = training.FileName,
                MaterialId = training.MaterialId,
                Version = training.Version,
                Checksum = training.Checksum,
                DateIssued = training.DateIssued,
                UploadDate = training.UploadDate,
                CourseSource = training.CourseSource,
                Code = training.Code,
                Name = training.Name,
                CourseQuestionsCount = training.QuestionsCount,
                CourseHasScorms = training.HasScorms,
                CourseHasDocuments = training.HasDocuments,
                CourseHasMultimedia = training.HasMultimedia,
                IsQuestionnaire = training.IsQuestionnaire,
                MaterialType = MaterialType.Training
            };
        }

        /// <summary>
        /// Materials enter the catalogue through the catalogue manager (package import), not through
        /// this repository, as in OrmLiteDeleteOnlyRepository.
        /// </summary>
        public override int Add(Training entity) {
            throw new NotSupportedException();
        }

        public override void Update(Training training) {
            using (var connection = ConnectionFactory.OpenDbConnection()) {
                using (var transaction = connection.OpenTransaction(IsolationLevel.Serializable)) {
                    connection.Update(
                        UnmapEntity(training)
                    );
                    transaction.Commit();
                }
            }
        }

        public IEnumerable<MaterialState<Training>> GetAvailableWithState() {
            using (var dbConnection = ConnectionFactory.OpenDbConnection()) {
                return dbConnection.GetAllWithState<SelectTrainingByIdDto, Training>(
                    MaterialsSelectList,
                    _nodeData.Id,
                    MaterialType.Training,
                    MapEntity,
                    TrainingFileExists,
                    null);
            }
        }

        public SwitchMaterialResult Switch(int id, bool isTurnedOn) {
            using (var dbConnection = ConnectionFactory.OpenDbConnection()) {
                using (var dbTransaction = dbConnection.OpenTransaction()) {
                    var result = dbConnection.Switch(
                        MaterialType.Training,
                        _nodeData.Id,
                        id,
                        isTurnedOn);
                    dbTransaction.Commit();
                    return result;
                }
            }
        }

        public IEnumerable<MaterialState<Training>> GetAvailableHasMultimedia(string materialName = "", DateTime? dateBegin = null, DateTime? dateEnd = null)
        {
            dateBegin = dateBegin ?? DateTime.MinValue;
            dateEnd = dateEnd ?? DateTime.MaxValue;

            var queryParam = $" AND m.dateissued::date >= to_date('{dateBegin.Value.ToString("dd.MM.yyyy")}', 'dd.MM.yyyy') " + $" AND m.dateissued::date <= to_date('{dateEnd.Value.ToString("dd.MM.yyyy")}', 'dd.MM.yyyy') ";
            if (!string.IsNullOrWhiteSpace(materialName))
            {
                materialName = materialName.ToLower();
                materialName = materialName.Replace("\\", "\\\\");
                if (materialName.Contains("_"))
                {
                    materialName = materialName.Replace("_", "\\_");
                }
                materialName = materialName.Replace("'", "''");
                queryParam += $" AND m.id IN (SELECT m.id FROM Materials Where (LOWER(m.Code ||' '|| m.Name) LIKE '%{materialName}%')) ";
            }
            using (var dbConnection = ConnectionFactory.OpenDbConnection())
            {
                var filters = $"m.CourseHasMultimedia" + queryParam;

                return dbConnection.GetAllWithState<SelectTrainingByIdDto, Training>(
                    MaterialsSelectList,
                    _nodeData.Id,
                    MaterialType.Training,
                    MapEntity,
                    TrainingFileExists,
                    filters);
            }
        }

        protected virtual bool TrainingFileExists(SelectTrainingByIdDto dto) {
            return _facadeRepository.Exists(dto.FileName);
        }
    }
}
