/*
 * Reads and changes course materials in the catalogue of the current node through raw SQL over
 * OrmLite connections. Most course queries join ActiveMaterialsOnNodes to Materials and to
 * Branches, and filter on the node id from NodeData and on catalogue type "Course". Each resulting
 * row goes through MapEntity, which builds a plain Course for commercial rows and a LazyUserCourse
 * for all others. Lookups by origin first split a CourseSource flag value into its single-bit
 * members, then pick a single-value query or an IN-list query. Writes are limited to updating the
 * Materials row, unlinking a material from the node, switching it on or off, and decrementing a
 * ticket counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common.Nodes;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using System.Text.RegularExpressions;
using Calvanex.Domain.Catalogue.OrmLite.Content;
using Node = Calvanex.Domain.Common.Nodes.Node;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    /// <summary>
    /// Course repository for a single node, keyed by the integer Materials.Id. The base class
    /// drives its generic CRUD paths through the SelectAll, SelectById, DeleteById and MapEntity
    /// overrides below, and ICourseRepository adds the course-specific lookups.
    /// </summary>
    public class OrmLiteCourseRepository :
        OrmLiteRepository<Course, SelectCourseByIdDto, int>,
        ICourseRepository
    {
        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectByIdQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.Id = @id";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectManyQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.Id IN ({0})";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectManyByUniqueIdQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND amon.MaterialUniqueId IN ({0})";

        
        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectByUniqueId = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND amon.MaterialUniqueId = @uniqueId";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectIsActiveByCode = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.Code = @code AND amon.IsTurnedOn = true";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectByOrigin = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.CourseSource = @origin";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectByListOfOrigins = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.CourseSource IN ({0})";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectIsActiveByCodeAndOrigin = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.Code = @code AND amon.IsTurnedOn = true AND m.CourseSource = @origin";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectIsActiveByCodeAndListOfOrigins = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.Code = @code AND amon.IsTurnedOn = true AND m.CourseSource IN ({0})";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectByBranchIdQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND b.Id = @id";

        /// <summary>
        /// These three fragments split SelectAllQuery into its column list, FROM clause and WHERE
        /// clause. MaterialsSelectList leaves out the SELECT keyword because it is handed to
        /// MaterialUtils.GetAllWithState, which assembles the rest of the statement around it.
        /// </summary>
        private const string MaterialsSelectList = "DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField ";

        /// <summary>
        /// Inner joins on both Materials and Branches, so a node link whose material row or branch
        /// row is missing yields no course at all.
        /// </summary>
        private const string SeleactAllFromPart = "FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId ";

        private const string SelectAllWherePart = "WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType ";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount
        /// </summary>
        private const string SelectAllQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType ";

        /// <summary>
        /// m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire
        /// </summary>
        private const string LookupMaterialsQuery = "SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.FileName NOT LIKE '%.etp' ORDER BY COALESCE(NULLIF(TRIM(m.Code), ''), m.Name)";

        /// <summary>
        /// The guard CourseTicketsCount &gt; 0 stops the counter at zero, so a course with no
        /// tickets left updates no row. Commercial courses and non-course materials never match.
        /// The filter is on Materials.Id alone, with no node condition, so the counter is shared by
        /// every node that links the material.
        /// </summary>
        private const string DecrementTicketsQuery = "UPDATE Materials SET CourseTicketsCount = CourseTicketsCount - 1 WHERE Id = {0} AND CourseTicketsCount > 0 AND MaterialType = 'Course' AND CourseSource <> 'Commercial'";

        /// <summary>
        /// Supplies the node id that scopes almost every query in this class.
        /// </summary>
        private readonly NodeData _nodeData;

        /// <summary>
        /// Passed to each LazyUserCourse built in MapEntity, together with the creator node id.
        /// </summary>
        private readonly Common.IRepository<Node, Guid> _nodeRepository;

        // Интерфейс для файлов
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

        /// <summary>
        /// All three collaborators are required and are checked for null before any field is
        /// assigned, so a partly built repository can't exist. The connection factory goes to the
        /// base class unchecked here.
        /// </summary>
        public OrmLiteCourseRepository(NodeData nodeData, IDbConnectionFactory connectionFactory, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, Common.IRepository<Node, Guid> nodeRepository)
            : base(connectionFactory)
        {
            if (nodeData == null)
            {
                throw new ArgumentNullException("nodeData");
            }
            if (nodeRepository == null)
            {
                throw new ArgumentNullException("nodeRepository");
            }
            if (facadeRepository == null)
            {
                throw new ArgumentNullException("facadeRepository");
            }
            this._facadeRepository = facadeRepository;
            _nodeData = nodeData;
            _nodeRepository = nodeRepository;
        }

        protected override Course MapEntity(SelectCourseByIdDto dto)
        {
            Course entity;
            // Only CourseSource.Commercial produces a plain Course. Every other source value,
            // including combined flag values, produces a LazyUserCourse.
            if (dto.CourseSource == CourseSource.Commercial)
            {
                entity = new Course();
            }
            else
            {
                // A non-commercial row must carry UserCourseCreatorNodeId. Calling .Value on a
                // null nullable throws InvalidOperationException, so such a row fails the whole
                // mapping call rather than being skipped.
                entity = new LazyUserCourse(_nodeRepository, dto.UserCourseCreatorNodeId.Value);
            }
            entity.Id = dto.Id;
            entity.ActivationNumber = dto.ActivationNumber;
            entity.FileName = dto.FileName;
            entity.MaterialId = dto.MaterialId;
            entity.Version = dto.Version;
            entity.Checksum = dto.Checksum;
            entity.DateIssued = dto.DateIssued;
            entity.UploadDate = dto.UploadDate;
            entity.CourseSource = dto.CourseSource;
            entity.Code = dto.Code;
            entity.Name = dto.Name;
            // The questions and tickets counts and the scorms and documents flags are read with
            // .Value, so a row with NULL in any of these columns throws here. Queries that leave
            // these columns out can't be mapped.
            entity.QuestionsCount = dto.CourseQuestionsCount.Value;
            entity.TicketsCount = dto.CourseTicketsCount.Value;
            entity.HasScorms = dto.CourseHasScorms.Value;
            entity.HasDocuments = dto.CourseHasDocuments.Value;
            entity.UserCourseCreatorNodeId = dto.UserCourseCreatorNodeId;
            entity.IsQuestionnaire = dto.IsQuestionnaire;
            entity.TagId = dto.TagId;
            entity.AllowedMistakesCount = dto.AllowedMistakesCount;
            // Multimedia is the one nullable flag that is tolerated. When the column is NULL or
            // missing from the query, as in GetAllAvailableMaterials, HasMultimedia keeps whatever
            // default the entity was created with.
            if (dto.CourseHasMultimedia.HasValue)
            {
                entity.HasMultimedia = dto.CourseHasMultimedia.Value;
            }
            return entity;
        }

        /// <summary>
        /// Builds the Materials row that Update writes back. TagId and AllowedMistakesCount come
        /// from Branches when reading and are not copied here, so Update can't change them.
        /// MaterialType is always set to Course.
        /// </summary>
        private Calvanex.Domain.Catalogue.OrmLite.Schema.Material UnmapEntity(Course course)
        {
            return new Calvanex.Domain.Catalogue.OrmLite.Schema.Material
            {
                Id = course.Id,
                ActivationNumber = course.ActivationNumber,
                FileName = course.FileName,
                MaterialId = course.MaterialId,
                Version = course.Version,
                Checksum = course.Checksum,
                DateIssued = course.DateIssued,
                UploadDate = course.UploadDate,
                CourseSource = course.CourseSource,
                
                /// <summary>
                /// Новые поля для уникальных курсов. Здесь важно спрятать null в тех полях, которые не относятся к курсам
                /// </summary>
                Code = course.Code,
                Name = course.Name,
                CourseQuestionsCount = course.QuestionsCount,
                CourseTicketsCount = course.TicketsCount,
                CourseHasScorms = course.HasScorms,
                CourseHasDocuments = course.HasDocuments,
                CourseHasMultimedia = course.HasMultimedia,
                UserCourseCreatorNodeId = course.UserCourseCreatorNodeId,
                IsQuestionnaire = course.IsQuestionnaire,
                MaterialType = MaterialType.Course
            };
        }

        /// <summary>
        /// Materials enter the catalogue through the catalogue manager (package import), not through
        /// this repository, as in OrmLiteDeleteOnlyRepository.
        /// </summary>
        public override int Add(Course entity)
        {
            // Any caller reaching the base Add path through this repository gets
            // NotSupportedException, so new courses can't be inserted from here.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Backs the base class's get-all path. It returns every course linked to the node whether
        /// it is turned on or not.
        /// </summary>
        protected override IEnumerable<SelectCourseByIdDto> SelectAll(IDbConnection db)
        {
            return db.Query<SelectCourseByIdDto>(SelectAllQuery, new { 
                nodeId = this._nodeData.Id,
                materialType = MaterialType.Course.ToString()
            });
        }
        /// <summary>
        /// Match on m.Id within the node and catalogue. DISTINCT can still leave several rows when
        /// one material has differing branch data, and FirstOrDefault keeps the first. Returns null
        /// when nothing matches.
        /// </summary>
        protected override SelectCourseByIdDto SelectById(IDbConnection db, int id)
        {
            return db.Query<SelectCourseByIdDto>(SelectByIdQuery, new { 
                id,
                nodeId = this._nodeData.Id,
                materialType = MaterialType.Course.ToString()
            }).FirstOrDefault();
        }

        /// <summary>
        /// Deletes only the ActiveMaterialsOnNodes link for this node. The Materials row and any
        /// links from other nodes remain. The operation is recorded through _log before the delete
        /// runs.
        /// </summary>
        protected override void DeleteById(IDbConnection db, int id)
        {
            _log.TryLogOperation(id, RepositoryAction.Delete);
            db.Delete<Schema.ActiveMaterialOnNode>(a => a.ConcreteMaterialId == id && a.NodeId == _nodeData.Id);
        }

        /// <summary>
        /// Writes the mapped Materials row inside a Serializable transaction. OrmLite's Update
        /// matches the row by its primary key Id. If Update throws, the transaction is disposed
        /// without Commit and nothing is written.
        /// </summary>
        public override void Update(Course course)
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            using (IDbTransaction transaction = db.OpenTransaction(IsolationLevel.Serializable))
            {
                db.Update(UnmapEntity(course));
                transaction.Commit();
            }
        }

        /// <summary>
        /// True only for positive values with exactly one bit set. For example, 8 &amp; 7 == 0
        /// gives true, 6 &amp; 5 == 4 gives false, and 0 is rejected by the value &gt; 0 test.
        /// </summary>
        private static bool IsPowerOfTwo(int value)
        {
            return value > 0 && (value & (value - 1)) == 0;
        }

        /// <summary>
        /// Expands a flag combination into its single-bit CourseSource members. Each name is parsed
        /// back to its value, composite members are dropped by IsPowerOfTwo, and the rest are kept
        /// when all of their bits are set in origin. For example, origin = A | B, where A and B are
        /// single-bit members, yields [A, B]. A value with no single-bit member set yields an empty
        /// list.
        /// </summary>
        private static List<CourseSource> GetOriginsAsList(CourseSource origin)
        {
            return Enum.GetNames(typeof (CourseSource))
                .Select(n => (CourseSource) Enum.Parse(typeof (CourseSource), n))
                .Where(f => IsPowerOfTwo((int) f) && origin.HasFlag(f))
                .ToList();
        }

        /// <summary>
        /// File-existence check handed to MaterialUtils.GetAllWithState as a callback. It asks the
        /// facade repository about the row's FileName, and a subclass can override it.
        /// </summary>
        protected virtual bool CourseFileExists(SelectCourseByIdDto dto)
        {
            return this._facadeRepository.Exists(dto.FileName);
        }

        /// <summary>
        /// Shared body of both GetMany overloads. SqlFormat puts the ids, rendered by SqlInValues
        /// as SQL literals, into the {0} slot of the IN clause. The node and type are still bound
        /// as parameters. All rows are buffered before the connection closes, and only then mapped.
        /// </summary>
        private IEnumerable<Course> GetMany<T>(string query, T[] ids)
        {
            List<SelectCourseByIdDto> entities;

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                entities = db.Query<SelectCourseByIdDto>(query.SqlFormat(new SqlInValues(ids)), new { 
                    nodeId = this._nodeData.Id,
                    materialType = MaterialType.Course.ToString()
                }).ToList();
            }

            return entities.Select(e => MapEntity(e)).ToList();
        }

        /// <summary>
        /// Matches on the branch id (b.Id), not on the material id. A course whose branch has no
        /// link on this node returns null.
        /// </summary>
        public Course GetByBranchId(int id)
        {
            SelectCourseByIdDto dto;

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                dto = db.Query<SelectCourseByIdDto>(SelectByBranchIdQuery, new { 
                    id,
                    nodeId = this._nodeData.Id,
                    materialType = MaterialType.Course.ToString()
                }).FirstOrDefault();
            }

            // A missing row gives null rather than an exception, because MapEntity can't take a
            // null DTO.
            if (dto == null)
            {
                return null;
            }

            return MapEntity(dto);
        }

        /// <summary>
        /// Matches on amon.MaterialUniqueId, which the join ties to the branch UniqueId. The first
        /// row is taken if several qualify.
        /// </summary>
        public Course GetByUniqueId(Guid uniqueId)
        {
            SelectCourseByIdDto dto;

            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            {
                dto = db.Query<SelectCourseByIdDto>(SelectByUniqueId, new { 
                    uniqueId,
                    nodeId = this._nodeData.Id,
                    materialType = MaterialType.Course.ToString()
                }).FirstOrDefault();
            }

            if (dto == null)
            {
                return null;
            }

            return this.MapEntity(dto);
        }

        /// <summary>
        /// Returns true only when the guarded UPDATE changed at least one row. A course already at
        /// zero tickets, a commercial course, or an unknown id all return false. The operation is
        /// logged even when nothing changes.
        /// </summary>
        public bool DecrementTicketsCount(UserCourse course)
        {
            _log.TryLogOperation(course.Id, RepositoryAction.Update);

            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // course.Id is an int, so the formatted statement contains only its decimal text.
                var query = string.Format(DecrementTicketsQuery, course.Id);
                var result = db.ExecuteSql(query);

                return result > 0;
            }
        }

        /// <summary>
        /// An empty array still reaches the query. The IN list is then whatever SqlInValues renders
        /// for no values.
        /// </summary>
        public IEnumerable<Course> GetMany(params int[] ids)
        {
            return GetMany(SelectManyQuery, ids);
        }

        /// <summary>
        /// Guid overload, matched on amon.MaterialUniqueId instead of m.Id.
        /// </summary>
        public IEnumerable<Course> GetMany(params Guid[] ids)
        {
            return GetMany(SelectManyByUniqueIdQuery, ids);
        }

        /// <summary>
        /// Unlike GetByCode, this method does not require IsTurnedOn, so switched-off courses are
        /// returned as well. The origin list is computed before the CourseSource.Any check, even
        /// though that branch does not use it.
        /// </summary>
        public IEnumerable<Course> GetByOrigin(CourseSource courseSource)
        {
            var origins = GetOriginsAsList(courseSource).Select(o => o.ToString()).ToList();

            List<SelectCourseByIdDto> entities;

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                // Any skips origin filtering entirely and runs the plain node query. Any other
                // value picks a query by how many single-bit origins it contains.
                if (courseSource == CourseSource.Any)
                    entities = db.Query<SelectCourseByIdDto>(SelectAllQuery, new { 
                        nodeId = this._nodeData.Id, 
                        materialType = MaterialType.Course.ToString() 
                    }).ToList();
                else
                {
                    // One origin is bound as the @origin parameter. Zero or several origins go
                    // through the IN-list query, with the enum names placed into {0} by
                    // SqlInValues.
                    if (origins.Count == 1)
                        entities = db.Query<SelectCourseByIdDto>(SelectByOrigin, new { 
                            nodeId = this._nodeData.Id,
                            origin = origins[0], 
                            materialType = MaterialType.Course.ToString()
                        }).ToList();
                    else
                        entities = db.Query<SelectCourseByIdDto>(SelectByListOfOrigins.SqlFormat(new SqlInValues(origins)), new { 
                            nodeId = this._nodeData.Id, 
                            materialType = MaterialType.Course.ToString()
                        }).ToList();
                }
            }

            return entities.Select(e => MapEntity(e)).ToList();
        }

        /// <summary>
        /// Same three-way choice of query as GetByOrigin, but each of the three queries also
        /// requires the exact code and amon.IsTurnedOn = true. Several rows can come back when more
        /// than one active material shares the code.
        /// </summary>
        public IEnumerable<Course> GetByCode(string code, CourseSource courseSource)
        {
            var origins = GetOriginsAsList(courseSource).Select(o => o.ToString()).ToList();

            List<SelectCourseByIdDto> entities;

            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                if (courseSource == CourseSource.Any)
                    entities = db.Query<SelectCourseByIdDto>(SelectIsActiveByCode, new { 
                        nodeId = this._nodeData.Id, 
                        code,
                        materialType = MaterialType.Course.ToString()
                    }).ToList();
                else
                {
                    if (origins.Count == 1)
                        entities = db.Query<SelectCourseByIdDto>(SelectIsActiveByCodeAndOrigin, new { 
                            nodeId = this._nodeData.Id,
                            code,
                            origin = origins[0],
                            materialType = MaterialType.Course.ToString()
                        }).ToList();
                    else
                        entities = db.Query<SelectCourseByIdDto>(SelectIsActiveByCodeAndListOfOrigins.SqlFormat(new SqlInValues(origins)), new { 
                            nodeId = this._nodeData.Id, 
                            code,
                            materialType = MaterialType.Course.ToString() 
                        }).ToList();
                }
            }

            return entities.Select(MapEntity).ToList();
        }

        /// <summary>
        /// Finds the next newer version of an active SCORM course. The regex extracts the
        /// version-independent part of the code, and the current version is read from the full
        /// code. A code the regex does not match returns null at once.
        /// </summary>
        public Course GetHigherVersionScormCourseByCode(string code)
        {
            var scormCode = MaterialVersionService.ScormCodeRegex.Match(code);

            if (!scormCode.Success)
            {
                return null;
            }
            
            var currentVersion = MaterialVersionService.GetCourseVersionOrDefault(code, scormCode.Value);

            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // This query has no node, catalogue type or DISTINCT filter, so active links on
                // any node qualify, and a material linked on several nodes appears several times.
                // Any code that contains the extracted part as a substring is a candidate.
                return db.Query<GetMaterialUniqueIdWithNameDto>(@"
SELECT m.Id, m.MaterialType, m.MaterialId, m.Code, m.Name 
FROM Materials as m 
INNER JOIN ActiveMaterialsOnNodes as a ON a.ConcreteMaterialId = m.Id
WHERE a.IsTurnedOn = true AND m.Code LIKE @codePattern
", new { codePattern = "%" + scormCode.Value + "%" })
      .Select(e => new { Material = e, Version = MaterialVersionService.GetCourseVersionOrDefault(e.Code, scormCode.Value) })
      .Where(e => e.Version > currentVersion)
                    .OrderBy(e => e.Version)
                    .Select(e =>
                    {

                        // The result is a partial Course holding only Code, Id, Name and
                        // MaterialId. Counts, flags and source keep their defaults.
                        var newCourse = new Course
                        {
                            Code = e.Material.Code,
                            Id = e.Material.Id,
                            Name = e.Material.Name,
                            MaterialId = e.Material.MaterialId
                        };

                        return newCourse;
                    })
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Проверка дефольных материалов на обновления.
        /// Убираем версию с courseCode и проверям все материалы из ActiveMaterialsOnNodes.
        /// Формируем список на основе только тех, у которых код содержит code.
        /// </summary>
        public Course GetHigherVersionTrainingByCode(string trainingCode)
        {
            // Both the version and the code without its version come from the given training code.
            // Candidates are then compared by the version read from each candidate's own code.
            var currentVersion = MaterialVersionService.GetTrainingVersionOrDefault(trainingCode);
            var codeWithoutVersion = MaterialVersionService.GetTrainingWithoutVersion(trainingCode);
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                // The Name column of the DTO receives m.filename here, which is why the result
                // puts it into FileName. As in the SCORM variant, there is no node filter, and the
                // smallest newer version is returned.
                return db.Query<GetMaterialUniqueIdWithNameDto>(@"
SELECT m.Id, m.MaterialType, m.MaterialId, m.Code, m.filename as Name 
FROM Materials as m 
INNER JOIN ActiveMaterialsOnNodes as a ON a.ConcreteMaterialId = m.Id
WHERE a.IsTurnedOn = true AND m.Code LIKE @codePattern
", new { codePattern = "%" + codeWithoutVersion + "%" })
      .Select(e => new { Material = e, Version = MaterialVersionService.GetTrainingVersionOrDefault(e.Code) })
      .Where(e => e.Version > currentVersion)
                    .OrderBy(e => e.Version)
                    .Select(e =>
                    {
                        var newCourse = new Course
                        {
                            Code = e.Material.Code,
                            Id = e.Material.Id,
                            FileName = e.Material.Name,
                            MaterialId = e.Material.MaterialId
                        };

                        return newCourse;
                    })
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Delegates to MaterialUtils.GetAllWithState, passing the shared column list, this node,
        /// the Course type, MapEntity for row mapping and CourseFileExists for the file check. The
        /// connection closes when this method returns.
        /// </summary>
        public IEnumerable<MaterialState<Course>> GetAvailableWithState()
        {
            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            {
                return
                    MaterialUtils.GetAllWithState<SelectCourseByIdDto, Course>(db, 
                      MaterialsSelectList,
                      this._nodeData.Id, 
                      MaterialType.Course, 
                      this.MapEntity,
                      this.CourseFileExists);
            }
        }

        /// <summary>
        /// MaterialUtils.Switch runs inside a transaction opened at the default isolation level. If
        /// it throws, Commit is skipped and the transaction is disposed, so a partial switch is not
        /// kept.
        /// </summary>
        public SwitchMaterialResult Switch(int id, bool isTurnedOn)
        {
            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            {
                using (IDbTransaction transaction = db.OpenTransaction())
                {
                    var result = MaterialUtils.Switch(db, MaterialType.Course, this._nodeData.Id, id, isTurnedOn);

                    transaction.Commit();

                    return result;
                }
            }
        }

        public IEnumerable<Guid> GetAllAvailableMaterialsIds()
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                return db.Query<Guid>($@"
SELECT amon.materialuniqueid
FROM ActiveMaterialsOnNodes amon 
WHERE amon.IsTurnedOn = true AND amon.nodeid = @nodeid
", new { nodeid = this._nodeData.Id });
            }
        }
        
        /// <summary>
        /// Lists commercial-branch materials of type Course or Training across all nodes, leaving
        /// out those whose source is CreatedByUser. The left join keeps materials with no link.
        /// MapEntity runs only as the caller enumerates the result, and because the query omits
        /// CourseHasMultimedia, TagId and the mistakes count, those keep their defaults.
        /// </summary>
        public IEnumerable<Course> GetAllAvailableMaterials()
        {
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                return db.Query<SelectCourseByIdDto>(@"
SELECT DISTINCT 
m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, 
m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseQuestionsCount, 
m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, (amon.Id IS NOT NULL) AS IsActive
FROM Materials m 
LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON amon.ConcreteMaterialId = m.Id 
AND amon.CatalogueType = 'Course' 
INNER JOIN Branches b ON b.UniqueId = m.MaterialId 
WHERE (m.MaterialType = 'Course' or m.MaterialType = 'Training') 
AND b.Origin = 'Commercial'
AND m.CourseSource != 'CreatedByUser'
")
                    .Select(c => MapEntity(c));
            }
        }

        /// <summary>
        /// An empty or null filter returns every course linked to the node, including switched-off
        /// ones. A non-empty filter also requires IsTurnedOn and does a case-insensitive substring
        /// match on "Code Name". For example, "math" becomes "%math%" and matches code "M101" with
        /// name "Mathematics". Any % or _ inside the filter still acts as a LIKE wildcard.
        /// </summary>
        public IEnumerable<Course> GetAll(string filter)
        {
            var query = SelectAllQuery;

            if (!string.IsNullOrEmpty(filter))
            {
                query += " AND amon.IsTurnedOn = true AND LOWER(CONCAT(m.Code, ' ', m.Name)) LIKE LOWER(@filter)";
            }
            
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                return db.Query<SelectCourseByIdDto>(query, new
                {
                    nodeId = this._nodeData.Id, materialType = MaterialType.Course.ToString(), filter = "%" + filter + "%"
                }).Select(MapEntity).ToList();
            }
        }
        /// <summary>
        /// Adds an IN condition on the branch unique id to the node query, rendered into {0} by
        /// SqlInValues. The list must not be null.
        /// </summary>
        public IEnumerable<Course> GetCoursesByMaterialIds(List<Guid> materialIds)
        {
            var query = SelectAllQuery;
            
            query += " AND b.uniqueid in ({0})";
            
            using (IDbConnection db = ConnectionFactory.OpenDbConnection())
            {
                return db.Query<SelectCourseByIdDto>(query.SqlFormat(new SqlInValues(materialIds)), new { nodeId = this._nodeData.Id, 
                    materialType = MaterialType.Course.ToString() }).Select(MapEntity).ToList();
            }
        }

        /// <summary>
        /// Returns the node's courses without .etp file names, ordered by trimmed code, or by name
        /// when the code is blank. Mapping is deferred until the caller enumerates the result.
        /// </summary>
        public IEnumerable<Course> GetCourseMaterial4Lookup()
        {
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                return 
                    db.Query<SelectCourseByIdDto>(
                        LookupMaterialsQuery,
                        new { nodeId = this._nodeData.Id, materialType = MaterialType.Course.ToString() }
                    ).Select(c => this.MapEntity(c));
            }
        }

        public Course GetFirstCourseMaterial4Lookup()
        {
            // PostgreSQL requires that ORDER BY expressions in a SELECT DISTINCT appear in the
            // select list, and SortField repeats the COALESCE expression for that reason. For
            // example, code "  " trims to '' and NULLIF turns it into NULL, so the name becomes
            // the sort key. LIMIT 1 keeps the first row of the same order that
            // GetCourseMaterial4Lookup uses.
            var query = $@"SELECT DISTINCT m.Id, m.MaterialId, m.Version, m.Checksum, m.DateIssued, m.UploadDate, m.Code, m.Name, m.CourseSource, m.ActivationNumber, m.FileName, m.CourseHasScorms, m.CourseHasDocuments, m.CourseHasMultimedia, m.CourseQuestionsCount, m.CourseTicketsCount, m.UserCourseCreatorNodeId, m.IsQuestionnaire, b.TagId, b.usermaterialbranchallowedmistakescount as allowedmistakescount, COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) as SortField FROM ActiveMaterialsOnNodes amon INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id INNER JOIN Branches b ON b.UniqueId = amon.MaterialUniqueId WHERE amon.NodeId = @nodeId AND amon.CatalogueType = @materialType  AND m.FileName NOT LIKE '%.etp' ORDER BY COALESCE(NULLIF(TRIM(m.Code), ''), m.Name) LIMIT 1";
            using (var db = this.ConnectionFactory.OpenDbConnection())
            {
                return 
                    db.Query<SelectCourseByIdDto>(
                        query,
                        new { nodeId = this._nodeData.Id, materialType = MaterialType.Course.ToString() }
                    ).Select(this.MapEntity)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns multimedia courses issued within an optional inclusive date range, optionally
        /// narrowed by a name fragment. The WHERE text is built here and passed to
        /// MaterialUtils.GetAllWithState together with the mapping and file-check callbacks.
        /// </summary>
        public IEnumerable<MaterialState<Course>> GetAvailableHasMultimedia(string materialName = "",
            DateTime? dateBegin = null,
            DateTime? dateEnd = null)
        {
            // Missing bounds widen to the full DateTime range. For example, a null dateBegin
            // becomes "01.01.0001" after formatting, so every issue date passes the lower check.
            dateBegin ??= DateTime.MinValue;
            dateEnd ??= DateTime.MaxValue;

            // The bounds are formatted as dd.MM.yyyy and parsed back by to_date with the same
            // pattern. Only the date part of dateissued is compared, so a dateEnd at 00:00 still
            // includes the whole end day.
            var whereString = $" AND m.dateissued::date >= to_date('{((DateTime)dateBegin).ToString("dd.MM.yyyy")}', 'dd.MM.yyyy') " +
                              $" AND m.dateissued::date <= to_date('{((DateTime)dateEnd).ToString("dd.MM.yyyy")}', 'dd.MM.yyyy') ";
            
            if (!string.IsNullOrWhiteSpace(materialName))
            {
                if (materialName.Contains("_")) //'%MATH' underscore means any character 
                    materialName = materialName.Replace("_", @"\_");
                
                // Order matters here. Underscores are escaped first, and then each backslash is
                // doubled because the pattern sits inside a PostgreSQL E'' literal, which consumes
                // one level of backslashes. For example, "a_b" becomes "a\_b", then "a\\_b" in the
                // text, which the literal reads back as a\_b, so LIKE matches a literal
                // underscore. Single quotes are doubled to stay inside the literal.
                materialName = materialName.ToLower().Replace(@"\", @"\\").Replace("'", "''");
                whereString += $@" AND m.id IN (SELECT m.id FROM Materials Where (LOWER(m.Code ||' '|| m.Name) LIKE E'%{materialName}%')) ";
            }
            using (IDbConnection db = this.ConnectionFactory.OpenDbConnection())
            {
                // The fragment starts with the boolean column itself, so only rows with
                // CourseHasMultimedia true pass. The date and name conditions follow, each
                // prefixed with AND.
                var specificWhereString = "m.CourseHasMultimedia" + whereString;
                return
                    MaterialUtils.GetAllWithState<SelectCourseByIdDto, Course>(db,
                        MaterialsSelectList,
                        this._nodeData.Id,
                        MaterialType.Course,
                        this.MapEntity,
                        this.CourseFileExists, specificWhereString);
            }
        }
    }
}
