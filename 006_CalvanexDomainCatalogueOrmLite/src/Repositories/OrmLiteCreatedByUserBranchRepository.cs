/*
 * Stores and maintains catalogue branches for courses and trainings that users upload themselves.
 * Include persists an uploaded package, then inserts a branch row and a row linking the material
 * to the current node, all in one transaction. UpdateCourse writes a new version of the file,
 * moves the branch to another category, or does both, also in one transaction. OpenSourcesStream
 * opens the file of the material active on this node, and DeleteById removes a course's files from
 * both material repositories before the base class deletes the branch. Category placement is
 * resolved through the container branch repository that the base class holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Node = Calvanex.Domain.Common.Nodes.Node;
using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;


namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteCreatedByUserBranchRepository :
        OrmLiteCategorizedUserMaterialBranchRepository<CreatedByUserMaterialBranchWithCategory,
            UserMaterialBranchInsertDtoWithCategoryId, CreatedByUserMaterialBranchDtoWithCategoryId>,
        ICreatedByUserBranchWithCategoryRepository
    {
        /// <summary>
        /// Joins a branch to the material that its node activation row points to, limited to this
        /// repository's branch type. With the ORDER BY, the first row is the highest version when
        /// several match. It is internal and kept apart from the SELECT list so that it can be
        /// combined with a select list, as GetUserCourseFileNameQuery does.
        /// </summary>
        internal const string GetUserCourseFileNameQueryFromPart = "FROM Branches b " +
                                                                   "INNER JOIN ActiveMaterialsOnNodes amon ON amon.MaterialUniqueId = b.UniqueId " +
                                                                   "INNER JOIN Materials m ON amon.ConcreteMaterialId = m.Id " +
                                                                   "WHERE b.Type = 'CreatedByUserMaterialBranchWithCategoryId' " +
                                                                   "AND b.Id = @id " +
                                                                   "AND amon.NodeId = @nodeId " +
                                                                   "ORDER BY m.Version DESC";

        private const string GetUserCourseFileNameQuerySelectPart = "SELECT m.FileName ";

        private const string GetUserCourseFileNameQuery =
            GetUserCourseFileNameQuerySelectPart + GetUserCourseFileNameQueryFromPart;

        /// <summary>
        /// Materials link to branches through MaterialId = UniqueId, so this returns the file name
        /// and type of every stored version of a branch's material. DeleteById uses it to find all
        /// the files to remove.
        /// </summary>
        private const string GetCourseFileNamesByUniqueIdQuery =
	        "SELECT m.filename, m.materialtype FROM materials m INNER JOIN  branches b ON b.uniqueid = m.materialid WHERE b.uniqueid = @id";


		private readonly ICoursePersister _coursePersister;
        private readonly ICourseRepository _courseRepository;
        private readonly IRepository<Node, Guid> _nodeRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _materialRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<ITrainingFacade> _trainingRepository;
		/// <summary>
		/// Optional: the constructor accepts null here, and UpdateCourse skips the call when it is
		/// null.
		/// </summary>
		private IDisconnectedActualizeEventsService _actualizeEventsService;
		/// <summary>
		/// A null node repository, course repository, persister or either material repository
		/// throws ArgumentNullException. The factory, node data, container branch repository and
		/// category repository go to the base constructor instead.
		/// </summary>
		public OrmLiteCreatedByUserBranchRepository(NodeData nodeData, IDbConnectionFactory factory,
            IRepository<Node, Guid> nodeRepository, IContainerBranchRepository containerBranchRepository,
            ICourseRepository courseRepository, ICoursePersister coursePersister, global::Calvanex.Core.IMaterialRepository<ICourseFacade> materialRepository,
			global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingRepository, IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository,
			IDisconnectedActualizeEventsService actualizeEventsService)
            : base(factory, nodeData, containerBranchRepository, materialCategoryRepository)
        {

            if (nodeRepository == null)
            {
                throw new ArgumentNullException(nameof(nodeRepository));
            }

            if (courseRepository == null)
            {
                throw new ArgumentNullException(nameof(courseRepository));
            }
            if (coursePersister == null)
            {
                throw new ArgumentNullException(nameof(coursePersister));
            }

            if (materialRepository == null)
            {
                throw new ArgumentNullException(nameof(materialRepository));
            }

            if (trainingRepository == null)
            {
                throw new ArgumentNullException(nameof(trainingRepository));
            }

            _nodeRepository = nodeRepository;

            _courseRepository = courseRepository;

            _coursePersister = coursePersister;

			_materialRepository = materialRepository;

            _trainingRepository = trainingRepository;

			_actualizeEventsService = actualizeEventsService;
		}

        /// <summary>
        /// Selects which Branches rows belong to this repository. It matches the Type literal in
        /// the SQL above and the Type set on every inserted branch.
        /// </summary>
        protected override BranchType BranchType
        {
            get { return BranchType.CreatedByUserMaterialBranchWithCategoryId; }
        }


        /// <summary>
        /// Builds the entity from a full branch row and hands it the repositories it needs to
        /// resolve related data.
        /// </summary>
        protected override CreatedByUserMaterialBranchWithCategory MapEntityLazy(
            CreatedByUserMaterialBranchDtoWithCategoryId dto)
        {
            return new LazyCreatedByUserMaterialBranch(_nodeRepository, _containerBranchRepository, _courseRepository,
                dto, _materialCategoryRepository);
        }

        /// <summary>
        /// Works like MapEntityLazy but takes the insert-shaped row and also passes the connection
        /// factory to the entity.
        /// </summary>
        protected override CreatedByUserMaterialBranchWithCategory MapEntityUltraLazy(
            UserMaterialBranchInsertDtoWithCategoryId dto)
        {
            return new UltraLazyCreatedByUserMaterialBranch(_nodeRepository, _containerBranchRepository,
                _courseRepository, ConnectionFactory, dto, _materialCategoryRepository);
        }


        /// <summary>
        /// The persister writes the package through the same connection inside the transaction.
        /// Leaving before Commit therefore rolls back the database writes made through db. Only the
        /// code and name read from the package are returned.
        /// </summary>
        public CreateCourseDto Include(Stream source, string categoryName, CoursePackageFormat format)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            CreateUserCourseDto course;

            UserMaterialBranchInsertDtoWithCategoryId branch;

            using (var db = ConnectionFactory.OpenDbConnection())
            using (var trans = db.OpenTransaction())
            {
                course = _coursePersister.Persist(db, source, format);
                // Example: an Etp package gives the branch CatalogueType Training. InfoPathZip and
                // InfoPathXml go through the two-argument overload, which uses Course.
                branch = format == CoursePackageFormat.Etp
                     ? CreateUserMaterialBranchInsertDto(course, categoryName, MaterialType.Training)
                     : CreateUserMaterialBranchInsertDto(course, categoryName);

                db.Insert(branch);

                // The activation row always carries CatalogueType Course, even when the branch was
                // created as a Training.
                db.Insert(CreateActiveMaterialOnNode(course));

                trans.Commit();

                return new CreateCourseDto()
                {
                    Code = course.Code,
                    Name = course.Name
                };
            }
        }

        /// <summary>
        /// A stream replaces the material file with a new version. A non-empty category moves the
        /// branch. When both are given, name, code, type and placement are written in a single
        /// branch update. All writes share one transaction.
        /// </summary>
        public void UpdateCourse(Stream source, Guid materialId, CoursePackageFormat format, string category)
        {
            if (source == null && string.IsNullOrEmpty(category))
            {
                // Throws when there is neither a stream nor a category, because there would be
                // nothing to update.
                throw new ArgumentNullException();
            }

            var needFileUpdate = source != null;

            var needCategoryUpdate = !string.IsNullOrEmpty(category);

			using (var db = ConnectionFactory.OpenDbConnection())
			using (var trans = db.OpenTransaction())
			{
                CreateUserCourseDto course = null;

                if (needFileUpdate)
				{
					// All versions of this material are loaded and then ordered in memory, so that
					// the newest one's Version can be raised.
					course = db.Select<CreateUserCourseDto>(m => m.MaterialId == materialId).OrderByDescending(m=>m.Version).FirstOrDefault();
                }

                MaterialType currentType = default(MaterialType);

                if (needFileUpdate)
				{
					// Example: if the newest stored row has Version 3, the new file is persisted
					// as version 4. With no stored row, numbering starts at 1.
					var version = course == null ? 1 : ++course.Version;
					course = _coursePersister.Persist(db, source, format, materialId, version);

					// А вот тип материала берется явно из формата
					currentType = format == CoursePackageFormat.Etp ? MaterialType.Training : MaterialType.Course;

					//После обновления файла нужно актуализировать ссылку на материал
					db.Update<ActiveMaterialOnNode>(new { ConcreteMaterialId = course.Id}, x=>x.MaterialUniqueId == course.MaterialId);
                    // The open connection is passed in, so this works on the same db as the rest
                    // of the update.
                    _actualizeEventsService?.UpdateAdditionalEventsUsingExternalConnection(db, course.MaterialId);
                }

				// In the first two branches, course is the newly persisted version produced above.
				if (needFileUpdate && needCategoryUpdate)
				{
					UpdateMaterialAndCategory(db, course, currentType, category);
				}
				else if (needFileUpdate)
				{
					UpdateMaterialOnly(db, course, currentType);
				}
				else if (needCategoryUpdate)
				{
					// Only the category changed, so the branch is found by the given materialId
					// rather than by a loaded course.
					UpdateCategoryOnly(db, materialId, category);
				}

                trans.Commit();
			}
        }

        /// <summary>
        /// Resolves the category name to its id path and target sub-branch, then reparents the
        /// branch and records the category. The first entry of the path supplies the category id. A
        /// null path writes a null id.
        /// </summary>
        private void UpdateCategoryOnly(IDbConnection db, Guid materialId, string category)
        {
            var categoryWithIdPath = GetParentsCategoriesIdByName(category);
            var subBranchId = GetParentSubBranchIdByName(category, categoryWithIdPath);

            db.Update<UserMaterialBranchInsertDtoWithCategoryId>(new
            {
                LastUpdate = DateTime.Now,
                ParentId = subBranchId,
                UserMaterialBranchCategoryId = categoryWithIdPath?.First().Item1
            },
                x => x.UniqueId == materialId);
        }

        /// <summary>
        /// Copies the new version's code and name onto the branch and sets its catalogue type.
        /// Parent and category are left as they are.
        /// </summary>
        private void UpdateMaterialOnly(IDbConnection db, CreateUserCourseDto material, MaterialType catalogueType)
        {
            db.Update<UserMaterialBranchInsertDtoWithCategoryId>(new
            {
                Code = material.Code,
                Name = material.Name,
                CatalogueType = catalogueType,
                LastUpdate = DateTime.Now
            },
                x => x.UniqueId == material.MaterialId);

            var filePath = Path.Combine(CalvanexPaths.Default.Courses, material.FileName);
        }

        /// <summary>
        /// Writes the same fields as UpdateMaterialOnly plus the parent and category resolved as in
        /// UpdateCategoryOnly, all in one update.
        /// </summary>
        private void UpdateMaterialAndCategory(IDbConnection db, CreateUserCourseDto material, MaterialType catalogueType, string category)
        {
            var categoryWithIdPath = GetParentsCategoriesIdByName(category);
            var subBranchId = GetParentSubBranchIdByName(category, categoryWithIdPath);

            db.Update<UserMaterialBranchInsertDtoWithCategoryId>(new
            {
                Code = material.Code,
                Name = material.Name,
                CatalogueType = catalogueType,
                LastUpdate = DateTime.Now,
                ParentId = subBranchId,
                UserMaterialBranchCategoryId = categoryWithIdPath?.First().Item1
            },
                x => x.UniqueId == material.MaterialId);
        }

        /// <summary>
        /// After the null checks, ticket generation is handed to the persister. The persister
        /// receives the connection factory, not an open connection.
        /// </summary>
        public void GenerateTickets(int branchId, ITicketOptions options, 
            IDictionary<Guid, double> distribution, TopicDistributionType distributionType)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            if (distribution == null)
            {
                throw new ArgumentNullException("distribution");
            }

            _coursePersister.GenerateTickets(ConnectionFactory, branchId, distribution, options, distributionType);
        }

        /// <summary>
        /// The connection is closed before the file is loaded, because only the path is needed from
        /// the database. The format is inferred from the sourceType parameter that the loaded
        /// course records.
        /// </summary>
        public Stream OpenSourcesStream(int branchId, out CoursePackageFormat format)
        {
            String filename;

            String meta;

            using (var db = ConnectionFactory.OpenDbConnection())
            {
                // NodeData.Id limits the match to this node's activation. FirstOrDefault, together
                // with the query's ORDER BY, picks the highest version.
                var course = db.Query<GetUserCourseFileNameDto>(GetUserCourseFileNameQuery, new { id = branchId, nodeId = NodeData.Id }).FirstOrDefault();
                if (course == null)
                {
                    throw new InvalidOperationException($"Course for branch with id {branchId} wasn't found");
                }

                // Stored file names are relative to the shared courses folder.
                filename = Path.Combine(CalvanexPaths.Default.Courses, course.FileName);
                if (!File.Exists(filename))
                {
                    throw new FileNotFoundException("Course wasn't found on disk");
                }
            }

            var facade = _materialRepository.Load(filename);
            if (facade == null)
            {
                throw new InvalidOperationException("Failed to load facade");
            }

            // The comparison is exact and case-sensitive, so ".ZIP" yields InfoPathXml.
            if (facade.CourseInfo.Params.TryGetValue("sourceType", out meta) && meta.Equals(".zip"))
            {
                format = CoursePackageFormat.InfoPathZip;
            }
			else
            {
                // A missing sourceType key or any other value gives InfoPathXml, so this method
                // never reports Etp.
                format = CoursePackageFormat.InfoPathXml;
            }

            return facade.OpenStream();
        }

        /// <summary>
        /// Links the material's UniqueId to this node, turned on, and points it at the concrete
        /// version row by Id. UpdateCourse later repoints ConcreteMaterialId to newer versions.
        /// </summary>
        protected virtual ActiveMaterialOnNode CreateActiveMaterialOnNode(CreateUserCourseDto course)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }

            return new ActiveMaterialOnNode
            {
                NodeId = NodeData.Id,
                MaterialUniqueId = course.MaterialId,
                IsTurnedOn = true,
                ConcreteMaterialId = course.Id,
                CatalogueType = MaterialType.Course

            };
        }

        /// <summary>
        /// The branch's UniqueId is the material's MaterialId, which is how activation rows and
        /// later updates find it again. The parent sub-branch and category id come from the
        /// category name. A new branch starts unshared at position 0, with ticket defaults of 1
        /// ticket, 10 questions and 1 allowed mistake.
        /// </summary>
        protected virtual UserMaterialBranchInsertDtoWithCategoryId CreateUserMaterialBranchInsertDto(CreateUserCourseDto course, String categoryName, MaterialType catalogueType)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            var categoryWithIdPath = GetParentsCategoriesIdByName(categoryName);

            var subBranchId = GetParentSubBranchIdByName(categoryName, categoryWithIdPath);

            var branch = new UserMaterialBranchInsertDtoWithCategoryId
            {
                UniqueId = course.MaterialId,
                Code = course.Code,
                Name = course.Name,
                Order = 0,
                ParentId = subBranchId,
                CatalogueType = catalogueType, 
                Origin = CourseSource.CreatedByUser,
                Type = BranchType.CreatedByUserMaterialBranchWithCategoryId,
                CreatorNodeId = course.UserCourseCreatorNodeId,
                IsSharedGlobally = false,
                UserMaterialBranchCategoryId = categoryWithIdPath?.First().Item1,
                LastUpdate = DateTime.Now,
                GeneratedVersionsCount = 0, 
                TicketsAmount = 1,
                QuestionsInTicket = 10,
                AllowedMistakesCount = 1
            };

            return branch;
        }

        /// <summary>
        /// Course-typed shorthand that Include uses for every format except Etp.
        /// </summary>
        protected virtual UserMaterialBranchInsertDtoWithCategoryId CreateUserMaterialBranchInsertDto(CreateUserCourseDto course, String categoryName)
        {
            return CreateUserMaterialBranchInsertDto(course, categoryName, MaterialType.Course);
        }

        /// <summary>
        /// A blank category name, or one equal to sweepValue, puts the branch in the personal
        /// upload sub-branch. Any other name is resolved through the container branch repository
        /// using the category path.
        /// </summary>
        protected override int GetParentSubBranchIdByName(string categoryName, List<(int, string)> categoriesIdsWithNames)
        {
            if (!string.IsNullOrWhiteSpace(categoryName) && categoryName != sweepValue)
            {
                return _containerBranchRepository.GetUploadedSubBranchId(categoryName, categoriesIdsWithNames);
            }

            return _containerBranchRepository.GetPersonalUploadedSubBranchId();
        }

        /// <summary>
        /// When a course exists for the branch, the files of all its stored versions are removed
        /// from the training and course repositories before the base class deletes the branch.
        /// </summary>
        protected override void DeleteById(IDbConnection db, int id)
        {
            var course = _courseRepository.GetByBranchId(id);

            // Это не курс - удаляем только ветку
            if (course == null)
            {
                base.DeleteById(db, id);

                return;
            }

            // Files are looked up by MaterialId across all versions, not only the active one, so
            // older versions are removed too.
            var files = GetInfoFiles(db, course.MaterialId);

            // Each repository deletes only the files whose stored type matches it and that it
            // reports as existing.
            DeleteFromRepository(_trainingRepository, files, MaterialType.Training);

            DeleteFromRepository(_materialRepository, files, MaterialType.Course);

            base.DeleteById(db, id);
        }

        protected HashSet<FileNameWithType> GetInfoFiles(IDbConnection db, Guid materialId)
        {
            return new HashSet<FileNameWithType>(
                db.Query<FileNameWithType>(GetCourseFileNamesByUniqueIdQuery, new { id = materialId }).ToList());
        }

        protected void DeleteFromRepository<T>(global::Calvanex.Core.IMaterialRepository<T> repo, HashSet<FileNameWithType> courseFiles, MaterialType type)
        {
            // Types are matched by the enum member's name, so the materialtype column must hold
            // text such as Course or Training.
            var concreteFiles = courseFiles.Where(e => e.MaterialType == type.ToString()).Select(s => s.FileName);

            foreach (var courseFile in concreteFiles)
            {
                var path = Path.Combine(CalvanexPaths.Default.Courses, courseFile);

                if (repo.Exists(path))
                {
                    repo.Delete(path);
                }
            }
        }

        /// <summary>
        /// Row shape for GetCourseFileNamesByUniqueIdQuery. MaterialType stays a string and is
        /// compared with the enum's name.
        /// </summary>
        protected class FileNameWithType
        {
            public string FileName { get; set; }

            public string MaterialType { get; set; }
        }
    }
}
