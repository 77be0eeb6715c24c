/*
 * Keeps a database catalogue of learning materials (courses, normatives and trainings) in step
 * with the packages held by three material repositories. Initialization reads installed packages,
 * turns each facade into a Material row, keeps only those whose MaterialId matches a catalogue
 * Branch of the same type, then inserts the row and points this node's ActiveMaterialOnNode entry
 * at it. Updates validate packages against the activation number and the rows already stored, save
 * them and copy the package out of the update area. Courses and trainings can also be updated in
 * two phases, where FormUpdate…Data collects MaterialUpdateState items and the
 * UpdateCourses/UpdateTrainings overloads taking those states apply them. Each public write entry
 * point opens its own connection and serializable transaction, and the protected virtual steps
 * receive that connection so their writes join the same transaction.
 */
using System;
using Calvanex.Courses.Extensions;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using JALNOTIX.Core;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Catalogue.NonPersisted;
using Calvanex.Courses;
using ServiceStack.OrmLite;
using static Calvanex.Courses.Extensions.MultimediaExtensions;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class OrmLiteLearningCenterCatalogueManager : ICatalogueManager
    {
        /// <summary>
        /// Produces a fresh connection factory on each call; every public entry point calls
        /// Create() itself rather than keeping a connection open between calls.
        /// </summary>
        private readonly IDbConnectionFactoryFactory _factory;
        /// <summary>
        /// Supplies the current activation number, which is the upper bound a package's activation
        /// number may reach during update validation and the value stamped on every training
        /// Material.
        /// </summary>
        private readonly IActivationNumberProvider _activationNumberProvider;
        /// <summary>
        /// Receives one summary SystemEvent per course installation or update batch, listing the
        /// names of the affected courses.
        /// </summary>
        private readonly ISystemEventRepository<Calvanex.Domain.Catalogue.Entities.SystemEvent> _systemEventRepository;

        /// <summary>
        /// Throws ArgumentNullException for a null node, factory, any of the three repositories,
        /// the branches provider, the activation number provider or the event logger.
        /// </summary>
        public OrmLiteLearningCenterCatalogueManager(
            NodeData node, 
            IDbConnectionFactoryFactory factory,
            global::Calvanex.Core.IMaterialRepository<ICourseFacade> coursesRepository,
            global::Calvanex.Core.IMaterialRepository<INormativeFacade> normativesRepository,
            global::Calvanex.Core.IMaterialRepository<ITrainingFacade> trainingsRepository,
            IPredefinedCatalogueBranchesProvider predefinedCatalogueBranchesProvider,
            IActivationNumberProvider activationNumberProvider,
            IAdoNetUpdateEventLogger updateEventLogger,
            ISystemEventRepository<Calvanex.Domain.Catalogue.Entities.SystemEvent> systemEventRepository)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }

            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            if (coursesRepository == null)
            {
                throw new ArgumentNullException(nameof(coursesRepository));
            }

            if (normativesRepository == null)
            {
                throw new ArgumentNullException(nameof(normativesRepository));
            }

            if (trainingsRepository == null)
            {
                throw new ArgumentNullException(nameof(trainingsRepository));
            }

            if (predefinedCatalogueBranchesProvider == null)
            {
                throw new ArgumentNullException(nameof(predefinedCatalogueBranchesProvider));
            }

            if (activationNumberProvider == null)
            {
                throw new ArgumentNullException(nameof(activationNumberProvider));
            }

            if (updateEventLogger == null)
            {
                throw new ArgumentNullException(nameof(updateEventLogger));
            }

            this._factory = factory;
            this._activationNumberProvider = activationNumberProvider;
            EventLogger = updateEventLogger;
            Node = node;
            CoursesRepository = coursesRepository;
            NormativesRepository = normativesRepository;
            TrainingsRepository = trainingsRepository;
            PredefinedCatalogueBranchesProvider = predefinedCatalogueBranchesProvider;
            this._systemEventRepository = systemEventRepository;
        }

        /// <summary>
        /// Node.Id keys the ActiveMaterialOnNode rows that say which concrete Material is active
        /// here, and it is stamped as the creator node on every Branch this class inserts.
        /// </summary>
        protected NodeData Node { get; private set; }

        /// <summary>
        /// Every logging call passes the open connection, so the log entry goes through the same
        /// connection as the catalogue writes it describes.
        /// </summary>
        protected IAdoNetUpdateEventLogger EventLogger { get; private set; }

        protected global::Calvanex.Core.IMaterialRepository<ICourseFacade> CoursesRepository { get; private set; }

        protected global::Calvanex.Core.IMaterialRepository<ITrainingFacade> TrainingsRepository { get; private set; }

        protected global::Calvanex.Core.IMaterialRepository<INormativeFacade> NormativesRepository { get; private set; }

        protected IPredefinedCatalogueBranchesProvider PredefinedCatalogueBranchesProvider { get; private set; }

        /// <summary>
        /// Raised for trainings as well as courses, because InitializeTrainings reports trainings
        /// through OnCourseInitialized.
        /// </summary>
        public event EventHandler<MaterialInitializedEventArgs<Calvanex.Domain.Catalogue.Entities.Course>> CourseInitialized;

        public event EventHandler<MaterialInitializedEventArgs<Calvanex.Domain.Catalogue.Entities.Normative>> NormativeInitialized;

        /// <summary>
        /// Вызывать при инициализации курса
        /// </summary>
        virtual protected void OnCourseInitialized(Material dto, IDictionary<string, string> metadata)
        {
            // Mapping runs only when someone has subscribed, so initialization with no listeners
            // never touches the nullable course counts.
            if (CourseInitialized != null)
            {
                // MapCourse reads the course counts with .Value; CreateCourse and CreateTraining
                // fill them, so both kinds of Material map without error.
                Course course = MapCourse(dto);
                CourseInitialized(this, new MaterialInitializedEventArgs<Course>(course, metadata));
            }
        }

        /// <summary>
        /// Вызывать при инициализации норматива
        /// </summary>
        virtual protected void OnNormativeInitialized(Material dto, IDictionary<string, string> metadata)
        {
            if (NormativeInitialized != null)
            {
                // MapNormative needs the normative counts, which only CreateNormative fills.
                Normative course = MapNormative(dto);
                NormativeInitialized(this, new MaterialInitializedEventArgs<Normative>(course, metadata));
            }
        }

        /// <summary>
        /// Copies the shared columns and unwraps the four nullable course-specific values; a
        /// Material whose course fields were left null, such as one built by CreateNormative,
        /// throws InvalidOperationException here.
        /// </summary>
        protected virtual Course MapCourse(Material material)
        {
            var course = new Course();
            course.ActivationNumber = material.ActivationNumber;
            course.FileName = material.FileName;
            course.MaterialId = material.MaterialId;
            course.Version = material.Version;
            course.Checksum = material.Checksum;
            course.DateIssued = material.DateIssued;
            course.UploadDate = material.UploadDate;
            course.CourseSource = material.CourseSource;
            course.Code = material.Code;
            course.Name = material.Name;
            course.TicketsCount = material.CourseTicketsCount.Value;
            course.QuestionsCount = material.CourseQuestionsCount.Value;
            course.HasScorms = material.CourseHasScorms.Value;
            course.HasDocuments = material.CourseHasDocuments.Value;
            course.HasMultimedia = material.CourseHasMultimedia.Value;
            return course;
        }

        /// <summary>
        /// Builds an unsaved Material from a loaded course package; Id stays unset until the row is
        /// inserted or looked up. The checksum and the activation number come from the package's
        /// Params dictionary rather than from dedicated properties.
        /// </summary>
        protected virtual Material CreateCourse(ICourseFacade facade)
        {
            // When there is no "hash" key, TryGetValue leaves checksum null and the row is stored
            // without a checksum.
            facade.CourseInfo.Params.TryGetValue("hash", out string checksum);

            int activationNumber;
            // A missing or non-numeric value falls back to 0: "12" gives 12, "abc" or no key gives
            // 0. With 0, ValidateMaterialForUpdate never rejects the package for its activation
            // number as long as the current number is not negative.
            if (!facade.CourseInfo.Params.TryGetValue("activationNumber", out var temp) || !int.TryParse(temp, out activationNumber))
            {
                activationNumber = 0;
            }

            // Multimedia is detected from the files in the package directory, checked with the
            // images folder and the video, audio and bin extensions, rather than from any flag in
            // the course info.
            var hasMultimedia = facade.CourseDirectory.AnyFilesByExtensions(courceimagesFolder, mp4Extension, flvExtension, mp3Extension, wavExtension, binExtension);

            // UploadDate takes local time at build time. CourseHasScorms is true when the package
            // has either SCORM items or embedded trainings, and a null IsQuestionnaire counts as
            // false. Enum.Parse throws ArgumentException if the package's source name has no
            // member of the catalogue's CourseSource.
            var material = new Material()
            {
                MaterialType = MaterialType.Course,
                ActivationNumber = activationNumber,
                FileName = Path.GetFileName(facade.FileName),
                MaterialId = facade.CourseInfo.Id,
                Version = facade.CourseInfo.Version,
                Checksum = checksum,
                DateIssued = facade.CourseInfo.Timestamp,
                UploadDate = DateTime.Now,
                CourseSource = (CourseSource)Enum.Parse(typeof(CourseSource), facade.CourseInfo.Source.ToString()), // the package names the source; the catalogue stores it by name
                Code = facade.CourseInfo.Code,
                Name = facade.CourseInfo.Name,
                CourseTicketsCount = facade.Tickets.Count,
                CourseQuestionsCount = facade.Questions.Count,
                CourseHasScorms = facade.Scorms.Count > 0 || facade.Trainings.Count > 0,
                CourseHasDocuments = facade.Documents.Count > 0,
                CourseHasMultimedia = hasMultimedia,
                IsQuestionnaire = facade.CourseInfo.IsQuestionnaire ?? false
            };

            return material;
        }

        /// <summary>
        /// Differs from CreateCourse in where values come from. The activation number is always the
        /// provider's current one, so it never exceeds the bound checked in
        /// ValidateMaterialForUpdate. The source is always Commercial, a version of 0 is stored as
        /// 1, and the ticket count is 0. The question count is taken from the exercise variants
        /// recorded in the params, and the creator node comes from the executing module's context
        /// rather than from Node.
        /// </summary>
        protected virtual Material CreateTraining(ITrainingFacade facade)
        {
            var info = facade.TrainingInfo;
            // Uses the same directory scan for multimedia as CreateCourse.
            var hasMultimedia = facade.TrainingDirectory.AnyFilesByExtensions(courceimagesFolder, mp4Extension, flvExtension, mp3Extension, wavExtension, binExtension);

            var material = new Material()
            {
                Version = info.Version == 0 ? 1 : info.Version,
                Checksum = info.Checksum,
                DateIssued = info.Timestamp,
                UploadDate = DateTime.Now,
                Code = info.Code,
                Name = info.Name,
                CourseSource = CourseSource.Commercial,
                MaterialType = MaterialType.Training,
                ActivationNumber = _activationNumberProvider.ActivationNumber,
                FileName = Path.GetFileName(facade.FileName),
                CourseHasScorms = facade.GetScorm() != null,
                CourseHasDocuments = false,
                CourseHasMultimedia = hasMultimedia,
                CourseTicketsCount = 0,
                CourseQuestionsCount = info.GetExerciseVariantsCountFromParams(),
                MaterialId = info.Id,
                UserCourseCreatorNodeId = PContext.ExecutingModule.Context.NodeData.Id
            };
            return material;
        }

        /// <summary>
        /// Unwraps NormativeQuestionsCount and NormativeItemsCount with .Value, so only a Material
        /// built by CreateNormative, or loaded with those columns filled, can be mapped.
        /// </summary>
        protected virtual Normative MapNormative(Material material)
        {
            var normative = new Normative();
            normative.ActivationNumber = material.ActivationNumber;
            normative.FileName = material.FileName;
            normative.MaterialId = material.MaterialId;
            normative.UploadDate = material.UploadDate;
            normative.Version = material.Version;
            normative.Checksum = material.Checksum;
            normative.DateIssued = material.DateIssued;
            normative.CourseSource = material.CourseSource;
            normative.Code = material.Code;
            normative.Name = material.Name;
            normative.QuestionsCount = material.NormativeQuestionsCount.Value;
            normative.ItemsCount = material.NormativeItemsCount.Value;

            return normative;
        }

        /// <summary>
        /// Follows the same Params rules as CreateCourse: a missing "hash" gives a null checksum
        /// and a missing or unparsable "activationNumber" gives 0. The item count is taken after
        /// Flatten() on the package's items.
        /// </summary>
        protected virtual Material CreateNormative(INormativeFacade facade)
        {
            facade.NormativeInfo.Params.TryGetValue("hash", out string checksum);

            int activationNumber;
            if (!facade.NormativeInfo.Params.TryGetValue("activationNumber", out var temp) || !int.TryParse(temp, out activationNumber))
            {
                activationNumber = 0;
            }

            var material = new Material()
            {
                MaterialType = MaterialType.Normative,
                ActivationNumber = activationNumber,
                FileName = Path.GetFileName(facade.FileName),
                MaterialId = facade.NormativeInfo.Id,
                Version = facade.NormativeInfo.Version,
                Checksum = checksum,
                DateIssued = facade.NormativeInfo.Timestamp,
                UploadDate = DateTime.Now,
                CourseSource = (CourseSource)Enum.Parse(typeof(CourseSource), facade.NormativeInfo.Source.ToString()),
                Code = facade.NormativeInfo.Code,
                Name = facade.NormativeInfo.Name,
                NormativeQuestionsCount = facade.Questions.Count,
                NormativeItemsCount = facade.Items.Flatten().Count,
            };
            return material;
        }

        /// <summary>
        /// A material belongs in the catalogue only when a Branch exists whose UniqueId equals the
        /// material's MaterialId and whose CatalogueType is Normative; the material id doubles as
        /// the branch key.
        /// </summary>
        protected virtual bool NormativeCanBeWiredWithCatalogue(IDbConnection db, Material normative)
        {
            Guid normativeId = normative.MaterialId;
            return db.Count<Branch>(b => b.UniqueId == normativeId && b.CatalogueType == MaterialType.Normative) > 0;
        }

        /// <summary>
        /// Same rule as for normatives, but matched against Course branches.
        /// </summary>
        protected virtual bool CourseCanBeWiredWithCatalogue(IDbConnection db, Material course)
        {
            Guid courseId = course.MaterialId;
            return db.Count<Branch>(b => b.UniqueId == courseId && b.CatalogueType == MaterialType.Course) > 0;
        }

        /// <summary>
        /// Trainings are matched against Training branches here, although AddMaterialToBranches
        /// records their active entry under the Course catalogue type.
        /// </summary>
        protected virtual bool TrainingCanBeWiredWithCatalogue(IDbConnection db, Material training)
        {
            var trainingId = training.MaterialId;
            return db.Count<Branch>(b => b.UniqueId == trainingId && b.CatalogueType == MaterialType.Training) > 0;
        }

        /// <summary>
        /// Keeps exactly one ActiveMaterialOnNode row per (MaterialUniqueId, NodeId), pointing at
        /// the concrete Material row active on this node. material.Id must already hold the
        /// database id, which callers obtain from GetLastInsertId or from a lookup.
        /// </summary>
        private void AddMaterialToBranches(IDbConnection db, Material material)
        {
            var materialUniqueId = material.MaterialId;
            var nodeId = Node.Id;

            var existing = db.FirstOrDefault<ActiveMaterialOnNode>("MaterialUniqueId = {0} AND NodeId = {1}", materialUniqueId, nodeId);

            // An existing entry moves to the new row only for a higher version, or for the same
            // version with a different checksum. With v3 active, an incoming v2 leaves it
            // unchanged. With v3 checksum A active, an incoming v3 checksum B takes over.
            if (!Object.Equals(existing, null))
            {
                var existingMaterial = db.GetById<Material>(existing.ConcreteMaterialId);
                if (existingMaterial.Version < material.Version ||
                    existingMaterial.Version == material.Version && existingMaterial.Checksum != material.Checksum)
                {
                    // Only ConcreteMaterialId is rewritten, so a node that has turned the material
                    // off keeps IsTurnedOn as it was.
                    db.Update<ActiveMaterialOnNode>(new
                    {
                        ConcreteMaterialId = material.Id
                    }, amon => amon.MaterialUniqueId == materialUniqueId && amon.NodeId == nodeId);
                }
            }
            else
            {
                // A first entry is always switched on. Trainings are filed under the Course
                // catalogue type, so they sit in the course catalogue next to courses.
                db.Insert(new ActiveMaterialOnNode()
                {
                    MaterialUniqueId = materialUniqueId,
                    NodeId = nodeId,
                    IsTurnedOn = true,
                    ConcreteMaterialId = material.Id,
                    CatalogueType = material.MaterialType == MaterialType.Training ? MaterialType.Course : material.MaterialType
                });
            }
        }

        /// <param name="material">Хранит свойство Id</param>
        protected virtual void AddCourseToBranches(IDbConnection db, Material material)
        {
            // Each of the three AddXToBranches hooks currently delegates to the shared helper;
            // overriding one changes linking for that material kind only.
            AddMaterialToBranches(db, material);
        }

        protected virtual void AddTrainingToBranches(IDbConnection db, Material material)
        {
            AddMaterialToBranches(db, material);
        }

        protected virtual void AddNormativeToBranches(IDbConnection db, Material material)
        {
            AddMaterialToBranches(db, material);
        }

        /// <summary>
        /// Writes one cache row for each (question, document item) pair, keyed by the normative's
        /// id and version; a question without document items adds nothing. Rows are inserted
        /// without checking for earlier ones, and SaveUpdatedNormative clears that version's cache
        /// first only when it replaces an existing row.
        /// </summary>
        protected virtual void AddNormativeToCache(IDbConnection db, INormativeFacade facade)
        {
            foreach (var question in facade.Questions)
            {
                foreach (var documentItem in question.DocumentItems)
                {
                    var entry = new NormativeQuestionCacheEntry()
                    {
                        NormativeId = facade.NormativeInfo.Id,
                        NormativeVersion = facade.NormativeInfo.Version,
                        QuestionId = question.Id,
                        ParentItemId = documentItem.Id
                    };
                    db.Insert(entry);
                }
            }
        }

        /// <summary>
        /// Walks every installed course and returns one result per name. Error means the package
        /// failed to load, Skipped means it is not Commercial or not wired to a branch, and Success
        /// covers the rest. With provideOnly set, courses are reported and CourseInitialized is
        /// raised, but nothing is written and no SystemEvent is recorded.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> InitializeCourses(IDbConnection db, bool provideOnly)
        {
            var coursesUpdateResult = new LinkedList<CatalogueUpdateResult>();
            var namesAdded = new List<string>();

            foreach (var name in CoursesRepository.GetInstalledNames())
            {
                Material course;
                IDictionary<string, string> metadata = null;

                // Only the Material and the Params reference leave this block; the facade is
                // disposed before any database work for the course.
                using (ICourseFacade facade = CoursesRepository.Load(name))
                {
                    if (facade == null)
                    {
                        // continue leaves the using block, and a using statement skips Dispose
                        // when its resource is null.
                        coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                        continue;
                    }

                    if (facade.CourseInfo.Source != Calvanex.Courses.CourseSource.Commercial)
                    {
                        coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotCommercial));
                        continue;
                    }

                    course = CreateCourse(facade);
                    metadata = facade.CourseInfo.Params;
                }

                if (!CourseCanBeWiredWithCatalogue(db, course))
                {
                    coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                    continue;
                }

                if (!provideOnly)
                {
                    db.Insert(course);
                    // The generated id is needed before AddCourseToBranches, which stores it as
                    // ConcreteMaterialId.
                    course.Id = (int)db.GetLastInsertId();
                    namesAdded.Add(course.Code + " " + course.Name);
                    AddCourseToBranches(db, course);
                }

                coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessCourse));
                OnCourseInitialized(course, metadata ?? new Dictionary<string, string>(0));
            }

            // Aggregate without a seed throws on an empty list, so the event is built only when at
            // least one course was inserted. Two courses "A1 Safety" and "B2 Fire" give the Name
            // "A1 Safety#***#B2 Fire".
            if (namesAdded.Count > 0)
            {
                // The event's node id comes from the executing module's context, not from the Node
                // passed to the constructor.
                var e = new Calvanex.Domain.Catalogue.Entities.SystemEvent
                {
                    Type = SystemEventType.PrimaryInstallCourse,
                    Name = namesAdded.Aggregate((first, second) => first + "#***#" + second),
                    NodeId = PContext.ExecutingModule.Context.NodeData.Id,
                    IpAddress = String.Empty,
                    TimeStamp = DateTime.Now
                };

                _systemEventRepository.Add(e);
            }

            return coursesUpdateResult;
        }

        /// <summary>
        /// Unlike courses, normatives are not filtered by source. The wiring check and the writes
        /// stay inside the using block because AddNormativeToCache reads the questions of the
        /// still-open facade.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> InitializeNormatives(IDbConnection db, bool provideOnly)
        {
            var normativesUpdateResult = new LinkedList<CatalogueUpdateResult>();

            foreach (var name in NormativesRepository.GetInstalledNames())
            {
                Material normative;
                IDictionary<string, string> metadata = null;

                using (INormativeFacade facade = NormativesRepository.Load(name))
                {
                    if (facade == null)
                    {
                        normativesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                        continue;
                    }

                    normative = CreateNormative(facade);
                    if (!NormativeCanBeWiredWithCatalogue(db, normative))
                    {
                        normativesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                        continue;
                    }

                    if (!provideOnly)
                    {
                        db.Insert(normative);
                        normative.Id = (int)db.GetLastInsertId();
                        AddNormativeToBranches(db, normative);
                        AddNormativeToCache(db, facade);
                    }

                    metadata = facade.NormativeInfo.Params;
                }

                normativesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessNormative));
                // metadata is always assigned before the using block ends, so no empty-dictionary
                // fallback is applied here.
                OnNormativeInitialized(normative, metadata);
            }

            return normativesUpdateResult;
        }

        /// <summary>
        /// ToList takes a snapshot of the installed names before the loop starts. Trainings report
        /// success with the SuccessCourse code, raise CourseInitialized, and record no SystemEvent.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> InitializeTrainings(IDbConnection db, bool provideOnly)
        {
            var trainingsUpdateResult = new LinkedList<CatalogueUpdateResult>();

            foreach (var name in this.TrainingsRepository.GetInstalledNames().ToList())
            {
                Material training;
                IDictionary<string, string> metadata = null;

                ITrainingFacade facade = TrainingsRepository.Load(name);
                if (facade == null)
                {
                    trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                    continue;
                }

                training = this.CreateTraining(facade);
                metadata = facade.TrainingInfo.Params;

                if (!TrainingCanBeWiredWithCatalogue(db, training))
                {
                    trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                    continue;
                }

                if (!provideOnly)
                {
                    db.Insert(training);
                    training.Id = (int)db.GetLastInsertId();
                    AddTrainingToBranches(db, training);
                }

                trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessCourse));
                OnCourseInitialized(training, metadata ?? new Dictionary<string, string>(0));
            }

            return trainingsUpdateResult;
        }

        /// <summary>
        /// Returns null when the package may be applied, otherwise a Skipped result. A package
        /// whose activation number is above the current one is rejected first. The lookup then
        /// finds a stored row with the same MaterialId and Version that was issued no earlier or
        /// has the same checksum. A later or equal issue date gives SkippedInvalidDateIssued;
        /// otherwise an equal checksum, ignoring case, gives SkippedAlreadyExists.
        /// </summary>
        private CatalogueUpdateResult ValidateMaterialForUpdate(IDbConnection db, int currentActivationNumber, string name, Material material)
        {
            if (material.ActivationNumber > currentActivationNumber)
            {
                return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedInvalidActivationNumber);
            }

            // Example: stored v2 issued on day 10 with checksum X. A v2 package issued on day 8
            // gets InvalidDateIssued. A v2 issued on day 12 with checksum X gets AlreadyExists. A
            // v3 package matches no row and passes. Only the first matching row is examined.
            var dto = db.FirstOrDefault<GetMaterialValidationDataDto>("MaterialId = {0} AND Version = {1} AND (DateIssued >= {2} OR Checksum = {3})", material.MaterialId, material.Version, material.DateIssued, material.Checksum);
            if (dto != null)
            {
                if (dto.DateIssued >= material.DateIssued)
                {
                    return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedInvalidDateIssued);
                }

                if (string.Equals(dto.Checksum, material.Checksum, StringComparison.OrdinalIgnoreCase))
                {
                    return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedAlreadyExists);
                }
            }

            return null;
        }

        /// <summary>
        /// Course validation is the shared rule with no course-specific checks added.
        /// </summary>
        protected virtual CatalogueUpdateResult ValidateCourseForUpdate(IDbConnection db, int currentActivationNumber, string name, Material material)
        {
            return ValidateMaterialForUpdate(db, currentActivationNumber, name, material);
        }

        /// <summary>
        /// Routes through ValidateCourseForUpdate, not the shared helper, so an override of course
        /// validation also changes normative validation.
        /// </summary>
        protected virtual CatalogueUpdateResult ValidateNormativeForUpdate(IDbConnection db, int currentActivationNumber, string name, Material material)
        {
            return ValidateCourseForUpdate(db, currentActivationNumber, name, material);
        }

        /// <summary>
        /// Decides whether the incoming row should become the active one on this node. It returns
        /// false only when some stored row with the same MaterialId, of any type, was issued after
        /// the incoming one and the highest stored version is greater. The two maximums are
        /// computed separately and may come from different rows.
        /// </summary>
        private static bool ShouldActivateMaterialAfterUpdate(IDbConnection db, Material material)
        {
            // The alias is quoted so that the result column is named exactly Timestamp.
            var dto = db.FirstOrDefault<GetMaxTimestampAndVersionDto>(@"SELECT MAX(DateIssued) AS ""Timestamp"", MAX(Version) AS Version FROM Materials WHERE MaterialId = {0}", material.MaterialId);
            if (dto != null)
            {
                // Example: stored maximum date day 20 and maximum version 5. Incoming day 10, v4
                // gives false; day 10, v5 gives true; day 25 gives true whatever the version. With
                // no stored rows, both maximums are null and the method returns true.
                if (dto.Timestamp != null && 
                    dto.Version != null &&
                    !(dto.Timestamp.Value <= material.DateIssued))
                {
                    return dto.Version.Value <= material.Version;
                }
            }

            return true;
        }

        /// <summary>
        /// Course and normative activation share one rule; the separate virtual hooks let
        /// subclasses change either kind alone.
        /// </summary>
        protected virtual bool ShouldActivateCourseAfterUpdate(IDbConnection db, Material material)
        {
            return ShouldActivateMaterialAfterUpdate(db, material);
        }

        protected virtual bool ShouldActivateNormativeAfterUpdate(IDbConnection db, Material material)
        {
            return ShouldActivateMaterialAfterUpdate(db, material);
        }

        /// <summary>
        /// Moves the course package out of the update area with CopyFromUpdate. A false result
        /// becomes an Error carrying the SkippedAlreadyExists code unless ignoreBadResult is set,
        /// in which case it still counts as success. Any exception becomes ErrorFailedToCopyUpdate.
        /// A success carries the MaterialId, so callers can tell which material changed.
        /// </summary>
        protected virtual CatalogueUpdateResult ManageUpdatedCourse(IDbConnection db, string name, Material material, bool ignoreBadResult = false)
        {
            try
            {
                if (!this.CoursesRepository.CopyFromUpdate(name, false) && !ignoreBadResult)
                {
                    return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.SkippedAlreadyExists);
                }
            }
            catch
            {
                return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToCopyUpdate);
            }

            return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessCourse, material.MaterialId);
        }

        /// <summary>
        /// Has no ignore option: a false copy result and an exception both give
        /// ErrorFailedToCopyUpdate. Success uses the SuccessCourse code and carries no material id.
        /// </summary>
        protected virtual CatalogueUpdateResult ManageUpdatedNormative(IDbConnection db, string name, Material material)
        {
            try
            {
                if (!NormativesRepository.CopyFromUpdate(name, true))
                {
                    return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToCopyUpdate);
                }
            }
            catch
            {
                return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToCopyUpdate);
            }

            return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessCourse);
        }

        /// <summary>
        /// Mirrors ManageUpdatedCourse, including the ignoreBadResult rule, but passes true to
        /// CopyFromUpdate.
        /// </summary>
        protected virtual CatalogueUpdateResult ManageUpdateTraining(IDbConnection db, string name, Material material, bool ignoreBadResult = false)
        {
            try
            {
                if (!this.TrainingsRepository.CopyFromUpdate(name, true) && !ignoreBadResult)
                {
                    return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.SkippedAlreadyExists);
                }
            }
            catch
            {
                return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToCopyUpdate);
            }

            return new CatalogueUpdateResult(name, CatalogueUpdateItemState.Success, CatalogueItemUpdateStates.SuccessCourse, material.MaterialId);
        }

        /// <summary>
        /// Removes cache rows for this normative id and version only; cache rows for other versions
        /// stay.
        /// </summary>
        protected virtual void DeleteNormativeCache(IDbConnection db, Material normative)
        {
            var normativeId = normative.MaterialId;
            var normativeVersion = normative.Version;
            db.Delete<NormativeQuestionCacheEntry>(e => e.NormativeId == normativeId && e.NormativeVersion == normativeVersion);
        }

        /// <summary>
        /// Records an accepted course update. Replace or Add is decided by whether any Course row
        /// with this MaterialId already exists, and activation is decided before the new row is
        /// inserted, so the new row never counts against itself. With fromDefaultNode false,
        /// nothing is inserted and the course takes the id of the latest stored row. Always returns
        /// null, which callers read as no error.
        /// </summary>
        protected virtual CatalogueUpdateResult SaveUpdatedCourse(IDbConnection db, Material course, bool fromDefaultNode)
        {
            MaterialUpdateType materialUpdateType;
            if (db.Count<Material>(m => m.MaterialId == course.MaterialId && m.MaterialType == MaterialType.Course) > 0)
            {
                materialUpdateType = MaterialUpdateType.Replace;
            }
            else
            {
                materialUpdateType = MaterialUpdateType.Add;
            }

            bool addToActiveBranches = ShouldActivateCourseAfterUpdate(db, course);

            if (fromDefaultNode)
            {
                db.Insert(course);
                course.Id = (int)db.GetLastInsertId();
            }
            else
            {
                // Rows are ordered by ascending DateIssued, so Last() picks the most recently
                // issued row; with no matching row, Last() throws InvalidOperationException. The
                // type is compared by its enum name.
                course.Id = db.Select<GetMaterialUniqueIdDto>(@"MaterialId = {0} AND MaterialType = {1} ORDER BY DateIssued", course.MaterialId, MaterialType.Course.ToString()).Last().Id;
            }

            if (addToActiveBranches)
            {
                AddCourseToBranches(db, course);
            }

            this.EventLogger.LogMaterialUpdated(db, materialUpdateType, course.Id);

            return null;
        }

        /// <summary>
        /// Looks for a stored row with the same MaterialId and Version, of any type. If one exists,
        /// it is overwritten in place under its old Id, activation is checked after the overwrite,
        /// and that version's question cache is cleared. Otherwise the method behaves like
        /// SaveUpdatedCourse, with activation decided before any insert. Both paths end by
        /// rebuilding the question cache from the open facade.
        /// </summary>
        protected virtual CatalogueUpdateResult SaveUpdatedNormative(IDbConnection db, Material normative, INormativeFacade facade, bool fromDefaultNode)
        {
            bool activateNormative;

            var existing = db.FirstOrDefault<GetMaterialIdDto>(@"MaterialId = {0} AND Version = {1}", normative.MaterialId, normative.Version);
            if (existing != null)
            {
                normative.Id = existing.Id;
                // Because the row has just been overwritten with the incoming DateIssued, the
                // maximum date can no longer exceed it unless another row is later.
                db.Update(normative, n => n.Id == normative.Id);
                activateNormative = ShouldActivateNormativeAfterUpdate(db, normative);
                DeleteNormativeCache(db, normative);
                this.EventLogger.LogMaterialUpdated(db, MaterialUpdateType.Replace, normative.Id);
            }
            else
            {
                activateNormative = ShouldActivateNormativeAfterUpdate(db, normative);
                if (fromDefaultNode)
                {
                    db.Insert(normative);
                    normative.Id = (int)db.GetLastInsertId();
                }
                else
                {
                    normative.Id = db.Select<GetMaterialUniqueIdDto>(@"MaterialId = {0} AND MaterialType = {1} ORDER BY DateIssued", normative.MaterialId, MaterialType.Normative.ToString()).Last().Id;
                }

                this.EventLogger.LogMaterialUpdated(db, MaterialUpdateType.Add, normative.Id);
            }

            if (activateNormative)
            {
                AddNormativeToBranches(db, normative);
            }
            AddNormativeToCache(db, facade);

            return null;
        }

        /// <summary>
        /// Same as SaveUpdatedCourse for Training rows, except that activation calls the shared
        /// rule directly instead of a virtual hook.
        /// </summary>
        protected virtual CatalogueUpdateResult SaveUpdatedTraining(IDbConnection db, Material training, bool fromDefaultNode)
        {
            MaterialUpdateType materialUpdateType;
            if (db.Count<Material>(m => m.MaterialId == training.MaterialId && m.MaterialType == MaterialType.Training) > 0)
            {
                materialUpdateType = MaterialUpdateType.Replace;
            }
            else
            {
                materialUpdateType = MaterialUpdateType.Add;
            }

            bool addToActiveBranches = ShouldActivateMaterialAfterUpdate(db, training);

            if (fromDefaultNode)
            {
                db.Insert(training);
                training.Id = (int)db.GetLastInsertId();
            }
            else
            {
                training.Id = db.Select<GetMaterialUniqueIdDto>(@"MaterialId = {0} AND MaterialType = {1} ORDER BY DateIssued", training.MaterialId, MaterialType.Training.ToString()).Last().Id;
            }

            if (addToActiveBranches)
            {
                AddTrainingToBranches(db, training);
            }

            this.EventLogger.LogMaterialUpdated(db, materialUpdateType, training.Id);

            return null;
        }

        /// <summary>
        /// Replays the default node's update results on this node: each package is reloaded by
        /// FileName and saved with fromDefaultNode false. No new Material row is written; the
        /// node's active entry is pointed at the latest row the default node stored. No validation
        /// or catalogue check is repeated, and with the shown SaveUpdatedCourse, which returns
        /// null, the returned list stays empty.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateCourses(IDbConnection db, IEnumerable<CatalogueUpdateResult> coursesUpdatedResultOfDefaultNode)
        {
            var coursesUpdateResult = new List<CatalogueUpdateResult>();

            foreach (var courseUpdatedResultOfDefaultNode in coursesUpdatedResultOfDefaultNode)
            {
                using (ICourseFacade facade = CoursesRepository.Load(courseUpdatedResultOfDefaultNode.FileName))
                {
                    var course = CreateCourse(facade);

                    var result = SaveUpdatedCourse(db, course, false);
                    if (result != null)
                    {
                        coursesUpdateResult.Add(result);
                    }
                }
            }
            return coursesUpdateResult;
        }

        /// <summary>
        /// First phase of a two-phase course update. It reads and checks every update package over
        /// a plain connection without a transaction, and writes nothing. A non-null materials set
        /// works as an allow-list that replaces the branch check; a null set falls back to
        /// CourseCanBeWiredWithCatalogue. Each package that passes becomes a MaterialUpdateState
        /// carrying the Material, Replace or Add, and the package name as filePath.
        /// </summary>
        public virtual (IEnumerable<MaterialUpdateState> materialStates, IEnumerable<CatalogueUpdateResult> results) FormUpdateCoursesData(HashSet<Guid> materials)
        {
            int currentActivationNumber = _activationNumberProvider.ActivationNumber;
            LinkedList<MaterialUpdateState> materialUpdateStates= new LinkedList<MaterialUpdateState>();
            LinkedList<CatalogueUpdateResult> coursesUpdateResult= new LinkedList<CatalogueUpdateResult> ();

            using (IDbConnection db = _factory.Create().OpenDbConnection())
            {

                foreach (var name in CoursesRepository.GetUpdateNames())
                {
                    using (ICourseFacade facade = CoursesRepository.Load(name))
                    {
                        if (facade == null)
                        {
                            coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                            continue;
                        }

                        if (facade.CourseInfo.Source != Calvanex.Courses.CourseSource.Commercial)
                        {
                            coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotCommercial));
                            continue;
                        }


                        var course = CreateCourse(facade);

                        var result = ValidateCourseForUpdate(db, currentActivationNumber, name, course);

                        if (result != null)
                        {
                            coursesUpdateResult.AddLast(result);
                            continue;
                        }

                        if (materials != null)
                        {
                            if (!materials.Contains(course.MaterialId))
                            {
                                coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                                continue;
                            }
                        }
                        else if (!CourseCanBeWiredWithCatalogue(db, course))
                        {
                            coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                            continue;
                        }
                        MaterialUpdateType materialUpdateType;
                        // Replace or Add is fixed here and carried in the state; the later save
                        // recomputes it on its own.
                        if (db.Count<Material>(m => m.MaterialId == course.MaterialId && m.MaterialType == MaterialType.Course) > 0)
                        {
                            materialUpdateType = MaterialUpdateType.Replace;
                        }
                        else
                        {
                            materialUpdateType = MaterialUpdateType.Add;
                        }
                        materialUpdateStates.AddLast(new MaterialUpdateState() { material = course, materialUpdateType = materialUpdateType, filePath = name });
                    }
                }
            }
            return (materialUpdateStates, coursesUpdateResult);
        }

        /// <summary>
        /// Same two-phase preparation for trainings, except that there is no Commercial filter,
        /// since CreateTraining always sets Commercial, and that validation calls the shared rule
        /// directly.
        /// </summary>
        public (IEnumerable<MaterialUpdateState> materialUpdateStates, IEnumerable<CatalogueUpdateResult> results) FormUpdateTrainingData(HashSet<Guid> materials)
        {
            int currentActivationNumber = _activationNumberProvider.ActivationNumber;

            LinkedList<MaterialUpdateState> materialUpdateStates= new LinkedList<MaterialUpdateState>();
            LinkedList<CatalogueUpdateResult> trainingsUpdateResult= new LinkedList<CatalogueUpdateResult> ();

            using (IDbConnection db = _factory.Create().OpenDbConnection())
            {

                foreach (var name in this.TrainingsRepository.GetUpdateNames())
                {
                    ITrainingFacade facade = TrainingsRepository.Load(name);

                    if (facade == null)
                    {
                        trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                        continue;
                    }
                    var training = this.CreateTraining(facade);

                    var result = ValidateMaterialForUpdate(db, currentActivationNumber, name, training);

                    if (result != null)
                    {
                        trainingsUpdateResult.AddLast(result);
                        continue;
                    }

                    if (materials != null)
                    {
                        if (!materials.Contains(training.MaterialId))
                        {
                            trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                            continue;
                        }
                    }
                    else if (!TrainingCanBeWiredWithCatalogue(db, training))
                    {
                        trainingsUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                        continue;
                    }


                    MaterialUpdateType materialUpdateType;
                    if (db.Count<Material>(m => m.MaterialId == training.MaterialId && m.MaterialType == MaterialType.Training) > 0)
                    {
                        materialUpdateType = MaterialUpdateType.Replace;
                    }
                    else
                    {
                        materialUpdateType = MaterialUpdateType.Add;
                    }
                    materialUpdateStates.AddLast(new MaterialUpdateState() { material = training, materialUpdateType = materialUpdateType, filePath = name });
                }
            }
            return (materialUpdateStates, trainingsUpdateResult);
        }

        /// <summary>
        /// Single-pass course update that runs inside the transaction opened by UpdateMaterials.
        /// Each package is loaded, filtered, validated and checked against the catalogue, then
        /// saved as a new row. The package is copied out of the update area only after the using
        /// block has disposed the facade.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateCourses(IDbConnection db, int currentActivationNumber)
        {
            var coursesUpdateResult = new LinkedList<CatalogueUpdateResult>();

            foreach (var name in CoursesRepository.GetUpdateNames())
            {
                Material course;
                CatalogueUpdateResult result;

                using (ICourseFacade facade = CoursesRepository.Load(name))
                {
                    if (facade == null)
                    {
                        coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                        continue;
                    }

                    if (facade.CourseInfo.Source != Calvanex.Courses.CourseSource.Commercial)
                    {
                        coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotCommercial));
                        continue;
                    }

                    course = CreateCourse(facade);

                    result = ValidateCourseForUpdate(db, currentActivationNumber, name, course);

                    if (result != null)
                    {
                        coursesUpdateResult.AddLast(result);
                        continue;
                    }

                    if (!CourseCanBeWiredWithCatalogue(db, course))
                    {
                        coursesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                        continue;
                    }

                    result = SaveUpdatedCourse(db, course, true);

                    if (result != null)
                    {
                        coursesUpdateResult.AddLast(result);
                        continue;
                    }
                }

                result = ManageUpdatedCourse(db, name, course);
                coursesUpdateResult.AddLast(result);
            }

            return coursesUpdateResult;
        }

        /// <summary>
        /// Replays the default node's normative results: each package is reloaded, and a row with
        /// the same version is overwritten or the latest row is reused, then the question cache is
        /// rebuilt. With the shown SaveUpdatedNormative, which returns null, nothing is added to
        /// the list.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateNormatives(IDbConnection db, IEnumerable<CatalogueUpdateResult> normativesUpdatedResultOfDefaultNode)
        {
            var normativesUpdateResult = new List<CatalogueUpdateResult>();

            foreach (var normativeUpdatedResultOfDefaultNode in normativesUpdatedResultOfDefaultNode)
            {
                using (INormativeFacade facade = NormativesRepository.Load(normativeUpdatedResultOfDefaultNode.FileName))
                {
                    var normative = CreateNormative(facade);

                    var result = SaveUpdatedNormative(db, normative, facade, false);

                    if (result != null)
                    {
                        normativesUpdateResult.Add(result);
                        continue;
                    }
                }
            }

            return normativesUpdateResult;
        }

        /// <summary>
        /// Single-pass normative update: validate, check the catalogue, then save with
        /// fromDefaultNode true while the facade is still open for the cache rebuild, and copy the
        /// package after disposal. Unlike courses, there is no Commercial filter.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateNormatives(IDbConnection db, int currentActivationNumber)
        {
            var normativesUpdateResult = new LinkedList<CatalogueUpdateResult>();

            foreach (var name in NormativesRepository.GetUpdateNames())
            {
                Material normative;
                CatalogueUpdateResult result;

                using (INormativeFacade facade = NormativesRepository.Load(name))
                {
                    if (facade == null)
                    {
                        normativesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                        continue;
                    }

                    normative = CreateNormative(facade);

                    result = ValidateNormativeForUpdate(db, currentActivationNumber, name, normative);

                    if (result != null)
                    {
                        normativesUpdateResult.AddLast(result);
                        continue;
                    }

                    if (!NormativeCanBeWiredWithCatalogue(db, normative))
                    {
                        normativesUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                        continue;
                    }

                    result = SaveUpdatedNormative(db, normative, facade, true);
                    if (result != null)
                    {
                        normativesUpdateResult.AddLast(result);
                        continue;
                    }
                }

                result = ManageUpdatedNormative(db, name, normative);
                normativesUpdateResult.AddLast(result);
            }

            return normativesUpdateResult;
        }

        /// <summary>
        /// Replays the default node's training results through SaveUpdatedTraining with
        /// fromDefaultNode false, so no new rows are inserted. Loaded trainings are not checked for
        /// null here.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateTrainings(IDbConnection db, IEnumerable<CatalogueUpdateResult> trainingsUpdatedResultOfDefaultNode)
        {
            var trainingsUpdateResult = new List<CatalogueUpdateResult>();

            foreach (var trainingUpdatedResultOfDefaultNode in trainingsUpdatedResultOfDefaultNode)
            {
                var facade = this.TrainingsRepository.Load(trainingUpdatedResultOfDefaultNode.FileName);
                var training = this.CreateTraining(facade);

                var result = this.SaveUpdatedTraining(db, training, false);
                if (result != null)
                {
                    trainingsUpdateResult.Add(result);
                }
            }

            return trainingsUpdateResult;
        }

        /// <summary>
        /// Single-pass training update in the same order as for courses: validate, check the
        /// catalogue, insert and link, then copy the package with ManageUpdateTraining.
        /// </summary>
        protected virtual IEnumerable<CatalogueUpdateResult> UpdateTrainings(IDbConnection db, int currentActivationNumber)
        {
            var trainingUpdateResult = new LinkedList<CatalogueUpdateResult>();

            foreach (var name in this.TrainingsRepository.GetUpdateNames())
            {
                ITrainingFacade facade = TrainingsRepository.Load(name);

                if (facade == null)
                {
                    trainingUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Error, CatalogueItemUpdateStates.ErrorFailedToLoad));
                    continue;
                }
                var training = this.CreateTraining(facade);

                var result = ValidateMaterialForUpdate(db, currentActivationNumber, name, training);

                if (result != null)
                {
                    trainingUpdateResult.AddLast(result);
                    continue;
                }
                else if (!TrainingCanBeWiredWithCatalogue(db, training))
                {
                    trainingUpdateResult.AddLast(new CatalogueUpdateResult(name, CatalogueUpdateItemState.Skipped, CatalogueItemUpdateStates.SkippedNotInCatalogue));
                    continue;
                }

                result = SaveUpdatedTraining(db, training, true);
                if (result != null)
                {
                    trainingUpdateResult.AddLast(result);
                    continue;
                }

                result = ManageUpdateTraining(db, name, training);
                trainingUpdateResult.AddLast(result);
            }

            return trainingUpdateResult;
        }

        /// <summary>
        /// Turns an input container node into a Branch row under the given parent (null for a
        /// root), recording this node as its creator; the row id is assigned only on insert.
        /// </summary>
        protected virtual Branch CreateContainerBranch(ContainerBranch from, int? parentId)
        {
            return new Branch
            {
                CatalogueType = from.CatalogueType,
                Order = from.Order,
                ParentId = parentId,
                Name = from.Name,
                Origin = from.Origin,
                Type = BranchType.ContainerBranch,
                UniqueId = from.UniqueId,
                UserMaterialBranchCreatorNodeId = Node.Id
            };
        }

        /// <summary>
        /// Same as CreateContainerBranch, plus the material area and code; MaterialBranch rows are
        /// leaves.
        /// </summary>
        protected virtual Branch CreateMaterialBranch(MaterialBranch from, int? parentId)
        {
            return new Branch
            {
                CatalogueType = from.CatalogueType,
                Order = from.Order,
                ParentId = parentId,
                Name = from.Name,
                MaterialBranchArea = from.Area,
                MaterialBranchCode = from.Code,
                Origin = from.Origin,
                Type = BranchType.MaterialBranch,
                UniqueId = from.UniqueId,
                UserMaterialBranchCreatorNodeId = this.Node.Id
            };
        }

        /// <summary>
        /// Inserts leaf branches under one parent. Duplicates sharing a UniqueId are dropped by the
        /// comparer; Distinct keeps the first occurrence. A branch whose type the helper reports as
        /// different throws InvalidOperationException partway through the loop, so the caller's
        /// Commit is never reached.
        /// </summary>
        protected virtual void PopulateMaterialBranches(IDbConnection db, MaterialBranch[] branches, MaterialType type, int? parentId)
        {
            foreach (var branch in branches.Distinct(new DistinctByUniqueIdMaterialBranchEqualityComparer()))
            {
                if (!MaterialTypeHelper.IsSameCatalogueTypes(type, branch.CatalogueType))
                {
                    throw new InvalidOperationException("branches should only contain elements of the same CatalogueType");
                }

                Branch materialBranch = this.CreateMaterialBranch(branch, parentId);

                db.Insert(materialBranch);
            }
        }

        /// <summary>
        /// Inserts the tree depth-first: each container gets its database id right after its
        /// insert, and that id becomes the parent of its subnodes. The children of a container must
        /// be all containers or contain none at all. Two container children plus one material child
        /// gives 2 != 3 and throws. A container with no container children has its MaterialBranch
        /// children inserted.
        /// </summary>
        protected virtual void PopulateContainerBranches(IDbConnection db, ContainerBranch[] branches, MaterialType type, int? parentId)
        {
            foreach (var branch in branches)
            {
                if (!MaterialTypeHelper.IsSameCatalogueTypes(type, branch.CatalogueType))
                {
                    throw new InvalidOperationException("branches should only contain elements of the same CatalogueType");
                }

                var containerBranch = this.CreateContainerBranch(branch, parentId);

                db.Insert(containerBranch);

                var id = (int)db.GetLastInsertId();

                var containerSubNodes = branch.SubNodes.OfType<ContainerBranch>().ToArray();
                if (containerSubNodes.Length > 0)
                {
                    if (containerSubNodes.Length != branch.SubNodes.Count)
                    {
                        throw new InvalidOperationException("Catalogue branch can't contain both Containe and Material subbranches");
                    }

                    PopulateContainerBranches(db, containerSubNodes, type, id);
                }
                else
                {
                    var materialSubNodes = branch.SubNodes.OfType<MaterialBranch>().ToArray();
                    if (materialSubNodes.Length > 0)
                    {
                        this.PopulateMaterialBranches(db, materialSubNodes, type, id);
                    }
                }
            }
        }

        /// <summary>
        /// Актуализировать начальные ветки каталога
        /// </summary>
        /// <param name="db"></param>
        protected virtual void ActualizeInitialBranches(IDbConnection db)
        {
            // Collects the unique ids of the non-commercial branches already stored, so the
            // predefined personal branches are inserted only if missing. Running this twice
            // therefore adds them once.
            var uniqueIds = db.Select<ContainerBranchUidDto>(@"Origin != {0}", CourseSource.Commercial).Select(b => b.UniqueId).ToList();

            var branchesToAdd = new LinkedList<ContainerBranch>();
            if (!uniqueIds.Contains(PredefinedCatalogueBranchesProvider.PersonalBranch.UniqueId))
            {
                branchesToAdd.AddLast(PredefinedCatalogueBranchesProvider.PersonalBranch);
            }

            if (!uniqueIds.Contains(PredefinedCatalogueBranchesProvider.PersonalNormativeBranch.UniqueId))
            {
                branchesToAdd.AddLast(PredefinedCatalogueBranchesProvider.PersonalNormativeBranch);
            }

            if (branchesToAdd.Any())
            {
                // Both personal branches are inserted as roots and validated against the Course
                // type.
                PopulateContainerBranches(db, branchesToAdd.ToArray(), MaterialType.Course, null);
            }
        }

        /// <summary>
        /// Creates only the predefined personal branches, in their own serializable transaction;
        /// the connection is created unopened and opened explicitly.
        /// </summary>
        public void InitializePredefinedBranches()
        {
            IDbConnectionFactory factory = this._factory.Create();
            using (IDbConnection db = factory.CreateDbConnection())
            {
                db.Open();

                using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
                {
                    ActualizeInitialBranches(db);
                    tran.Commit();
                }
            }
        }

        /// <summary>
        /// Replaces the commercial part of one catalogue type with the given tree, within a single
        /// serializable transaction. The type is taken from the first branch. The method rejects a
        /// null catalogue, a branch list with no non-null element, and a list in which every branch
        /// has a parent; a single root is enough to pass. It always returns true, and failures
        /// surface as exceptions.
        /// </summary>
        public bool ActualizeCatalogue(Calvanex.Domain.Catalogue.Entities.Catalogue cat, bool needToRemoveOldTraingBranches)
        {
            if(cat == null) 
            {
                throw new ArgumentNullException(nameof(cat));
            }

            if(!cat.Branches.Any(b => b != null))
            {
                throw new ArgumentException("Branches should contain at least one not null element");
            }

            if(cat.Branches.All(b => b.Parent != null))
            {
                throw new InvalidOperationException("Only parent nodes should be provided");
            }

            IDbConnectionFactory factory = this._factory.Create();
            var searchCatalogueType = cat.Branches.First().CatalogueType;
            using (IDbConnection db = factory.OpenDbConnection())
                using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
                {
                    if(needToRemoveOldTraingBranches)
                    {
                        // ParentId is cleared on exactly the rows about to be deleted, so the
                        // delete never removes a parent while a child still points at it. The flag
                        // also removes commercial Training branches.
                        db.Update<Branch>(new BranchParentIdDto(){ ParentId = null }, b => b.Origin == CourseSource.Commercial && (b.CatalogueType == searchCatalogueType || b.CatalogueType == MaterialType.Training));
                        db.Delete<Branch>(b => b.Origin == CourseSource.Commercial && (b.CatalogueType == searchCatalogueType || b.CatalogueType == MaterialType.Training));
                    }
                    else
                    {
                        db.Update<Branch>(new BranchParentIdDto(){ ParentId = null }, b => b.Origin == CourseSource.Commercial && b.CatalogueType == searchCatalogueType);
                        db.Delete<Branch>(b => b.Origin == CourseSource.Commercial && b.CatalogueType == searchCatalogueType);
                    }

                    // After the rebuild, the predefined personal branches are restored if missing,
                    // and the catalogue's hash and timestamp are logged in the same transaction.
                    this.PopulateContainerBranches(db, cat.Branches, searchCatalogueType, null);
                    this.ActualizeInitialBranches(db);
                    this.EventLogger.LogCatalogueUpdated(db, searchCatalogueType, cat.Hash, cat.Timestamp);

                    tran.Commit();
                }

            return true;
        }

        /// <summary>
        /// With the default node's results, their packages are replayed; without them, a full
        /// validated update pass runs. The lambda ignores the activation number that
        /// UpdateMaterials supplies.
        /// </summary>
        public CatalogueUpdateResult[] UpdateCourses(IEnumerable<CatalogueUpdateResult> coursesUpdatedResultOfDefaultNode = null)
        {
            if (coursesUpdatedResultOfDefaultNode != null)
            {
                return UpdateMaterials((db, i) => this.UpdateCourses(db, coursesUpdatedResultOfDefaultNode));
            }
            else
            {
                return UpdateMaterials(UpdateCourses);
            }
        }

        /// <summary>
        /// Same choice between a replay and a full pass, for normatives.
        /// </summary>
        public CatalogueUpdateResult[] UpdateNormatives(IEnumerable<CatalogueUpdateResult> normativesUpdatedResultOfDefaultNode = null)
        {
            if (normativesUpdatedResultOfDefaultNode != null)
            {
                return UpdateMaterials((db, i) => this.UpdateNormatives(db, normativesUpdatedResultOfDefaultNode));
            }
            else
            {
                return UpdateMaterials(UpdateNormatives);
            }
        }

        /// <summary>
        /// Same choice between a replay and a full pass, for trainings.
        /// </summary>
        public CatalogueUpdateResult[] UpdateTrainings(IEnumerable<CatalogueUpdateResult> trainingsUpdatedResultOfDefaultNode = null)
        {
            if (trainingsUpdatedResultOfDefaultNode != null)
            {
                return UpdateMaterials((db, i) => this.UpdateTrainings(db, trainingsUpdatedResultOfDefaultNode));
            }
            else
            {
                return UpdateMaterials(this.UpdateTrainings);
            }
        }

        /// <summary>
        /// Second phase of the two-phase course update, applying states built by
        /// FormUpdateCoursesData in one transaction. The copy runs with ignoreBadResult set, so a
        /// false copy result still counts as success. The row is saved only when the copy did not
        /// fail and a file exists at filePath.
        /// </summary>
        public LinkedList<CatalogueUpdateResult> UpdateCourses(IEnumerable<MaterialUpdateState> materialUpdateStates, string userLoginRequestUpdate, bool calledWithMaterialSource)
        {
            var retval = UpdateMaterials(materialUpdateStates,
                (db, filePath, material) =>
                {
                    var result = ManageUpdatedCourse(db, filePath, material, true);

                    if (result.State != CatalogueUpdateItemState.Error && File.Exists(filePath))
                    {
                        SaveUpdatedCourse(db, material, true);
                    }

                    return result;
                }
            );

            // The summary event is recorded after the transaction has committed, and whenever any
            // states were passed in, even if some of them ended in Error. calledWithMaterialSource
            // selects the primary-install event type instead of the update type.
            if (materialUpdateStates.Any())
            {
                SystemEventType systemEventType = SystemEventType.UpdateCourse;
                if (calledWithMaterialSource)
                {
                    systemEventType = SystemEventType.PrimaryInstallCommercialCourse;
                }

                var e = new Calvanex.Domain.Catalogue.Entities.SystemEvent
                {
                    Type = systemEventType,
                    Name = materialUpdateStates
                    .Select(x => x.material.Code + " " + x.material.Name)
                    .Aggregate((first, second) => first + "#***#" + second),
                    Login = userLoginRequestUpdate,
                    NodeId = PContext.ExecutingModule.Context.NodeData.Id,
                    IpAddress = String.Empty,
                    TimeStamp = DateTime.Now
                };

                _systemEventRepository.Add(e);
            }

            return retval;
        }

        /// <summary>
        /// Second phase for trainings: as for courses, but the row is saved after any non-Error
        /// copy without a file check, and no SystemEvent is recorded.
        /// </summary>
        public LinkedList<CatalogueUpdateResult> UpdateTrainings(IEnumerable<MaterialUpdateState> materialUpdateStates)
        {
            var trainingsUpdateResult= new LinkedList<CatalogueUpdateResult>();
            using (IDbConnection db = _factory.Create().OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
            {
                foreach(var materialUpdateState in materialUpdateStates)
                {
                    var result = ManageUpdateTraining(db, materialUpdateState.filePath, materialUpdateState.material, true);
                    if (result.State != CatalogueUpdateItemState.Error)
                    {
                        SaveUpdatedTraining(db, materialUpdateState.material, true);
                    }
                    trainingsUpdateResult.AddLast(result);
                }
                tran.Commit();
            }

            return trainingsUpdateResult;
        }

        /// <summary>
        /// Applies a batch of states in one serializable transaction and commits only after every
        /// state has been processed; an exception from update ends the batch before Commit. Results
        /// keep the order of the input states.
        /// </summary>
        private LinkedList<CatalogueUpdateResult> UpdateMaterials(IEnumerable<MaterialUpdateState> materialUpdateStates, Func<IDbConnection, string, Material, CatalogueUpdateResult> update)
        {
            var retval = new LinkedList<CatalogueUpdateResult>();
            using (IDbConnection db = _factory.Create().OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
            {
                foreach(var materialUpdateState in materialUpdateStates)
                {
                    var result = update(db, materialUpdateState.filePath, materialUpdateState.material);
                    retval.AddLast(result);
                }
                tran.Commit();
            }
            return retval;
        }

        /// <summary>
        /// The activation number is read once, so every package in a pass is checked against the
        /// same bound. ToArray runs before Commit, so any lazily produced results are evaluated
        /// while the transaction and connection are still open.
        /// </summary>
        private CatalogueUpdateResult[] UpdateMaterials(Func<IDbConnection, int, IEnumerable<CatalogueUpdateResult>> update)
        {
            int currentActivationNumber = this._activationNumberProvider.ActivationNumber;
            CatalogueUpdateResult[] retval;
            using (IDbConnection db = _factory.Create().OpenDbConnection())
            using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
            {
                retval = update(db, currentActivationNumber).ToArray();
                tran.Commit();
            }
            return retval;
        }
        /// <summary>
        /// MaterialType is treated as flags: each set flag runs its initializer in the fixed order
        /// course, normative, training, all in one transaction. Course|Training, for example, gives
        /// the course results followed by the training results in one flattened array. None returns
        /// an empty array without opening a connection.
        /// </summary>
        public CatalogueUpdateResult[] InitializeMaterials(MaterialType types, bool provideOnly)
        {
            if (types.Equals(MaterialType.None))
            {
                return new CatalogueUpdateResult[0];
            }

            var coursesUpdateResult = new LinkedList<IEnumerable<CatalogueUpdateResult>>();
            using (IDbConnection db = _factory.Create().CreateDbConnection())
            {

                db.Open();
                using (IDbTransaction tran = db.OpenTransaction(IsolationLevel.Serializable))
                {
                    if (types.HasFlag(MaterialType.Course))
                    {
                        coursesUpdateResult.AddLast(InitializeCourses(db, provideOnly));
                    }

                    if (types.HasFlag(MaterialType.Normative))
                    {
                        coursesUpdateResult.AddLast(InitializeNormatives(db, provideOnly));
                    }

                    if (types.HasFlag(MaterialType.Training))
                    {
                        coursesUpdateResult.AddLast(this.InitializeTrainings(db, provideOnly));
                    }

                    tran.Commit();
                }
            }

            return coursesUpdateResult.SelectMany(r => r).ToArray();
        }
    }
}
