/*
 * Runs the briefing materials update inside one write unit of work. The schema updater replaces
 * instructions and briefings, then everything that points at the old records is moved to the new
 * ones. The raw-SQL reference repositories are built on the NHibernate session manager's
 * connection through NativeDbConnectionBasedOnExternalSessionManager. Instruction sets that hold a
 * replaced instruction get a cloned briefing, and open test results of every replaced briefing are
 * cloned onto its replacement. The outcome is written into the shared configuration through
 * SetLogConfig, but only when the job was started from the UI.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Core.Data;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Configuration;

namespace Calvanex.Briefing.Domain
{
    public class BriefingModuleUpdater : Calvanex.Core.IModuleUpdater
    {
        /// <summary>
        /// Static logger shared by the instance Log property and the static helper methods.
        /// </summary>
        private static readonly ILog _log = JALNOTIX.Core.Logging.Log.CreateLogger("update-materials");
        private readonly BriefingModule _module;

        public BriefingModule Module { get { return _module; } }

        protected log4net.ILog Log { get { return _log; } }

        public BriefingModuleUpdater(BriefingModule module)
        {
            if (module == null) throw new ArgumentNullException("module");
            _module = module;
        }

        /// <summary>
        /// Clones the briefing of each given instruction set into a new active briefing with the
        /// same name, lock flag and professions. The clone gets a new set whose instructions are
        /// mapped through replacedInstructionMap, and an instruction with no entry in the map is
        /// kept unchanged. The old briefing is deactivated and saved, and the returned map goes
        /// from each old briefing to its clone. If two sets share one briefing, the Add below
        /// throws ArgumentException.
        /// </summary>
        protected static IDictionary<Entities.Briefing, Entities.Briefing> ReplaceInstructionSetBriefings(IDictionary<Instruction, Instruction> replacedInstructionMap, IList<BriefingInstructionSet> instructionSetsToReplace, IRepository<Entities.Briefing, int> briefingRepo, IRepository<BriefingInstructionSet, int> instructionSetRepo)
        {
            _log.Info("Starting update of briefings with instruction set.");
            var briefingsMap = new Dictionary<Entities.Briefing, Entities.Briefing>();
            var counter = 0;
            foreach (var briefingInstructionSet in instructionSetsToReplace)
            {
                var briefing = briefingInstructionSet.Briefing;
                var clonedBriefing = new Entities.Briefing { IsActive = true, IsLocked = briefing.IsLocked, Name = briefing.Name };
                foreach (var profession in briefing.Professions)
                {
                    clonedBriefing.Professions.Add(profession);
                }
                var clonedBriefingInstructionSet = new BriefingInstructionSet { Briefing = clonedBriefing };
                foreach (var bis in briefingInstructionSet.Instructions)
                {
                    Instruction replacedInstruction;
                    if (!replacedInstructionMap.TryGetValue(bis, out replacedInstruction))
                    {
                        replacedInstruction = bis;
                    }
                    clonedBriefingInstructionSet.Instructions.Add(replacedInstruction);
                }
                instructionSetRepo.Save(clonedBriefingInstructionSet);
                // Deactivating the original means later queries filtered on IsActive, such as the
                // one that builds instructionSetsToReplace, no longer pick it.
                briefing.IsActive = false;
                briefingRepo.Save(briefing);
                briefingsMap.Add(briefing, clonedBriefing);
                _log.InfoFormat("{0} -> {1} - updated", briefing.Id, clonedBriefing.Id);
                counter++;
            }
            _log.InfoFormat("{0} briefings with instruction set updated successfully.", counter);
            return briefingsMap;
        }

        /// <summary>
        /// Copies each open test result of a replaced briefing onto its replacement. Only results
        /// of the listed types qualify, and only if they are neither passed nor complete and their
        /// briefing Id is among the map keys. The original results are not changed here. Example:
        /// an unfinished Scheduled result for briefing 7, where 7 maps to 12, gets a copy pointing
        /// at briefing 12 with the same attempt number, worker and dates.
        /// </summary>
        protected static void ReplaceTestResults(Dictionary<Entities.Briefing, Entities.Briefing> briefingsMap, IRepository<BriefingTestResult, int> testResultsRepo)
        {
            if (briefingsMap == null) throw new ArgumentNullException("briefingsMap");
            if (testResultsRepo == null) throw new ArgumentNullException("testResultsRepo");
            _log.Info("Starting scheduled briefing tests update.");
            var types = new[] {
                BriefingType.Directed,
                BriefingType.DirectedInstructionSet,
                BriefingType.Scheduled,
                BriefingType.Unscheduled,
                BriefingType.UnscheduledInstructionSet,
                BriefingType.UnscheduledInstructionSetWithTest,
            };
            var replacedBriefingIds = briefingsMap.Keys.Select(b => b.Id).ToArray();
            var replacedTestResults = testResultsRepo.Where(btr => types.Contains(btr.BriefingType) && !btr.IsPassed && !btr.IsComplete && replacedBriefingIds.Contains(btr.Briefing.Id));
            var counter = 0;
            foreach (var briefingTestResult in replacedTestResults)
            {
                // An empty TestUniqueId stays empty; any other value is replaced by a fresh Guid,
                // so the copy never shares a test id with the original.
                var clonedtestResult = new BriefingTestResult
                {
                    ActualDate = briefingTestResult.ActualDate,
                    AttemptNumber = briefingTestResult.AttemptNumber,
                    Briefing = briefingsMap[briefingTestResult.Briefing],
                    BriefingType = briefingTestResult.BriefingType,
                    Evidence = briefingTestResult.Evidence,
                    IsComplete = briefingTestResult.IsComplete,
                    IsPassed = briefingTestResult.IsPassed,
                    Login = briefingTestResult.Login,
                    TestUniqueId = briefingTestResult.TestUniqueId.Equals(Guid.Empty) ? Guid.Empty : Guid.NewGuid(),
                    UnscheduledBriefingCause = briefingTestResult.UnscheduledBriefingCause,
                    Worker = briefingTestResult.Worker
                };
                testResultsRepo.Save(clonedtestResult);
                _log.InfoFormat("{0} -> {1} - updated", briefingTestResult.Id, clonedtestResult.Id);
                counter++;
            }
            _log.InfoFormat("{0} scheduled briefing tests updated successfully.", counter);
        }

        public void Update()
        {
            Log.Info("Starting materials and related entries update.");
            // Declared before the try so the catch can record the failure only when a session
            // manager was obtained; a failure before that point is just logged and rethrown.
            ISessionManager sessionManager = null;
            try
            {
                sessionManager = ((ISessionManagerProvider)_module.Database).GetSessionManager();
                int countUpdatedBriefings;
                int countUpdatedInstructions;
                // The schema initializer must also implement IBriefingSchemaUpdater; otherwise
                // this cast throws InvalidCastException, which the catch logs and rethrows.
                var schemaUpdater = (IBriefingSchemaUpdater)Module.Database.GetSchemaInitializer();
                var instructionRepo = _module.Database.RepositoryFactory.CreateFor<Instruction, int>();
                var briefingRepo = _module.Database.RepositoryFactory.CreateFor<Entities.Briefing, int>();
                var professionRepo = _module.Database.RepositoryFactory.CreateFor<Profession, int>();
                var instructionSetRepo = _module.Database.RepositoryFactory.CreateFor<BriefingInstructionSet, int>();
                var testResultRepo = _module.Database.RepositoryFactory.CreateFor<BriefingTestResult, int>();
                // The three reference repositories below issue their updates over the connection
                // of this same session manager instead of opening their own.
                var connectionProvider = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);
                var professionBriefingRefereceRepo = new DisconnectedProfessionBriefingReferecneRepository(connectionProvider);
                var briefingBriefingRefereceRepo = new DisconnectedCustomizableBriefingBriefingReferenceRepository(connectionProvider);
                var briefingInstructionRefereceRepo = new DisconnectedCustomizableBriefingInstructionReferenceRepository(connectionProvider);
                
                using (var unitOfWork = _module.Database.UnitOfWorkFactory.CreateWrite())
                {
                    Log.Info("Starting materials update.");
                    var replacedInstructions = schemaUpdater.UpdateInstructions(instructionRepo, professionRepo, out countUpdatedInstructions);
                    var replacedBriefings = schemaUpdater.UpdateBriefings(briefingRepo, instructionRepo, professionRepo, professionBriefingRefereceRepo, out countUpdatedBriefings);
                    // If nothing was replaced and nothing was counted, the run is treated as a
                    // failed archive load. The unit of work is still committed, the failure is
                    // recorded, and the method returns without the final success log.
                    if (replacedInstructions.Count == 0 && replacedBriefings.Count == 0 && countUpdatedBriefings == 0 && countUpdatedInstructions == 0)
                    {
                        Log.Error("Materials update is completed with errors. Failed to upload archive.");
                        unitOfWork.Commit();
                        SetLogConfig(sessionManager, false, string.Format(I18N.Briefing.Briefing.UpdateError));
                        return;
                    }
                    Log.Info("Materials update is completed successfully.");

                    Log.Info("Starting material-related entries update.");
                    // Each old-to-new pair is passed as Ids; for example, instruction 40 replaced
                    // by 55 gives UpdateInstructionId(40, 55).
                    foreach (var replacedInstruction in replacedInstructions)
                    {
                        briefingInstructionRefereceRepo.UpdateInstructionId(replacedInstruction.Key.Id, replacedInstruction.Value.Id);
                    }
                    var replacedInstructionIds = replacedInstructions.Keys.Select(i => i.Id).ToArray();
                    // Picks only sets whose briefing is still active and that contain at least one
                    // replaced instruction. ToList materializes them before
                    // ReplaceInstructionSetBriefings deactivates their briefings.
                    var instructionSetsToReplace = instructionSetRepo.Where(bis => bis.Briefing.IsActive && bis.Instructions.Any(i => replacedInstructionIds.Contains(i.Id))).ToList();
                    var instructionSetBriefings = ReplaceInstructionSetBriefings(replacedInstructions, instructionSetsToReplace, briefingRepo, instructionSetRepo);
                    foreach (var replacedBriefing in replacedBriefings)
                    {
                        briefingBriefingRefereceRepo.UpdateBriefingId(replacedBriefing.Key.Id, replacedBriefing.Value.Id);
                    }
                    // Merges both kinds of replaced briefings into one map so a single pass moves
                    // their open test results. A briefing present in both maps makes Add throw
                    // ArgumentException, which reaches the catch before Commit.
                    var briefingsMap = new Dictionary<Entities.Briefing, Entities.Briefing>(instructionSetBriefings);
                    // The success message reports the schema updater's updated-briefing count
                    // together with the number of briefings it replaced.
                    var countUpdatedCustomizableBriefings = replacedBriefings.Count;
                    foreach (var replacedBriefing in replacedBriefings)
                    {
                        briefingsMap.Add(replacedBriefing.Key, replacedBriefing.Value);
                    }
                    // Runs last so that test results follow both the instruction-set clones and
                    // the briefings replaced by the schema updater.
                    ReplaceTestResults(briefingsMap, testResultRepo);
                    Log.Info("Material-related entries update is completed successfully.");
                    unitOfWork.Commit();
                    SetLogConfig(sessionManager, true, string.Format(I18N.Briefing.Briefing.UpdateSuccess, countUpdatedBriefings, countUpdatedCustomizableBriefings));
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded and the exception is rethrown so callers still see it;
                // by this point the unit of work has been disposed without Commit.
                Log.ErrorFormat("An error occured while updating materials and related entries: {0}", ex.ToString());
                if (sessionManager != null)
                {
                    SetLogConfig(sessionManager, false, I18N.Briefing.Briefing.UpdateError);
                }
                throw;
            }
            Log.Info("Materials and related entries update is completed successfully.");
        }

        /// <summary>
        /// Writes the job outcome into BaseConfiguration only when JobFromUIStart is set, and
        /// clears that flag so a UI-started run reports once. For example, a run with the flag
        /// false leaves the status and message untouched.
        /// </summary>
        private void SetLogConfig(ISessionManager sessionManager, bool success, string message)
        {
            var briefingAppletSettings = Config.Get<BaseConfiguration>(sessionManager);
            if (briefingAppletSettings.JobFromUIStart)
            {
                briefingAppletSettings.JobStatus = success;
                briefingAppletSettings.JobMessage = message;
                briefingAppletSettings.JobFromUIStart = false;
                Config.Set<BaseConfiguration>(briefingAppletSettings, sessionManager);
            }
        }
    }
}
