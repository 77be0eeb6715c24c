/*
 * Exports monitoring profile results and appointment-to-profile groupings into a CSV-backed
 * repository at the given data path. It reads "dataPath" and "nodeName" from moduleParams and
 * opens a PostgreSQL connection for that node. Inside one transaction it loads flattened profile
 * results, keeping only those whose IsAnonymousEmployee is false, then groups appointment-profile
 * rows by entity id, name and group id. Both sets go to the CSV repository's Update overloads. Any
 * exception inside the try is logged rather than rethrown, and the CSV repository is disposed
 * whether or not an error occurred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;

namespace Calvanex.Monitoring.Exam.Scheduler
{
    public class Runner : IModuleRunner
    {
        private static readonly log4net.ILog Logger = Log.CreateLogger("calvanex-monitoring-exam-scheduler");

        /// <inheritdoc />
        public void Run(IModule module, IDictionary<string, string> moduleParams)
        {
            Logger.InfoFormat("calvanex-monitoring-exam-scheduler has been started.");
            if (moduleParams == null)
            {
                // This check runs before the try, so a null moduleParams is not caught by the
                // logging handler and propagates to the caller.
                throw new NullReferenceException("moduleParams");
            }
            var csvPath = string.Empty;

            // Declared outside the try so the finally block can dispose it; it stays null when
            // parameter validation fails, which is why the dispose is null-conditional.
            DisconnectedMonitoringProfileResultCsvRepository profileResultRepository = null;
            try
            {
                csvPath = moduleParams.ContainsKey("dataPath")
                    ? moduleParams["dataPath"]
                    : string.Empty;
                if (string.IsNullOrWhiteSpace(csvPath))
                {
                    throw new ArgumentNullException("dataPath");
                }

                var nodeName = moduleParams.ContainsKey("nodeName")
                    ? moduleParams["nodeName"]
                    : string.Empty;

                if (string.IsNullOrWhiteSpace(nodeName))
                {
                    throw new ArgumentNullException("nodeName");
                }

                profileResultRepository = new DisconnectedMonitoringProfileResultCsvRepository(csvPath);

                using (var conn = new PostgreSqlDbConntectionFactory(nodeName).OpenDbConnection())
                {
                    var nativeDb = new NativeDbConnectionBasedOnDbConnection(conn);

                    var repository = new FlattenedProfileResultRepositoryWithJoinInMemory(nativeDb);

                    using (var transaction = conn.OpenTransaction())
                    {
                        IEnumerable<MonitoringFlattenedProfileResult> results = repository.GetAll(new PartitionParams())
                            .ProfileResult
                            .Where(e => e.IsAnonymousEmployee == false);

                        profileResultRepository.Update(results);

                        var profileRepository = new DisconnectedProfileAppointmentGroupRepository(nativeDb);

                        var profiles = profileRepository.GetAll();

                        // Rows sharing EntityId, EntityName and GroupId collapse into one result.
                        // For example, three rows for appointment 5 in group 2 with alternative
                        // names A, A and B become one entry with names [A, B].
                        IEnumerable<ProfilesByAppointmentResult> profileAppointments = profiles.GroupBy(e =>
                                new { e.EntityId, e.EntityName, e.GroupId })
                            .Select(g => new ProfilesByAppointmentResult()
                            {
                                AppointmentId = g.Key.EntityId,
                                AppointmentName = g.Key.EntityName,
                                ProfileAlternativeNames = g.Select(e => e.ProfileAlternativeName).Distinct().ToList(),
                                GroupId = g.Key.GroupId
                            });

                        profileResultRepository.Update(profileAppointments);

                        // Commit runs only after both Update calls succeed; if either throws, the
                        // using block disposes the transaction without committing.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including a missing dataPath or nodeName, are only logged, so Run
                // returns normally to its caller.
                Logger.Error(ex);
            }
            finally
            {
                profileResultRepository?.Dispose();
            }
        }
    }
}
