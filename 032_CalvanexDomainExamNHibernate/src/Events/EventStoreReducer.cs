/*
 * Applies events from an event store to this node's data. Reduce parses each JSON payload into the
 * event type that matches its EventType and passes it to one private handler. Most handlers first
 * decide whether this node should act: by node name, by node id, by being the default node, or,
 * for tag renames, by not being the sending node. A few handlers act on every node. Database work
 * runs inside a unit of work from the factory and is committed only at the end of a handler, so an
 * early return inside the using block leaves without a commit.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.Exam.NHibernate.Services;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.DataServices;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using ServiceStack.Text;
using ServiceStack;
using Log = JALNOTIX.Core.Logging.Log;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Every collaborator arrives through the constructor and is kept in a readonly field, so an
    /// instance holds no per-event state beyond the injected services.
    /// </summary>
    public class EventStoreReducer : IEventStoreReducer
    {
        private readonly IUnitOfWorkFactory _uowFactory;
        private readonly ILmsIntegrationEmployeeService _lmsIntegrationEmployeeService;
        private readonly IFlattendAttemptFactory _flattendAttemptFactory;
        private readonly JALNOTIX.Core.Data.IRepository<AttemptSchema, Guid> _attemptRepository;
        private readonly IAttemptAnswerWriter _attemptAnswerWriter;
        private readonly IProfileResultService _profileResultService;
        private readonly IAttemptFinalizer<ExamAttempt> _examAttemptFinalizer;
        private readonly JALNOTIX.Core.Data.IRepository<AsyncOperationSchema, Guid> _asyncOperationsRepository;
        private readonly JALNOTIX.Core.Data.IRepository<Profile, int> _profilesRepository;
        private readonly IBackupNotifier _backupNotifier;
        private readonly ILogicalCourseDeletationService _logicalCourseDeletationService;
        private readonly IGlobalConfigurationStorage _globalConfigurationStorage;
        private readonly INotificationExecutorFactory _notificationExecutorFactory;
        private readonly JALNOTIX.Core.Data.IRepository<OnceSentNotification, int> _onceSentNotificationRepository;
        private readonly JALNOTIX.Core.Data.IRepository<ProfileAttemptSchema, Guid> _profileAttemptRepository;
        private readonly IDisconnectedFlushAbsenceExecutorProvider _flushAbsenceExecutorProvider;
        /// <summary>
        /// Logger created per instance; in this class it is written to only when the timeout sweep
        /// throws.
        /// </summary>
        private readonly log4net.ILog _logger = Log.CreateLogger("event-store-reducer", "ALL");
        private readonly IFinishTimeOutAttemptsAndProfilesService _finishTimeOutAttemptsAndProfilesService;

        public EventStoreReducer(IUnitOfWorkFactory uowFactory,
            ILmsIntegrationEmployeeService lmsIntegrationEmployeeService,
            IFlattendAttemptFactory flattendAttemptFactory,
            JALNOTIX.Core.Data.IRepository<AttemptSchema, Guid> attemptRepository,
            IAttemptAnswerWriter attemptAnswerWriter,
            IProfileResultService profileResultService,
            IAttemptFinalizer<ExamAttempt> examAttemptFinalizer,
            JALNOTIX.Core.Data.IRepository<AsyncOperationSchema, Guid> asyncOperationsRepository,
            JALNOTIX.Core.Data.IRepository<Profile, int> profilesRepository,
            IBackupNotifier backupNotifier,
            ILogicalCourseDeletationService logicalCourseDeletationService,
            IGlobalConfigurationStorage globalConfigurationStorage,
            INotificationExecutorFactory notificationExecutorFactory,
            JALNOTIX.Core.Data.IRepository<OnceSentNotification, int> onceSentNotificationRepository,
            JALNOTIX.Core.Data.IRepository<ProfileAttemptSchema, Guid> profileAttemptRepository,
            IDisconnectedFlushAbsenceExecutorProvider flushAbsenceExecutorProvider,
            IFinishTimeOutAttemptsAndProfilesService finishTimeOutAttemptsAndProfilesService)
        {
            _uowFactory = uowFactory;
            _lmsIntegrationEmployeeService = lmsIntegrationEmployeeService;
            _flattendAttemptFactory = flattendAttemptFactory;
            _attemptRepository = attemptRepository;
            _attemptAnswerWriter = attemptAnswerWriter;
            _profileResultService = profileResultService;
            _examAttemptFinalizer = examAttemptFinalizer;
            _asyncOperationsRepository = asyncOperationsRepository;
            _profilesRepository = profilesRepository;
            _backupNotifier = backupNotifier;
            _logicalCourseDeletationService = logicalCourseDeletationService;
            _globalConfigurationStorage = globalConfigurationStorage;
            _notificationExecutorFactory = notificationExecutorFactory;
            _onceSentNotificationRepository = onceSentNotificationRepository;
            _profileAttemptRepository = profileAttemptRepository;
            _flushAbsenceExecutorProvider = flushAbsenceExecutorProvider;
            _finishTimeOutAttemptsAndProfilesService = finishTimeOutAttemptsAndProfilesService;
        }

        /// <summary>
        /// Event types without a case fall through the switch and are ignored without error. Each
        /// payload is parsed with ServiceStack's FromJson before the handler's node check runs, so
        /// it is parsed on every node that receives it.
        /// </summary>
        public void Reduce(EventType type, string payload)
        {
            switch (type)
            {
                case EventType.AddEmployee:
                    AuthorizeEmployee(payload.FromJson<AuthorizeEmployeeEvent>());
                    break;
                case EventType.AddAttempt:
                    AddAttempt(payload.FromJson<AddAttemptEvent>());
                    break;
                case EventType.AcceptAnswer:
                    AcceptAnswer(payload.FromJson<AcceptAnswerEvent>());
                    break;
                case EventType.FinishAttempt:
                    FinishAttempt(payload.FromJson<FinishAttemptEvent>());
                    break;
                case EventType.FinalizeProfile:
                    FinalizeProfile(payload.FromJson<FinalizeProfileEvent>());
                    break;
                case EventType.SendFileViaNetworkResult:
                    ProcessSendFileViaNetworkResult(payload.FromJson<SendFileViaNetworkResultEvent>());
                    break;
                case EventType.PushTestNotificationResult:
                    ProcessPushTestNotificationResult(payload.FromJson<PushTestNotificationResultEvent>());
                    break;
                case EventType.MarkNotificationsAsSentOnce:
                    MarkNotificationsAsSentOnce(payload.FromJson<MarkNotificationsAsSentOnceEvent>());
                    break;
                // The update uses the same AuthorizeEmployeeEvent payload as AddEmployee.
                case EventType.TryUpdateEmployee:
                    TryUpdateEmployee(payload.FromJson<AuthorizeEmployeeEvent>());
                    break;
                case EventType.RemoveProfileTag:
                    RemoveProfileTag(payload.FromJson<RemoveProfileTagEvent>());
                    break;
                case EventType.RenameProfileTag:
                    RenameProfileTag(payload.FromJson<RenameProfileTagEvent>());
                    break;
                case EventType.SendNotificationBackupFailed:
                    SendNotificationOfFailedBackup(payload.FromJson<FailedBackupNotificationEvent>());
                    break;
                case EventType.SendNotificationBackupSuccess:
                    SendNotificationOfSuccessBackup(payload.FromJson<SuccessBackupNotificationEvent>());
                    break;
                // Course deletion goes straight to the service, with no node check in this class.
                case EventType.DeleteCourse:
                    _logicalCourseDeletationService.Delete(payload.FromJson<DeleteCourseEvent>());
                    break;
                case EventType.UpdateCatalogueFile:
                    UpdateCatalogueFile(payload.FromJson<UpdateCatalogueFileEvent>());
                    break;
                case EventType.StartNotify:
                    StartNotify(payload.FromJson<StartNotifyEvent>());
                    break;
                case EventType.PullRosMinTrudPackageResult:
                    PullRosMinTrudPackageResult(payload.FromJson<PullRosMinTrudPackageResultEvent>());
                    break;
                // The flush and timeout events read no payload; the string is ignored.
                case EventType.FlushAbsenceOfEmployeeMark:
                    FlushAbsenceOfEmployeeMark();
                    break;
                case EventType.FinishProfilesAfterProctoringResultHasBeenReceived:
                    FinishProfilesAfterProctoringResultHasBeenReceived(
                        payload.FromJson<FinishProfilesAfterProctoringResultHasBeenReceivedEvent>());
                    break;
                case EventType.FinishTimeOutAttemptsAndProfiles:
                    FinishTimeOutAttemptsAndProfiles();
                    break;
            }
        }

        /// <summary>
        /// Uses the same field mapping as AuthorizeEmployee but calls TryUpdateEmployee without a
        /// work-place token. The node is matched by name, and the change is committed in one unit
        /// of work.
        /// </summary>
        private void TryUpdateEmployee(AuthorizeEmployeeEvent authorizeEmployeeEvent)
        {
            if (!IsThisNode(authorizeEmployeeEvent.CalvanexNodeName))
                return;
            using (var uow = _uowFactory.Create())
            {
                // PersonnelNumber maps to Number and Organization maps to Company; the other
                // fields keep their names.
                _lmsIntegrationEmployeeService.TryUpdateEmployee(new Domain.LearningCenter.Dto.LmsEmployeeInfo
                {
                    Id = authorizeEmployeeEvent.Id,
                    ProfileId = authorizeEmployeeEvent.ProfileId,
                    Number = authorizeEmployeeEvent.PersonnelNumber,
                    FullName = authorizeEmployeeEvent.FullName,
                    Login = authorizeEmployeeEvent.Login,
                    Email = authorizeEmployeeEvent.Email,
                    Company = authorizeEmployeeEvent.Organization,
                    Position = authorizeEmployeeEvent.Position,
                });
                uow.Commit();
            }
        }

        private void AuthorizeEmployee(AuthorizeEmployeeEvent authorizeEmployeeEvent)
        {
            if (!IsThisNode(authorizeEmployeeEvent.CalvanexNodeName))
                return;
            using (var uow = _uowFactory.Create())
            {
                // Creates the employee with the event's work-place token and completeRegistration
                // set to true, and commits it in one unit of work.
                _lmsIntegrationEmployeeService.CreateEmployeeForLmsIntegration(new Domain.LearningCenter.Dto.LmsEmployeeInfo
                    {
                        Id = authorizeEmployeeEvent.Id,
                        ProfileId = authorizeEmployeeEvent.ProfileId,
                        Number = authorizeEmployeeEvent.PersonnelNumber,
                        FullName = authorizeEmployeeEvent.FullName,
                        Login = authorizeEmployeeEvent.Login,
                        Email = authorizeEmployeeEvent.Email,
                        Company = authorizeEmployeeEvent.Organization,
                        Position = authorizeEmployeeEvent.Position,
                    }, authorizeEmployeeEvent.WorkPlaceToken,
                    completeRegistration: true);
                uow.Commit();
            }
        }

        /// <summary>
        /// Only the node whose id equals the event's NodeId stores the pairs.
        /// </summary>
        private void MarkNotificationsAsSentOnce(MarkNotificationsAsSentOnceEvent markNotificationsAsSentOnceEvent)
        {
            var executingNodeId = PContext.ExecutingModule.Context.NodeData.Id;
            if (executingNodeId != markNotificationsAsSentOnceEvent.NodeId)
                return;
            using (var uow = _uowFactory.Create())
            {
                foreach (var onceSentNotificationItem in markNotificationsAsSentOnceEvent.OnceSentNotifications)
                {
                    // A pair already stored for the same employee and profile is skipped, so
                    // replaying the event adds no duplicate row and the existing row keeps its
                    // CreatedAt.
                    if (_onceSentNotificationRepository.Any(e =>
                        e.EmployeeId == onceSentNotificationItem.EmployeeId &&
                        e.ProfileId == onceSentNotificationItem.ProfileId))
                    {
                        continue;
                    }
                    // Each new row gets the event's CreatedAt rather than the time of processing.
                    _onceSentNotificationRepository.Save(new OnceSentNotification()
                    {
                        CreatedAt = markNotificationsAsSentOnceEvent.CreatedAt,
                        EmployeeId = onceSentNotificationItem.EmployeeId,
                        ProfileId = onceSentNotificationItem.ProfileId
                    });
                }
                // All new rows from one event are committed together.
                uow.Commit();
            }
        }

        private void AddAttempt(AddAttemptEvent addAttemptEvent)
        {
            if (!IsThisNode(addAttemptEvent.CalvanexNodeName))
                return;
            using (var uow = _uowFactory.Create())
            {
                // Attempts are idempotent by Id. A repeated AddAttempt for an id that is already
                // saved returns before Commit and leaves the stored attempt unchanged.
                var isAlreadyExists = _attemptRepository.Any(e => e.Id == addAttemptEvent.Id);
                if (isAlreadyExists)
                    return;
                var attemptSchema = _flattendAttemptFactory.CreateAttempt(addAttemptEvent);
                var timeStartAfterStart = true;
                var trackDate = false;
                // The flattened attempt is saved with timeStartAfterStart set to true and
                // trackDate set to false.
                _attemptRepository.Save(attemptSchema, timeStartAfterStart, trackDate);
                uow.Commit();
            }
        }

        private void AcceptAnswer(AcceptAnswerEvent acceptAnswerEvent)
        {
            if (!IsThisNode(acceptAnswerEvent.CalvanexNodeName))
                return;
            // The answer is flagged with IsFromEventStore = true and carries the event's IsCorrect
            // value as given.
            var info = new GivenAnswersInfo
            {
                Type = acceptAnswerEvent.AnswerType,
                Ids = acceptAnswerEvent.Ids,
                Contents = acceptAnswerEvent.Contents,
                IsFromEventStore = true,
                IsCorrect = acceptAnswerEvent.IsCorrect
            };
            using (var uow = _uowFactory.Create())
            {
                // Answers are written by attempt id and question id, then committed.
                _attemptAnswerWriter.SetAnswers(acceptAnswerEvent.AttemptId, acceptAnswerEvent.QuestionId, info);
                uow.Commit();
            }
        }

        private void FinishAttempt(FinishAttemptEvent finishAttemptEvent)
        {
            if (!IsThisNode(finishAttemptEvent.CalvanexNodeName))
                return;

            using (var uow = _uowFactory.Create())
            {
                // The attempt is finalised at the event's Timestamp rather than the current time,
                // with the fixed arguments false and an empty string.
                _examAttemptFinalizer.FinalizeAttempt(finishAttemptEvent.AttemptId, finishAttemptEvent.Timestamp, false, "");
                uow.Commit();
            }
        }

        private void FinalizeProfile(FinalizeProfileEvent finalizeProfileEvent)
        {
            if (!IsThisNode(finalizeProfileEvent.CalvanexNodeName))
                return;

            using (var uow = _uowFactory.Create())
            {
                // Only the employee id is passed here; the proctoring handler passes the whole
                // event to the service instead.
                _profileResultService.FinishProfilesOnAttemptFinish(finalizeProfileEvent.EmployeeId);
                uow.Commit();
            }
        }

        private void ProcessSendFileViaNetworkResult(SendFileViaNetworkResultEvent e)
        {
            if (!IsThisNode(e.CalvanexNodeName))
                return;
            // An empty operation id means there is nothing to update, so the handler returns
            // before opening a unit of work.
            if (e.AsyncOperationId == Guid.Empty)
                return;
            using (var uow = _uowFactory.Create())
            {
                var asyncOperation = _asyncOperationsRepository
                .FirstOrDefault(a => a.Id == e.AsyncOperationId);
                // An unknown operation id returns inside the using block without saving or
                // committing.
                if(asyncOperation == null)
                    return;
                asyncOperation.IsFinished = true;
                asyncOperation.IsStarted = false;
                // Any status other than SendHttpFileStatus.Success is recorded as a failure; both
                // messages from the event are copied.
                asyncOperation.Success = e.Status == SendHttpFileStatus.Success;
                asyncOperation.Message = e.Message;
                asyncOperation.MessageToLog = e.MessageToLog;
                _asyncOperationsRepository.Save(asyncOperation);
                uow.Commit();
            }
        }

        private void ProcessPushTestNotificationResult(PushTestNotificationResultEvent e)
        {
            // This result is matched by node id through the Guid overload of IsThisNode, while the
            // file-send result is matched by name.
            if (!IsThisNode(e.NodeId))
                return;
            if (e.AsyncOperationId == Guid.Empty)
                return;
            using (var uow = _uowFactory.Create())
            {
                var asyncOperation = _asyncOperationsRepository
                    .FirstOrDefault(a => a.Id == e.AsyncOperationId);
                if(asyncOperation == null)
                    return;
                asyncOperation.IsFinished = true;
                asyncOperation.IsStarted = false;
                // Success is copied as is. MessageToLog is not set here, so it keeps its earlier
                // value.
                asyncOperation.Success = e.Success;
                asyncOperation.Message = e.Message;
                _asyncOperationsRepository.Save(asyncOperation);
                uow.Commit();
            }
        }

        private void RemoveProfileTag(RemoveProfileTagEvent removeProfileTagEvent)
        {
            // Null, empty or whitespace tags are ignored. This event is applied on every node.
            if (string.IsNullOrWhiteSpace(removeProfileTagEvent.Tag))
                return;

            using (var uow = _uowFactory.Create())
            {
                // ToList loads all matches before any profile is changed or saved, so no save runs
                // while the query is still being read.
                var profilesWithTag = _profilesRepository.Where(p => p.Tags != null && p.Tags.Contains(removeProfileTagEvent.Tag))
                    .ToList();

                // RemoveTagIfCointains both changes the profile and acts as the filter, so only
                // profiles whose tags actually changed are saved. Because Where is lazy, each
                // removal happens when foreach reaches that profile.
                foreach (var profile in profilesWithTag.Where(p => p.RemoveTagIfCointains(removeProfileTagEvent.Tag)))
                    _profilesRepository.Save(profile);

                uow.Commit();
            }
        }

        private void RenameProfileTag(RenameProfileTagEvent renameProfileTagEvent)
        {
            // This is the reverse of the other node checks. The node whose id matches CalvanexNodeId
            // skips the event, and every other node applies the rename.
            if (PContext.ExecutingModule.Context.NodeData.Id == renameProfileTagEvent.CalvanexNodeId)
                return;

            // If either name is blank there is nothing to rename.
            if (string.IsNullOrWhiteSpace(renameProfileTagEvent.OldTagName) || string.IsNullOrWhiteSpace(renameProfileTagEvent.NewTagName))
                return;

            using (var uow = _uowFactory.Create())
            {
                var profilesWithTag = _profilesRepository
                    .Where(p => p.Tags != null &&
                                p.Tags.Contains(renameProfileTagEvent.OldTagName)).ToList();

                // Uses the same lazy change-and-filter pattern as RemoveProfileTag: only profiles
                // for which RenameTagIfCointains returns true are saved.
                foreach (var profile in profilesWithTag.Where(p =>
                    p.RenameTagIfCointains(renameProfileTagEvent.OldTagName, renameProfileTagEvent.NewTagName)))
                    _profilesRepository.Save(profile);

                uow.Commit();
            }
        }

        private void SendNotificationOfFailedBackup(FailedBackupNotificationEvent failedBackupNotificationEvent)
        {
            // Backup notifications are sent only by the default node.
            if (!Platform.IsDefaultNodeName(PContext.ExecutingModule.Context.NodeData.Name))
                return;

            // A unit of work is opened around the notifier call but is never committed here.
            using (_uowFactory.Create())
            {
                _backupNotifier.SendNotificationOfFailedBackup(failedBackupNotificationEvent);
            }
        }

        private void SendNotificationOfSuccessBackup(SuccessBackupNotificationEvent successBackupNotificationEvent)
        {
            if (!Platform.IsDefaultNodeName(PContext.ExecutingModule.Context.NodeData.Name))
                return;

            using (_uowFactory.Create())
            {
                _backupNotifier.SendNotificationOfSuccessBackup(successBackupNotificationEvent);
            }
        }

        private void UpdateCatalogueFile(UpdateCatalogueFileEvent updateCatalogueFileEvent)
        {
            // Catalogue updates run only on the default node and outside any unit of work; their
            // state is kept in the global configuration storage.
            if (!Platform.IsDefaultNodeName(PContext.ExecutingModule.Context.NodeData.Name))
                return;
            var catalogueFileInfo = _globalConfigurationStorage.Get<CatalogueFileInfo>();
            // UpdateStarted is stored before the update begins, so the stored state shows an
            // update in progress while CatalogueService.Update runs.
            catalogueFileInfo.UpdateStarted = true;
            _globalConfigurationStorage.Set(catalogueFileInfo);
            try
            {
                CatalogueService.Update(updateCatalogueFileEvent.FileName);
                // On success the stored info is replaced whole, with the new file name, the
                // current local time and a cleared flag.
                catalogueFileInfo = new CatalogueFileInfo()
                {
                    FileName = updateCatalogueFileEvent.FileName,
                    LastUpdate = DateTime.Now,
                    UpdateStarted = false
                };
            }
            catch
            {
                // A failure is swallowed and only the flag is cleared, so the earlier file name
                // and last update time stay stored.
                catalogueFileInfo.UpdateStarted = false;
            }
            finally
            {
                // The final info is written back whether the update succeeded or failed, so the
                // flag is cleared after either outcome.
                _globalConfigurationStorage.Set(catalogueFileInfo);
            }
        }

        private void PullRosMinTrudPackageResult(PullRosMinTrudPackageResultEvent e)
        {
            // Matched by node id. An empty operation id or an unknown operation ends the handler
            // without saving.
            if (e.NodeId != PContext.ExecutingModule.Context.NodeData.Id)
                return;
            if (e.AsyncOperationId == Guid.Empty)
                return;
            var setRegistryNumberService = new SetRegistryNumberService();
            using (var uow = _uowFactory.Create())
            {
                var asyncOperation = _asyncOperationsRepository
                    .FirstOrDefault(a => a.Id == e.AsyncOperationId);
                if (asyncOperation == null)
                    return;
                // All three outcomes mark the operation finished and not started. A parsed file
                // gives the upload result, an exception gives its message, and a missing file
                // gives the event's own message.
                if (File.Exists(e.FilePath))
                {
                    try
                    {
                        // The file at the event's path is read by SetRegistryNumberService, which
                        // is given the profile-attempt repository.
                        var uploadResult = setRegistryNumberService.SetFromXML(e.FilePath, _profileAttemptRepository);
                        asyncOperation.Success = uploadResult.Success;
                        // The result is serialised to JSON inside the scope from
                        // JsConfigScopeFactory.Make, so that scope's serializer settings apply to
                        // this message only.
                        using (JsConfigScopeFactory.Make())
                        {
                            asyncOperation.Message = uploadResult.ToJson();
                        }

                        asyncOperation.IsFinished = true;
                        asyncOperation.IsStarted = false;
                    }
                    catch (Exception exception)
                    {
                        asyncOperation.Success = false;
                        asyncOperation.Message = exception.Message;
                        asyncOperation.IsFinished = true;
                        asyncOperation.IsStarted = false;
                    }
                }
                else
                {
                    asyncOperation.Success = false;
                    asyncOperation.Message = e.Message;
                    asyncOperation.IsFinished = true;
                    asyncOperation.IsStarted = false;
                }
                // The operation is saved once after whichever branch ran, and the change is
                // committed.
                _asyncOperationsRepository.Save(asyncOperation);
                uow.Commit();
            }
        }

        private void StartNotify(StartNotifyEvent startNotifyEvent)
        {
            var node = PContext.ExecutingModule.Context.NodeData;
            // A null NodeId addresses every node; otherwise only the matching node sends
            // notifications.
            if (node.Id == startNotifyEvent.NodeId || startNotifyEvent.NodeId == null)
            {
                // Notification runs on a thread-pool task that is not awaited, so Reduce returns
                // at once and an exception inside Notify does not reach the caller. If Make
                // returns null, nothing is sent.
                Task.Run(() => _notificationExecutorFactory.Make(node)?.Notify(startNotifyEvent));
            }
        }

        /// <summary>
        /// Runs on every node. Each employee returned by GetExpired is reset by id, and all resets
        /// are committed together.
        /// </summary>
        private void FlushAbsenceOfEmployeeMark()
        {
            using (var uow = _uowFactory.Create())
            {
                var expiredEmployees = _flushAbsenceExecutorProvider.GetExpired();
                foreach (var employee in expiredEmployees)
                {
                    _flushAbsenceExecutorProvider.Reset(employee.Id);
                }
                uow.Commit();
            }
        }

        private void FinishProfilesAfterProctoringResultHasBeenReceived(
            FinishProfilesAfterProctoringResultHasBeenReceivedEvent ev)
        {
            if (!IsThisNode(ev.NodeId))
            {
                return;
            }

            // An empty employee id is ignored before any unit of work is opened.
            if (ev.EmployeeId == Guid.Empty)
            {
                return;
            }

            using (var uow = _uowFactory.Create())
            {
                // The whole event goes to the service here, not only the employee id as in
                // FinalizeProfile.
                _profileResultService.FinishProfilesOnAttemptFinish(ev);
                uow.Commit();
            }
        }

        private void FinishTimeOutAttemptsAndProfiles()
        {
            // For example, if now is 14:30 on the 10th, threeDaysAgo is 14:30 on the 7th and today
            // is 00:00 on the 10th. Both calls get 100 as their first argument.
            var now = DateTime.Now;
            var threeDaysAgo = now.AddDays(-3);
            var today = now.Date;
            // If the first call throws, the second is skipped. The exception is logged and not
            // rethrown, so Reduce does not fail on this event.
            try
            {
                _finishTimeOutAttemptsAndProfilesService.FinishAttemptsAndProfiles(100, threeDaysAgo, now);
                _finishTimeOutAttemptsAndProfilesService.FinishExceedProfiles(100, today);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// The event's name is passed through NodeData.GetNodeNameBy together with "Calvanex", and the
        /// result is compared with this node's name.
        /// </summary>
        private static bool IsThisNode(string calvanexNodeName)
        {
            return NodeData.GetNodeNameBy(calvanexNodeName, "Calvanex") == PContext.ExecutingModule.Context.NodeData.Name;
        }

        /// <summary>
        /// Compares the event's node id directly with this node's id, with no name lookup.
        /// </summary>
        private static bool IsThisNode(Guid calvanexNodeId)
        {
            return calvanexNodeId == PContext.ExecutingModule.Context.NodeData.Id;
        }
    }
}
