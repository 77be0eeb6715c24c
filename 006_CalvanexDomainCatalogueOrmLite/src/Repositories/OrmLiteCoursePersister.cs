/*
 * Stores uploaded course packages on disk under the courses root and records each one as a
 * material row, and later regenerates tickets for a user-created course as a new numbered file.
 * Persist turns the stream into a file and a CreateUserCourseDto, then inserts that DTO and reads
 * back its generated id. Etp packages are copied to disk as they are and described from the
 * written file; Ecp and Encp packages are wrapped as sources and built by the course service.
 * GenerateTickets finds the node's active version of a branch, writes a file one version higher,
 * repoints the material and branch rows in one transaction, and then removes older course files
 * that no other material row still names.
 */
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Courses.Model;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.OrmLite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using JALNOTIX.Core;
using Calvanex.Core;
using Calvanex.Courses.Generation.Storage.Zip;
using Calvanex.Courses.Generation.Storage.Stream;
using Calvanex.Courses.Generation.Storage;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Courses;
using Calvanex.Courses.Extensions;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Domain.Catalogue.OrmLite.Repositories;
using Calvanex.Courses.Generation;
using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;
using ChecksumComputer = Calvanex.Courses.Generation.ChecksumComputer;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteCoursePersister : ICoursePersister
    {
        /// <summary>
        /// Returns one row per material version of a user-created branch made by this node.
        /// IsActive is true only where a switched-on activation row for the same node points at
        /// that material, so several versions can come back with at most the active ones flagged.
        /// </summary>
        private const string GetUserCourseFileNameAndVersionQuery = @"SELECT m.Id, m.FileName, m.Version, b.UniqueId, (amon.Id IS NOT NULL) AS IsActive
                FROM Materials m
                LEFT OUTER JOIN ActiveMaterialsOnNodes amon ON
	              amon.ConcreteMaterialId = m.Id
	              AND amon.IsTurnedOn = TRUE
	              AND amon.NodeId = @nodeId
                INNER JOIN Branches b ON 
                  b.UniqueId = m.MaterialId
                WHERE b.Type = 'CreatedByUserMaterialBranchWithCategoryId' 
                  AND b.Id = @id 
                  AND b.UserMaterialBranchCreatorNodeId = @nodeId";

        private readonly ICourseService _courseService;

        private readonly IActivationNumberProvider _activationNumberProvider;

        private readonly ITicketGeneratorFactory<CourseTopic, CourseQuestion, CourseTicket> _ticketGeneratorFactory;

        private readonly ITrainingLoader _trainingLoader;

        /// <summary>
        /// Supplies both the node id used in queries and the node name that becomes a subfolder of
        /// the courses root for non-default nodes.
        /// </summary>
        private readonly JALNOTIX.Core.NodeData _nodeData;

        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _materialRepository;

        public OrmLiteCoursePersister(ICourseService courseService,
            JALNOTIX.Core.NodeData nodeData,
            IActivationNumberProvider activationNumberProvider, 
            ITicketGeneratorFactory<CourseTopic, CourseQuestion, CourseTicket> ticketGeneratorFactory,
            ITrainingLoader trainingLoader,
            global::Calvanex.Core.IMaterialRepository<ICourseFacade> materialRepository)
        {
            if (nodeData == null) throw new ArgumentNullException("nodeData");
            if (courseService == null) throw new ArgumentNullException("courseService");
            if (activationNumberProvider == null) throw new ArgumentNullException("activationNumberProvider");
            if (ticketGeneratorFactory == null) throw new ArgumentNullException("ticketGeneratorFactory");
            if (trainingLoader == null) throw new ArgumentNullException("trainingLoader");
            if (materialRepository == null) throw new ArgumentNullException("materialRepository");

            _courseService = courseService;
            _nodeData = nodeData;
            _activationNumberProvider = activationNumberProvider;
            _ticketGeneratorFactory = ticketGeneratorFactory;
            _trainingLoader = trainingLoader;
            _materialRepository = materialRepository;
        }

        /// <summary>
        /// Creates a new material with a fresh GUID and version 0, so the file name gets no version
        /// suffix. The id is read back right after the insert on the same connection.
        /// </summary>
        public virtual CreateUserCourseDto Persist(IDbConnection db, Stream stream, CoursePackageFormat format)
        {
            if (db == null) throw new ArgumentNullException("db");

            Guid guid = Guid.NewGuid();
            var dto = CreateDtoFromStream(stream, format, guid, 0);

            dto.DateIssued = DateTime.Now;

            db.Insert(dto);
            dto.Id = (int)db.GetLastInsertId();

            return dto;
        }

        /// <summary>
        /// Adds a further version of an existing material. Version and MaterialId are set again
        /// after the DTO is built, so the caller's values replace whatever the package itself
        /// reported.
        /// </summary>
        public CreateUserCourseDto Persist(IDbConnection db, Stream stream, CoursePackageFormat format, Guid existingGuid, int version)
        {
            if (db == null) throw new ArgumentNullException("db");

            CreateUserCourseDto dto = CreateDtoFromStream(stream, format, existingGuid, version);
            dto.Version = version;
            dto.MaterialId = existingGuid;
            dto.DateIssued = DateTime.Now;

            db.Insert(dto);
            dto.Id = (int)db.GetLastInsertId();
            return dto;
        }

        /// <summary>
        /// Builds the on-disk name "{CreatedByUser}_{guid}{.version}.{ext}". For example, version 3
        /// in Etp format gives "..._&lt;guid&gt;.3.etp", and version 0 in Ecp format gives
        /// "..._&lt;guid&gt;.ecp". Any format other than Etp gets the "ecp" extension, Encp
        /// included.
        /// </summary>
        private CreateUserCourseDto CreateDtoFromStream(Stream stream, CoursePackageFormat format, Guid guid, int version)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            string fileName = string.Format("{0}_{1}{2}.{3}", CourseSource.CreatedByUser, guid,
                version > 0 ? "." + version : string.Empty,
                format == CoursePackageFormat.Etp ? "etp" : "ecp");

            // Non-default nodes keep their files in a subfolder named after the node, and that
            // folder becomes part of the stored relative FileName.
            if(!Platform.IsDefaultNodeName(_nodeData.Name))
            {
                fileName = Path.Combine(_nodeData.Name, fileName);
            }

            var fullFilePath = Path.Combine(CalvanexPaths.Default.Courses, fileName);
            if (format == CoursePackageFormat.Etp)
            {
                // The subfolder for the node may not exist yet, so it is created before the file
                // is opened.
                string dir = Path.GetDirectoryName(fullFilePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // FileMode.Create overwrites any file of the same name. The stream is copied from
                // its current position.
                using (var fs = new FileStream(fullFilePath, FileMode.Create))
                {
                    stream.CopyTo(fs);
                }

                // The full path is passed on, and CreateDto trims it back to a path relative to
                // the courses root.
                return CreateDto(guid, fullFilePath);
            }
            else
            {
                ISelfContainedCourseSourcesInfo sources = GetSources(stream, format, guid, version);

                // The course service writes the built course to fullFilePath itself.
                TestGenerationResult result = _courseService.CreateCourse(sources, true, fullFilePath);

                // The hash is stored in the result's Params before CreateDto runs, because
                // CreateDto reads it back from there to fill Checksum. It is computed over a fresh
                // source stream opened by the sources object.
                result.CourseInfo.Params["hash"] = ChecksumComputer.ComputeBase64EncodedHash(sources.OpenSourceStream());

                return CreateDto(sources, result, fileName);
            }
        }

        public void GenerateTickets(IDbConnectionFactory factory, int branchId, IDictionary<Guid, double> distribution, ITicketOptions options, TopicDistributionType distributionType)
        {
            List<string> generatedButNotUsedFileNames = new List<string>();
            using (IDbConnection db = factory.OpenDbConnection())
            {
                var course = db.Query<GetUserCourseFileNameAndVersionDto>(GetUserCourseFileNameAndVersionQuery,
                       new { id = branchId, nodeId = _nodeData.Id }).ToList();

                // Only a version that is switched on for this node is used as the base. When no
                // version is active, the operation stops before any file is written.
                GetUserCourseFileNameAndVersionDto userCourse = course.FirstOrDefault(x => x.IsActive);

                if (userCourse == null)
                {
                    throw new InvalidOperationException("Course for branch with id " + branchId + " wasn't found");
                }

                var fullFilePath = Path.Combine(CalvanexPaths.Default.Courses, userCourse.FileName);

                if (!File.Exists(fullFilePath))
                {
                    throw new FileNotFoundException("Course wasn't found on disk");
                }

                string extension = Path.GetExtension(fullFilePath).TrimStart('.');

                // The new version follows the highest version of the branch, not the active one.
                // For example, rows with versions 0, 1 and 2 where version 1 is active give
                // newVersion 3 and the file "..._<uid>.3.<ext>".
                int newVersion = course.Max(x => x.Version) + 1;

                string newFileName = string.Format("{0}_{1}.{2}.{3}", CourseSource.CreatedByUser, userCourse.UniqueId,
                    newVersion,
                    extension);

                if (!Platform.IsDefaultNodeName(_nodeData.Name))
                {
                    newFileName = Path.Combine(_nodeData.Name, newFileName);
                }

                var newFullFilePath = Path.Combine(CalvanexPaths.Default.Courses, newFileName);

                ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket> generator
                    = _ticketGeneratorFactory.Create(options, distributionType);

                // Names of every other version's file. The active row is left out because its
                // FileName is about to be replaced by the new file.
                var fileNamesOnDisk = course.Where(x => x.Id != userCourse.Id).Select(x => x.FileName);

                // Builds each possible older name, versions 0 to newVersion-1, with version 0
                // having no suffix. Any name that no other row refers to is queued for deletion.
                // For example, with row 0 active and row 1 present, newVersion is 2: the
                // unsuffixed name is queued and ".1" is kept.
                for (int i = 0; i < newVersion; i++)
                {
                    string fileNameToBeGenerated;

                    if(i == 0)
                    {
                        fileNameToBeGenerated = string.Format("{0}_{1}.{2}",
                    CourseSource.CreatedByUser, userCourse.UniqueId,
                    extension);
                    }
                    else
                    {
                        fileNameToBeGenerated = string.Format("{0}_{1}.{2}.{3}", CourseSource.CreatedByUser, userCourse.UniqueId, i,
                        extension);
                    }

                    if (!Platform.IsDefaultNodeName(_nodeData.Name))
                    {
                        fileNameToBeGenerated = Path.Combine(_nodeData.Name, fileNameToBeGenerated);
                    }

                    if (!fileNamesOnDisk.Contains(fileNameToBeGenerated))
                    {
                        generatedButNotUsedFileNames.Add(fileNameToBeGenerated);
                    }
                }

                // Tickets are written into the new file before the database changes, so if
                // generation fails the rows still point at the old file.
                _courseService.GenerateTickets(fullFilePath, newFullFilePath, newVersion, generator, distribution, distributionType);

                int courseId = userCourse.Id;

                // Both updates run under one serializable transaction, so the material and branch
                // rows change together or not at all.
                using (var transaction = db.OpenTransaction(IsolationLevel.Serializable))
                {
                    db.Update<Material>(new UpdateCreatedCourseAfterTicketsGeneratedDto()
                    {
                        Version = newVersion,
                        CourseTicketsCount = options.TicketsAmount,
                        FileName = newFileName
                    }, m => m.Id == courseId);

                    // The branch records the distribution and ticket options used, so they can be
                    // read back along with the generated-versions count.
                    db.Update<Branch>(new UpdateUserCreatedBranchDto()
                    {
                        UserMaterialBranchGeneratedVersionsCount = 1,
                        CreatedByUserMaterialBranchTopicsDistribution = distribution,
                        CreatedByUserMaterialBranchTopicsDistributionType = distributionType,
                        UserMaterialBranchTicketsAmount = options.TicketsAmount,
                        UserMaterialBranchAllowedMistakesCount = options.AllowedMistakesCount,
                        UserMaterialBranchQuestionsInTicket = options.QuestionsInTicket
                    }, b => b.Id == branchId);

                    transaction.Commit();
                }
            }

            // Deletion runs after the connection is closed and the transaction committed. Any
            // failure while deleting is ignored, so a file that cannot be removed does not undo or
            // fail the ticket generation.
            foreach (string item in generatedButNotUsedFileNames)
            {
                try
                {
                    DeleteCourseFile(item);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Maps the package format to a sources wrapper. Etp never reaches this method because
        /// CreateDtoFromStream handles it first. Any other unlisted format throws
        /// NotSupportedException.
        /// </summary>
        protected virtual ISelfContainedCourseSourcesInfo GetSources(Stream source, CoursePackageFormat format, Guid guid, int version)
        {
            switch (format)
            {
                case CoursePackageFormat.Ecp:
                    return new ZipCourseInfo(source, guid, version);
                case CoursePackageFormat.Encp:
                    return new StreamCourseInfo(source, guid, version);
                default:
                    throw new NotSupportedException("Specified format is not supported");
            }
        }

        protected virtual CreateUserCourseDto CreateDto(ISelfContainedCourseSourcesInfo sources, TestGenerationResult result, string fileName)
        {
            string hash;
            // When the hash entry is missing, Checksum is stored as null.
            if (!result.CourseInfo.Params.TryGetValue("hash", out hash))
            {
                hash = null;
            }

            var dom = sources.ParseCourseXml();

            // A course counts as having SCORM content if any topic holds either a SCORM item or a
            // training.
            bool courseHasScorms = (from xTopic in dom.Topics
                                    from xScorm in xTopic.Scorms
                                    select xScorm).Any()
                                   || (from xTopic in dom.Topics
                                       from xTraining in xTopic.Trainings
                                       select xTraining).Any();

            bool courseHasDocuments = (from xTopic in dom.Topics
                                       from xDoc in xTopic.Documents
                                       select xDoc).Any();

            // First checks the SCORM links for multimedia extensions. Only when none match does it
            // scan the content listing, which may be null.
            bool courseHasMultimedia = (from xTopic in dom.Topics
                                        from xScorm in xTopic.Scorms
                                        where AnyFilesByExtensions(xScorm.Link, MultimediaExtensions.mp4Extension, MultimediaExtensions.flvExtension,
                                MultimediaExtensions.mp3Extension, MultimediaExtensions.wavExtension, MultimediaExtensions.binExtension)
                                        select xScorm).Any();

            if (!courseHasMultimedia)
            {
                IEnumerable<string> content = sources.GetContentCourseZipFile();
                if (content != null)
                {
                    courseHasMultimedia = content.Where(c => AnyFilesByExtensions(c, MultimediaExtensions.mp4Extension, MultimediaExtensions.flvExtension,
                                MultimediaExtensions.mp3Extension, MultimediaExtensions.wavExtension, MultimediaExtensions.binExtension)).Any();
                }
            }

            // The stored FileName is made relative to the courses root, but only when it starts
            // with that root. Separators left at either end are trimmed.
            if (fileName.StartsWith(CalvanexPaths.Default.Courses))
            {
                fileName = fileName.Substring(CalvanexPaths.Default.Courses.Length).Trim(Path.DirectorySeparatorChar);
            }

            return new CreateUserCourseDto()
            {
                MaterialId = result.CourseInfo.Id,
                Version = result.CourseInfo.Version,
                Checksum = hash,
                DateIssued = result.CourseInfo.Timestamp,
                UploadDate = DateTime.Now,
                Code = result.CourseInfo.Code,
                Name = result.CourseInfo.Name,
                CourseSource = CourseSource.CreatedByUser,
                MaterialType = MaterialType.Course,
                ActivationNumber = _activationNumberProvider.ActivationNumber,

                FileName = fileName,
                UserCourseCreatorNodeId = _nodeData.Id,
                CourseHasScorms = courseHasScorms,
                CourseHasDocuments = courseHasDocuments,
                CourseHasMultimedia = courseHasMultimedia,
                CourseTicketsCount = 0,
                CourseQuestionsCount = result.QuestionsCount,
                IsQuestionnaire = result.CourseInfo.IsQuestionnaire ?? false
            };
        }

        /// <summary>
        /// Describes an Etp training from the file already written at fileName. The file is read
        /// twice, once for its info and once to load the training, before the path is made
        /// relative.
        /// </summary>
        private CreateUserCourseDto CreateDto(Guid courseId, string fileName)
        {
            TrainingInfo info = _courseService.GetInfoFromNoEncryptedCourse<TrainingInfo>(fileName);
            ITrainingFacade training = _trainingLoader.Load(fileName);

            if (fileName.StartsWith(CalvanexPaths.Default.Courses))
            {
                fileName = fileName.Substring(CalvanexPaths.Default.Courses.Length).Trim(Path.DirectorySeparatorChar);
            }

            var dto = new CreateUserCourseDto();
            dto.MaterialId = courseId;
            // A version of 0 in the file's info is stored as 1.
            dto.Version = (info.Version == 0) ? 1 : info.Version;
            dto.Checksum = info.Checksum;
            dto.DateIssued = info.Timestamp;
            dto.UploadDate = DateTime.Now;
            dto.Code = info.Code;
            dto.Name = info.Name;
            dto.CourseSource = CourseSource.CreatedByUser;
            dto.MaterialType = MaterialType.Training;
            dto.ActivationNumber = _activationNumberProvider.ActivationNumber;

            dto.FileName = fileName;
            dto.UserCourseCreatorNodeId = _nodeData.Id;
            dto.CourseHasScorms = training.GetScorm() != null;
            // Etp trainings are always recorded with no documents and as not being a
            // questionnaire.
            dto.CourseHasDocuments = false;

            dto.CourseHasMultimedia = training.TrainingDirectory.AnyFilesByExtensions(MultimediaExtensions.courceimagesFolder,
                                                                                        MultimediaExtensions.mp4Extension, MultimediaExtensions.flvExtension,
                                                                                        MultimediaExtensions.mp3Extension, MultimediaExtensions.wavExtension,
                                                                                        MultimediaExtensions.binExtension);

            dto.CourseTicketsCount = 0;
            dto.CourseQuestionsCount = info.GetExerciseVariantsCountFromParams();
            dto.IsQuestionnaire = false;
            return dto;
        }

        /// <summary>
        /// Takes a path relative to the courses root and removes it through the material
        /// repository, but only if the repository reports that it exists.
        /// </summary>
        private void DeleteCourseFile(string fileName)
        {
            var fullFilePath = Path.Combine(CalvanexPaths.Default.Courses, fileName);
            if (_materialRepository.Exists(fullFilePath))
            {
                _materialRepository.Delete(fullFilePath);
            }
        }

        /// <summary>
        /// A case-sensitive suffix match against any of the given extensions. An empty extension
        /// list returns false, and a null fileName throws.
        /// </summary>
        private bool AnyFilesByExtensions(string fileName, params string[] extensions)
        {
            if (extensions.Any(e => fileName.EndsWith(e)))
            {
                return true;
            }

            return false;
        }
    }
}
