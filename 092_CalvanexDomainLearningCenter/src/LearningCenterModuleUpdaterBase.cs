/*
 * Applies material and catalogue updates for the learning-center module, then stamps the update
 * time in the base configuration. On the default node, MakeUpdates reads material ids from the
 * course catalogue file and builds course and training update plans. It then checks subscription
 * seats, actualizes the catalogues from the update files, applies the plans and writes the
 * successful results to XML files in the platform update folder. Any other node reads those XML
 * files and replays them through the catalogue manager. Both paths then refresh additional events
 * for each collected material id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using System.Web.UI;
using System.Xml.Serialization;
using log4net;
using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Cluster.Local;
using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Security;
using Calvanex.Domain.Common.Services;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.LearningCenter.Cluster;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.Overrides;
using Calvanex.Reporting.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto;
using Calvanex.Domain.Catalogue.OrmLite.GlobalStorage;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// Implements IModuleUpdater; the parameterless Update depends on UnitOfWorkFactory and
    /// SessionManager being set before it is called.
    /// </summary>
    public class LearningCenterModuleUpdaterBase : IModuleUpdater
    {
        /// <summary>
        /// Arguments are the state, the file name and the message, e.g. Error, a.xml and bad format
        /// give "[Error] a.xml\n\tbad format\n".
        /// </summary>
        private const string CatalogueUpdateResultFormat = "[{0}] {1}\n\t{2}\n";

        private readonly ICatalogueSerializer _catalogueSerializer;
        private readonly JALNOTIX.Core.Data.IRepository<AdditionalEvent, int> _additionalEventsRepository;
        /// <summary>
        /// Defaults to the platform update folder; the parameterless Update compares against that
        /// folder to decide whether a material source was given.
        /// </summary>
        protected readonly string _materialsSourse = PlatformPaths.Default.Update;
        private readonly IDisconnectedActualizeEventsService _actualizeEventsService;
        private readonly ICatalogueManager _catalogueManager;
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly IModuleContext _moduleContext;
        private readonly IEmptySlotsBySubscriptionService _emptySlotsBySubscriptionService;
        private readonly INativeDbConnection _nativeDbConnection;

        /// <summary>
        /// Only catalogueManager, catalogueSerializer and emptySlotsBySubscriptionService are
        /// checked; the other dependencies are stored as given, and MakeUpdates skips refreshing
        /// additional events when the events service or repository is null.
        /// </summary>
        public LearningCenterModuleUpdaterBase(ICatalogueManager catalogueManager
            , ICatalogueSerializer catalogueSerializer 
            , JALNOTIX.Core.Data.IRepository<AdditionalEvent, int> additionalEventsRepository
            , IDisconnectedActualizeEventsService actualizeEventsService
            , IRepositoryFactory repositoryFactory
            , IModuleContext moduleContext, IEmptySlotsBySubscriptionService emptySlotsBySubscriptionService
            , INativeDbConnection nativeDbConnection
            , string materialsSourse = null)
        {
            if (catalogueManager == null)
            {
                throw new ArgumentNullException("catalogueManager");
            }

            if (catalogueSerializer == null)
            {
                throw new ArgumentNullException("catalogueSerializer");
            }

            if (emptySlotsBySubscriptionService == null)
            {
                throw new ArgumentNullException("emptySlotsBySubscriptionService");
            }

            _catalogueManager = catalogueManager;
            _catalogueSerializer = catalogueSerializer;
            _additionalEventsRepository = additionalEventsRepository;
            _actualizeEventsService = actualizeEventsService;
            _repositoryFactory = repositoryFactory;
            _moduleContext = moduleContext;
            _emptySlotsBySubscriptionService = emptySlotsBySubscriptionService;
            _nativeDbConnection = nativeDbConnection;
            // A null or empty source keeps the platform update folder default.
            if (!string.IsNullOrEmpty(materialsSourse))
            {
                _materialsSourse = materialsSourse;
            }
        }

        /// <summary>
        /// Error results log as errors. Skipped and Warning results log as warnings. Every
        /// other state logs as info.
        /// </summary>
        protected virtual void LogResult(ILog log, CatalogueUpdateResult result)
        {
            if (result.State == CatalogueUpdateItemState.Error)
            {
                log.ErrorFormat(CatalogueUpdateResultFormat, result.State, result.FileName, result.Message);
            }
            else if (result.State == CatalogueUpdateItemState.Skipped ||
                     result.State == CatalogueUpdateItemState.Warning)
            {
                log.WarnFormat(CatalogueUpdateResultFormat, result.State, result.FileName, result.Message);
            }
            else
            {
                log.InfoFormat(CatalogueUpdateResultFormat, result.State, result.FileName, result.Message);
            }
        }

        /// <summary>
        /// Returns true when either XML catalogue actualization reports a change; the JSON
        /// catalogue step never affects the result.
        /// </summary>
        protected virtual bool UpdateCatalogue(ILog log, bool calledWithMaterialSourse)
        {
            bool result = false;

            string coursesFile = Path.Combine(_materialsSourse, CalvanexPaths.Default.CoursesCatalogueUpdateFileName);
            string normativesFile = Path.Combine(_materialsSourse, CalvanexPaths.Default.NormativesCatalogueUpdateFileName);
            var catalogJsonFile = Path.Combine(_materialsSourse, CalvanexPaths.Default.CatalogJsonUpdateFileName);

            // A missing update file skips that catalogue, and a file that deserializes to null is
            // left in place.
            if (File.Exists(coursesFile))
            {
                Calvanex.Domain.Catalogue.Entities.Catalogue xmlCatalogue = null;

                using (FileStream stream = File.OpenRead(coursesFile))
                {
                    xmlCatalogue = _catalogueSerializer.Deserialize(stream);
                }

                if (xmlCatalogue != null)
                {
                    // Only the courses catalogue removes the displaced training branches.
                    // Normatives are actualized without.
                    bool courseCatalogUpdated = _catalogueManager.ActualizeCatalogue(xmlCatalogue, true);
                    if (courseCatalogUpdated)
                    {
                        // File.Move throws when the destination exists, so the old init file is
                        // deleted first.
                        if (File.Exists(CalvanexPaths.Default.CoursesCatalogueInitFile))
                        {
                            File.Delete(CalvanexPaths.Default.CoursesCatalogueInitFile);
                        }

                        // The update file replaces the init file only after a successful
                        // actualization, so an unchanged catalogue's file stays in the materials
                        // source.
                        File.Move(coursesFile, CalvanexPaths.Default.CoursesCatalogueInitFile);

                        log.Info("Courses catalogue updated");
                    }
                    else
                    {
                        log.Info("Courses catalogue wasn't updated");
                    }

                    // OR-accumulated, so one changed catalogue makes the whole call return true.
                    result |= courseCatalogUpdated;
                }
            }

            if (File.Exists(normativesFile))
            {
                Calvanex.Domain.Catalogue.Entities.Catalogue xmlCatalogue = null;

                using (FileStream stream = File.OpenRead(normativesFile))
                {
                    xmlCatalogue = _catalogueSerializer.Deserialize(stream);
                }

                if (xmlCatalogue != null)
                {
                    bool normativeCatalogUpdated = _catalogueManager.ActualizeCatalogue(xmlCatalogue, false);
                    if (normativeCatalogUpdated)
                    {
                        if (File.Exists(CalvanexPaths.Default.NormativesCatalogueInitFile))
                        {
                            File.Delete(CalvanexPaths.Default.NormativesCatalogueInitFile);
                        }

                        File.Move(normativesFile, CalvanexPaths.Default.NormativesCatalogueInitFile);

                        log.Info("Normatives catalogue updated");
                    }
                    else
                    {
                        log.Info("Normatives catalogue wasn't updated");
                    }

                    result |= normativeCatalogUpdated;
                }
            }

            // The JSON catalogue is not parsed; it is moved to its init location, and a record is
            // written through a MySQL OrmLite storage holding the file name, the current time and
            // UpdateStarted false.
            if (File.Exists(catalogJsonFile))
            {
                if (File.Exists(CalvanexPaths.Default.CatalogJsonInitFile))
                {
                    File.Delete(CalvanexPaths.Default.CatalogJsonInitFile);
                }

                File.Move(catalogJsonFile, CalvanexPaths.Default.CatalogJsonInitFile);

                var storage = new OrmLiteJsonStorage(DbConnectionFactoryFactoryResolver.ResolveBy(ModuleDatabaseProvider.MySql).Create());
                storage.Set(new CatalogueFileInfo() { FileName = CalvanexPaths.Default.CatalogJsonUpdateFileName, LastUpdate = DateTime.Now, UpdateStarted = false });
            }
            

            return result;
        }

        protected virtual void MakeUpdates(ILog log, bool calledWithMaterialSourse, string userLoginRequestUpdate)
        {
            // The three success files sit under the platform update folder rather than the
            // materials source, because the default node writes them there and every other node
            // reads the same paths.
            string fileWithSuccessCoursesUpdated = Path.Combine(PlatformPaths.Default.Update, "success_updated_courses.xml");
            string fileWithSuccessNormativesUpdated = Path.Combine(PlatformPaths.Default.Update, "success_updated_normative.xml");
            string fileWithSuccessTrainingsUpdated = Path.Combine(PlatformPaths.Default.Update, "success_updated_training.xml");

            var materialIds = new List<Guid>();

            // Node identity decides the role: the default node computes, applies and records
            // updates, while any other node only replays the default node's recorded results.
            if (_moduleContext.NodeData.Name == Platform.DefaultNode.Name)
            {
                       var materialGuids = GetMaterialsFromCatalogeFile();
                        // Both plans come from the same material id set; each returns update
                        // states, which are applied later, and results, which are only logged.
                        var (updateStatesCourses, resultsCourses) = _catalogueManager.FormUpdateCoursesData(materialGuids);
                        var (updateStatesTrainings, resultsTrainings) = _catalogueManager.FormUpdateTrainingData(materialGuids);

                        // Only Add entries count; e.g. 2 added courses and 0 added trainings give
                        // 2 and 0, and since one count is nonzero the seat check can run.
                        var countCourses = updateStatesCourses.Where(x => x.materialUpdateType == MaterialUpdateType.Add).Count();
                        var countTrainings = updateStatesTrainings.Where(x => x.materialUpdateType == MaterialUpdateType.Add).Count();

                        // The seat check runs only when called with a material source and at least
                        // one course or training is newly added.
                        if ((countCourses!= 0| countTrainings!=0) && calledWithMaterialSourse)
                        {
                            // Codes of all added courses followed by all added trainings go to the
                            // seat service as one sequence.
                            var ids = updateStatesCourses.Where(x => x.materialUpdateType == MaterialUpdateType.Add).Select(x => x.material.Code).Concat(updateStatesTrainings.Where(x => x.materialUpdateType == MaterialUpdateType.Add).Select(x => x.material.Code));

                            // A negative slot count ends the whole update with an exception before
                            // any catalogue file is moved or any plan applied.
                            if (_emptySlotsBySubscriptionService.GetEmptySlotsCount(ids) < 0)
                            {
                                throw new CoursesLimitOverflowException();
                            };
                        }

                      

                        // Catalogues are actualized after the plans were built from the course
                        // catalogue file and before the plans are applied.
                        UpdateCatalogue(log, calledWithMaterialSourse);
                        // Courses receive the requesting user's login and the material-source
                        // flag; trainings receive neither.
                        materialIds.AddRange(
                            UpdateMaterialWithXmlSerializationResults(
                                MaterialType.Course,
                                fileWithSuccessCoursesUpdated,
                                log, 
                                resultsCourses,
                                updateStatesCourses,
                                calledWithMaterialSourse,
                                userLoginRequestUpdate));
                        materialIds.AddRange(
                            UpdateMaterialWithXmlSerializationResults(
                                MaterialType.Training,
                                fileWithSuccessTrainingsUpdated,
                                log,
                                resultsTrainings,
                                updateStatesTrainings,
                                calledWithMaterialSourse));
                        // Normatives are updated without a precomputed plan, and their material
                        // ids are not collected for event refresh.
                        UpdateMaterialWithXmlSerializationResults(MaterialType.Normative, fileWithSuccessNormativesUpdated, log);
            }
            else
            {
                // A missing results file makes the catalogue manager receive null instead of a
                // result list.
                materialIds.AddRange(
                    UpdateMaterialUsingUpdatedResultsOfDefaultNode(
                        MaterialType.Course,
                        fileWithSuccessCoursesUpdated,
                        log));
                UpdateMaterialUsingUpdatedResultsOfDefaultNode(
                    MaterialType.Normative,
                    fileWithSuccessNormativesUpdated,
                    log);
                materialIds.AddRange(
                    UpdateMaterialUsingUpdatedResultsOfDefaultNode(
                        MaterialType.Training,
                        fileWithSuccessTrainingsUpdated,
                        log));
            }

            // Without either dependency the method ends after the material updates, and no
            // additional events are refreshed.
            if (_actualizeEventsService == null || _additionalEventsRepository == null)
            {
                return;
            }

            // The type and settings filter runs in the repository query, while Settings is read
            // only after AsEnumerable, in memory; Distinct applies to these ids only, so ids
            // already collected may repeat.
            materialIds.AddRange(
                _additionalEventsRepository.
                    Where(e => e.Type == AdditionalEventType.Prepare && e.JsonSettings != null && e.JsonSettings.Trim() != "")
                    .AsEnumerable()
                    .Select(e => e.Settings.PrepareMaterialId)
                    .Where(e => e.HasValue)
                    .Select(e => e.Value)
                    .Distinct()
            );

            // Побуферна обробка подій внаслідок можливості нестабільних розривів коннекта до бд
            foreach (var id in materialIds)
            {
                // Each id gets its own try, so a failure is logged as a warning and the loop moves
                // on to the next id.
                try
                {
                    _actualizeEventsService.UpdateAdditionalEventsUsingSelfConnection(id, _moduleContext.NodeData.Name);
                }
                catch(Exception ex)
                {
                    log.WarnFormat("Failed to process update material:\n {0}", ex);
                }
            }
        }
        

        /// <summary>
        /// Deserializes the default node's success list when the file exists, passes it or null to
        /// UpdateMaterial, and returns the ids of Success results; ToList makes the update and its
        /// logging run now, even when the caller discards the ids.
        /// </summary>
        private IEnumerable<Guid> UpdateMaterialUsingUpdatedResultsOfDefaultNode(MaterialType materialType
            , string materialUpdatedResultFilename, ILog log)
        {
            IList<CatalogueUpdateResult> materialUpdatedResult = null;

            if (File.Exists(materialUpdatedResultFilename))
            {
                // The file holds the List of CatalogueUpdateResult written by the default node's
                // serialization step.
                XmlSerializer serializer = new XmlSerializer(typeof(List<CatalogueUpdateResult>));
                using (FileStream stream = new FileStream(materialUpdatedResultFilename, FileMode.Open))
                {
                    materialUpdatedResult = (List<CatalogueUpdateResult>)serializer.Deserialize(stream);
                }
            }

            return UpdateMaterial(materialType, log, materialUpdatedResult)
                .Where(r => r.State == CatalogueUpdateItemState.Success)
                .Select(r => r.MaterialId)
                .ToList();
        }

        /// <summary>
        /// Any type other than Course or Training goes to UpdateNormatives; every result is logged
        /// before the array is returned.
        /// </summary>
        private IEnumerable<CatalogueUpdateResult> UpdateMaterial(MaterialType materialType, ILog log,
            IEnumerable<CatalogueUpdateResult> materialUpdatedResultOfDefaultNode = null)
        {
            CatalogueUpdateResult[] updateResults;

            switch (materialType)
            {
                case MaterialType.Course:
                    updateResults = _catalogueManager.UpdateCourses(materialUpdatedResultOfDefaultNode);
                    break;
                case MaterialType.Training:
                    updateResults = _catalogueManager.UpdateTrainings(materialUpdatedResultOfDefaultNode);
                    break;
                default:
                    updateResults = _catalogueManager.UpdateNormatives(materialUpdatedResultOfDefaultNode);
                    break;
            }

            foreach (var result in updateResults)
            {
                LogResult(log, result);
            }

            return updateResults;
        }

        /// <summary>
        /// Applies updates with no default-node results, keeps only Success results and overwrites
        /// the given file with them, since FileMode.Create truncates an existing file.
        /// </summary>
        private void UpdateMaterialWithXmlSerializationResults(
            MaterialType materialType,
            string fileWithSuccessMaterialsUpdated,
            ILog log)
        {
            var updateResults = UpdateMaterial(materialType, log)
                .Where(r => r.State == CatalogueUpdateItemState.Success)
                .ToList();

            XmlSerializer serializer = new XmlSerializer(typeof(List<CatalogueUpdateResult>));

            using (FileStream stream = new FileStream(fileWithSuccessMaterialsUpdated, FileMode.Create))
            {
                serializer.Serialize(stream, updateResults);
            }
        }

        /// <summary>
        /// Logs the plan's precomputed results first, then applies the plan for courses or
        /// trainings, logs those results and overwrites the success file with the Success entries
        /// only.
        /// </summary>
        private IEnumerable<Guid> UpdateMaterialWithXmlSerializationResults(MaterialType materialType,
            string fileWithSuccessMaterialsUpdated,
            ILog log,
            IEnumerable<CatalogueUpdateResult> catalogueUpdateResults,
            IEnumerable<MaterialUpdateState> materialUpdateStates,
            bool calledWithMaterialSource,
            string userLoginRequestUpdate = null)
        {
            LinkedList<CatalogueUpdateResult> updateResults = null;

            switch (materialType)
            {
                case MaterialType.Course:
                    updateResults = _catalogueManager.UpdateCourses(materialUpdateStates, userLoginRequestUpdate, calledWithMaterialSource);
                    break;
                case MaterialType.Training:
                    updateResults = _catalogueManager.UpdateTrainings(materialUpdateStates);
                    break;
            }
            
            foreach (var result in catalogueUpdateResults)
            {
                LogResult(log, result);
            }

            if (updateResults != null)
            {
                foreach (var result in updateResults)
                {
                    LogResult(log, result);
                }
                var updateResultsToSerialize = updateResults.Where(r => r.State == CatalogueUpdateItemState.Success).ToList();

                XmlSerializer serializer = new XmlSerializer(typeof(List<CatalogueUpdateResult>));

                using (FileStream stream = new FileStream(fileWithSuccessMaterialsUpdated, FileMode.Create))
                {
                    serializer.Serialize(stream, updateResultsToSerialize);
                }
            }


            // These ids feed the additional-event refresh in MakeUpdates.
            return updateResults.Where(r => r.State == CatalogueUpdateItemState.Success).Select(r => r.MaterialId).ToList();
        }

        /// <summary>
        /// The module's own unit-of-work factory and session manager, handed in by
        /// LearningCenterModule.GetUpdater for the parameterless IModuleUpdater.Update.
        /// </summary>
        public IUnitOfWorkFactory UnitOfWorkFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Updates from the updater's materials source; a source other than the platform update
        /// folder counts as called with a material source. No user requested it.
        /// </summary>
        public void Update()
        {
            // The properties are read here, but they are used only after MakeUpdates has finished.
            Update(UnitOfWorkFactory, SessionManager, JALNOTIX.Core.Logging.Log.CreateLogger("update-materials"),
                _materialsSourse != PlatformPaths.Default.Update, null);
        }

        public void Update(IUnitOfWorkFactory uowFactory, ISessionManager sessionManager, ILog log, bool calledWithMaterialSourse, string userLoginRequestUpdate)
        {
            // Material updates run first, so LastUpdate is stamped and committed only when
            // MakeUpdates returns without throwing; e.g. a seat overflow leaves LastUpdate
            // unchanged.
            MakeUpdates(log, calledWithMaterialSourse, userLoginRequestUpdate);

            using (IUnitOfWork uow = uowFactory.Create())
            {
                // Read and written through the session manager inside the unit of work, so Commit
                // persists the new time.
                var cfg = Config.Get<BaseConfiguration>(sessionManager);
                cfg.LastUpdate = DateTime.Now;
                Config.Set(cfg, sessionManager);

                uow.Commit();
            }
        }
    

        /// <summary>
        /// Returns the distinct material unique ids found at any depth in the courses update
        /// catalogue, or null when the file is missing or deserializes to null.
        /// </summary>
        HashSet<Guid> GetMaterialsFromCatalogeFile()
        {
            string coursesFile = Path.Combine(_materialsSourse, CalvanexPaths.Default.CoursesCatalogueUpdateFileName);
            if (File.Exists(coursesFile))
            {
                Calvanex.Domain.Catalogue.Entities.Catalogue xmlCatalogue = null;
                using (FileStream stream = File.OpenRead(coursesFile))
                {
                    xmlCatalogue = _catalogueSerializer.Deserialize(stream);
                }

                if (xmlCatalogue != null)
                {
                    return GetMaterilasFromBranch(xmlCatalogue.Branches).Distinct().ToHashSet();
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first: a branch whose sub-nodes are all containers is descended into, and a branch
        /// with no containers yields its material branches' unique ids. A mix throws, e.g. 2
        /// containers among 3 sub-nodes fails because 2 != 3. The same id may come back more than
        /// once, and the caller removes duplicates.
        /// </summary>
        IEnumerable<Guid> GetMaterilasFromBranch(ContainerBranch[] branches)
        {
            List<Guid> materiasGuids = new List<Guid>(); 
            foreach (var item in branches)
            {
                var containerBranches = item.SubNodes.OfType<ContainerBranch>().ToArray();
                if (containerBranches.Length != 0)
                {
                    if (containerBranches.Length != item.SubNodes.Count)
                    {
                        throw new InvalidOperationException("Catalogue branch can't contain both Containe and Material subbranches");
                    }

                    materiasGuids.AddRange(GetMaterilasFromBranch(containerBranches));
                }
                else
                {
                    foreach (var subit in item.SubNodes.OfType<MaterialBranch>().ToArray())
                    {
                        materiasGuids.Add(subit.UniqueId);
                    }
                   
                }
            }
            return materiasGuids;
        }
    }
}
