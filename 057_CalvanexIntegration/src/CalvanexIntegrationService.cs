/*
 * Wraps the remote exam and knowledge-control web API behind one service object. It syncs workers
 * and their professions, moves exam dates, queries schedules and exam journals, deletes journal
 * records and fetches rendered report streams. Each call builds a request contract from its
 * arguments, opens a new typed client on WebServiceBaseUri inside a using block, sends the
 * request, checks the reply and maps it into local entry types. Most calls run inside
 * ExecWithExceptionHandling, which logs every failure and turns WebException and
 * InvalidOperationException into UserReadableException. The methods throw
 * InvalidOperationException themselves on null or unacceptable replies, so those cases reach the
 * same user-facing message. Apart from the configuration read in the constructor and the shared
 * logger, nothing is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using log4net;
using Calvanex.Briefing.Configuration;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Integration.Client;
using Calvanex.Integration.Data;
using Calvanex.Integration.I18N;
using Calvanex.Service.Contract.AppointmentService.GetAllAppointmentsProfilesBunch;
using Calvanex.Service.Client;
using Calvanex.Service.Contract.EmployeeService;
using Calvanex.Service.Contract.EmployeeService.Exists;
using Calvanex.Service.Contract.EmployeeService.Position;
using Calvanex.Service.Contract.KnowledgeControl;
using Calvanex.Service.Contract.KnowledgeControl.Journal;
using Calvanex.Service.Contract.KnowledgeControl.Schedule.FilterSchedule;
using Calvanex.Service.Contract.KnowledgeControl.Schedule.ForEmployee;
using Calvanex.Service.Contract.KnowledgeControl.Shift;
using Calvanex.Service.Contract.ProfileService;
using Calvanex.Service.Contract.ReportingService;
using Calvanex.Service.Contract.SyncService.Employee;
using Calvanex.Reporting;
using Employee = Calvanex.Service.Contract.SyncService.Employee.Employee;
using Filter = Calvanex.Service.Contract.KnowledgeControl.Schedule.FilterSchedule.Filter;
using Page = Calvanex.Service.Contract.KnowledgeControl.Page;

namespace Calvanex.Integration
{
   

    /// <summary>
    /// Once construction succeeds, the public methods need no particular call order, because no
    /// client, reply or lookup result is cached on the instance.
    /// </summary>
    public class CalvanexIntegrationService
    {  
        /// <summary>
        /// Third segment of every schedule-report key. GetSchedulesReport appends it to each
        /// worker/profile pair, so profile id 12 gives a key ending in "_12_0".
        /// </summary>
        private  const int CommonExamType = 0;

        /// <summary>
        /// The checks run in a fixed order. A null config gives ArgumentNullException. Next, a
        /// disabled integration flag gives UserReadableException, even when the base URI is also
        /// blank. Only then is a blank or whitespace URI rejected with ArgumentException. No
        /// instance exists unless all three checks pass, so every instance has a non-blank base
        /// URI.
        /// </summary>
        public CalvanexIntegrationService(BriefingReadonlyXmlConfig config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            if (!config.EnableCalvanexOKSIntegration)
            {
                throw new UserReadableException(CalvanexIntegration.ErrorCalvanexIntegrationIsDisabled);
            }
            
            if (string.IsNullOrWhiteSpace(config.CalvanexOKSIntegrationApiBaseUri))
            {
                throw new ArgumentException("'config.CalvanexOKSIntegrationApiBaseUri' is null or empty string");
            }

            // Both values are stored once here and never reassigned. Every client created later is
            // built from WebServiceBaseUri.
            Config = config;
            WebServiceBaseUri = config.CalvanexOKSIntegrationApiBaseUri;
        }

        public BriefingReadonlyXmlConfig Config { get;  }
        public string WebServiceBaseUri { get; }

        /// <summary>
        /// Static, so all instances write to the same "calvanex.integration" logger. It takes the
        /// success messages of each method and, through ExecWithExceptionHandling, every caught
        /// exception.
        /// </summary>
        private static ILog Log { get; } = JALNOTIX.Core.Logging.Log.CreateLogger("calvanex.integration");

        /// <summary>
        /// Returns false only when the remote sync reports EmployeeSyncState.Error. Any other state
        /// is logged and counted as success. companyName is sent as given, with no null check.
        /// </summary>
        public bool SyncWorker(Worker worker, string companyName)
        {
            if (worker == null)
            {
                throw new ArgumentNullException("worker");
            }

            // The request is built before the exception wrapper runs. A worker whose Subdivision
            // is null therefore fails here with a NullReferenceException that is neither logged
            // nor turned into a user-readable message.
            var syncEmployeeRequest = new SyncEmployee
                                          {
                                              Employee = new Employee
                                                             {
                                                                 Id = worker.Guid,
                                                                 Company = companyName,
                                                                 Name = worker.Name,
                                                                 Surname = worker.SecondName,
                                                                 ThirdName = worker.ThirdName,
                                                                 Number = worker.Number,
                                                                 Group = worker.Subdivision.Name,
                                                                 IsAbsent = worker.IsTemporarilyAbsent,                                                           
                                                             }
                                          };
            
            // A transport failure inside this delegate becomes a UserReadableException through
            // ExecWithExceptionHandling rather than a false result. False is kept for a reply the
            // service itself marks as Error.
            return ExecWithExceptionHandling(() =>
                                                     {
                                                         using (var client = new SyncEmployeeServiceClient(WebServiceBaseUri))
                                                         {
                                                             var response = client.Post(syncEmployeeRequest);

                                                             // An Error reply is logged at info level, with the
                                                             // worker guid and state, and not as an error.
                                                             if (response.Result == EmployeeSyncState.Error)
                                                             {
                                                                 Log.InfoFormat("Failed to process worker sync: worker with Guid='{0}' sync returned status is {1}",
                                                                                worker.Guid, response.Result);
                                                                 return false;
                                                             }

                                                             // The actual state is logged rather than a fixed
                                                             // word, because the states treated as success can
                                                             // still differ from one another.
                                                             Log.InfoFormat("Successfully processed worker sync: worker with Guid='{0}' is {1}", 
                                                                 worker.Guid, response.Result);
                                                             

                                                             return true;
                                                         }
                                                     });
        }


        /// <summary>
        /// Either completes or throws; there is no return value. Only a null profession is rejected
        /// up front, so an empty string goes to the service unchanged.
        /// </summary>
        public void AssignWorkerProfession(Guid workerId, string profession)
        {
            if (profession == null)
            {
                throw new ArgumentNullException("profession");
            }

            var request = new AddEmployeePosition 
            {
                 EmployeeId = workerId,
                 Position = profession
            };

            // The post runs inside the wrapper, so a transport failure reaches the caller as the
            // connection-issue message and not as a WebException.
            this.ExecWithExceptionHandling(() =>
                                                 {
                                                     using (var client = new EmployeeServiceClient(this.WebServiceBaseUri))
                                                     {
                                                         var response = client.Post(request);
                                                         // A missing reply and an unaccepted state both throw
                                                         // InvalidOperationException. The wrapper logs it and
                                                         // replaces it with the incorrect-behavior
                                                         // UserReadableException.
                                                         if (response == null)
                                                         {
                                                             throw new InvalidOperationException(
                                                                 "Worker profession assigning service didn't return result");
                                                         }
                                                         // Skipped is accepted alongside Success, so a call
                                                         // the service chooses to skip still completes
                                                         // without an exception.
                                                         if ((response.Result != EmployeePositionState.Success) && 
                                                            (response.Result != EmployeePositionState.Skipped))
                                                         {
                                                             throw new InvalidOperationException(
                                                                 string.Format("Worker profession assigning service returned invalid result: {0}",
                                                                               response.Result));
                                                         }

                                                         Log.InfoFormat(
                                                             "Worker profession assigning service returned valid result ({0})",
                                                             response.Result);
                                                     }
                                                 });
        }

        /// <summary>
        /// The params array lets callers pass one or several professions. Null and zero-length
        /// arrays are rejected before any request is built.
        /// </summary>
        public void RemoveWorkerProfessions(Guid workerId, params string[] professions)
        {
            if (professions == null)
            {
                throw new ArgumentNullException("professions");
            }

            if (professions.Length == 0)
            {
                throw new ArgumentException("professions is empty array");
            }

            var request = new RemoveEmployeePositions
                              {
                                  EmployeeId = workerId,
                                  Positions = professions
                              };

            this.ExecWithExceptionHandling(() =>
                                                 {
                                                     using (var client = new EmployeeServiceClient(this.WebServiceBaseUri))
                                                     {
                                                         var response = client.Post(request);
                                                         // An empty Results array is treated like no reply at
                                                         // all. The call fails even though no item reported a
                                                         // bad state.
                                                         if (response?.Results == null || response.Results.Length == 0)
                                                         {
                                                             throw new InvalidOperationException(
                                                                 "Worker professions removing service didn't return result");
                                                         }
                                                         // Every item must be Removed or Skipped. For
                                                         // example, results [Removed, Skipped] pass and log a
                                                         // count of 2. Any other value in any position fails
                                                         // the whole call, and the exception message lists
                                                         // every returned state.
                                                         if (response.Results.Any(r => (r != EmployeePositionState.Removed) && 
                                                            (r != EmployeePositionState.Skipped)))
                                                         {
                                                             throw new InvalidOperationException(
                                                                 string.Format(
                                                                     "Worker professions removing service didn't return valid result on all items: {0}",
                                                                     string.Join(", ", response.Results)));
                                                         }

                                                         Log.InfoFormat(
                                                             "Worker professions removing service returned valid result on all items ({0})",
                                                             response.Results.Length);
                                                     }
                                                 });
        }
                                                
      
        /// <summary>
        /// Uses a GET keyed by the employee id. If the response object is null, reading Exists
        /// raises NullReferenceException, which the wrapper logs and rethrows unchanged.
        /// </summary>
        public bool CheckWorkerExists(Guid workerGuid)
        {
            return this.ExecWithExceptionHandling(() =>
            {
                using (var client = new EmployeeServiceClient(this.WebServiceBaseUri))
                {
                    var results = client.Get(new EmployeeExists {EmployeeId = workerGuid});
                    Log.InfoFormat("Successfully processed worker existence request: worker with Guid='{0}' {1}",
                        workerGuid, (results.Exists ? "exists" : "doesn't exist"));

                    return results.Exists;
                }
            });
        }

        /// <summary>
        /// Moves the worker's next exam date for the profiles tied to the profession and returns
        /// one profile result id from the reply. Null, empty or whitespace professions are rejected
        /// before the request is built.
        /// </summary>
        public int ShiftExam(Guid workerGuid, string profession, DateTime date)
        {
            if(string.IsNullOrWhiteSpace(profession))
                throw new ArgumentException("'profession' is null or empty string");

            var shiftRequest = new ShiftProfilesByPosition
                                   {
                                       EmployeeId = workerGuid,
                                       Position = profession,
                                       NextDate = date
                                   };

            return this.ExecWithExceptionHandling(() =>
            {
                ShiftProfilesByPositionResponse results;
                using (var client = new ShiftProfilesServiceClient(this.WebServiceBaseUri))
                {
                    // The client is disposed before the reply is examined; only the response
                    // object is used afterwards.
                    results = client.Post(shiftRequest);
                }

                Log.InfoFormat("Successfully processed worker's exam shift: worker='{0}', profession='{1}', date='{2}'",
                               workerGuid, profession, date);
                

                // The ids are collected into a list once, so the empty and multiple-profile checks
                // below work on the same values.
                var profilesForWorkerAndProfession = results.ProfileResults.Select(pr => pr.ProfileResultId).ToList();

                // Having no matching profile is a user-facing error formatted with the profession
                // name. It is thrown inside the wrapped delegate, so it passes through the
                // wrapper's handlers and is logged there as well.
                if (!profilesForWorkerAndProfession.Any())
                {
                    Log.ErrorFormat("Worker (guid={0}) hasn't been assigned any profiles related to profession '{1}'.",
                                    workerGuid, profession);

                    throw new UserReadableException(
                        string.Format(CalvanexIntegration.ErrorWorkerHasNotBeenAssignedExamProfileOnProfession, profession));
                }

                // Take(2) stops after two ids, which is enough to tell one from many. With ids
                // [41, 57] a warning is logged and the method still returns 41.
                if (profilesForWorkerAndProfession.Take(2).Count() > 1)
                {
                    Log.WarnFormat("Worker (guid={0}) has been assigned more than one profiles related to profession '{1}'.",
                                    workerGuid, profession);
                }

                // The first id in the service's order is the result, e.g. 41 in the example above;
                // any further ids are only reported by the warning.
                return results.ProfileResults.Select(pr => pr.ProfileResultId).First();
            });  
        }

        /// <summary>
        /// Sends all workers in one bulk request and returns the raw response contract, with no
        /// checks or logging. It is not wrapped in ExecWithExceptionHandling, so network and
        /// protocol errors reach the caller in their original form. A null shiftToDate is passed
        /// through as it is.
        /// </summary>
        public BulkShiftProfilesByNamesResponse ShiftProfiles(ICollection<EmployeeDto> workers, DateTime?  shiftToDate)
        {
            var shiftRequest = new BulkShiftProfilesByNames
            {
                ShiftToDate = shiftToDate,                
                Workers = workers
            };
            // The client is disposed when the using block ends, after Post has returned the
            // response object.
            using (var client = new ShiftProfilesServiceClient(this.WebServiceBaseUri))
            {
                return client.Post(shiftRequest);
            }
        }

        /// <summary>
        /// Follows the same flow as ShiftExam but targets a single profile by name, so there is no
        /// empty or multiple-result check. Only a null profileName is rejected; an empty name goes
        /// to the service.
        /// </summary>
        public int ShiftExamByProfile(Guid workerGuid, string profileName, DateTime date)
        {
            if (profileName == null)
                throw new ArgumentNullException("profileName");

            var shiftRequest = new ShiftProfileByName
                                   {
                                       EmployeeId = workerGuid,
                                       ProfileName = profileName,
                                       NextDate = date
                                   };

            return this.ExecWithExceptionHandling(() =>
                                                     {
                                                         ShiftProfileByNameResponse results;
                                                         using (var client = new ShiftProfilesServiceClient(this.WebServiceBaseUri))
                                                         {
                                                             results = client.Post(shiftRequest);
                                                         }

                                                         Log.InfoFormat(
                                                             "Successfully processed worker's exam shift: worker='{0}', profileName='{1}', date='{2}'",
                                                             workerGuid, profileName, date);


                                                         // A reply whose ProfileResult is null raises
                                                         // NullReferenceException here, which the wrapper
                                                         // logs and rethrows unchanged.
                                                         return results.ProfileResult.ProfileResultId;
                                                     });
        }

        /// <summary>
        /// Returns the schedule entries that match the filter, mapped to CalvanexScheduleEntry.
        /// Every filter argument is forwarded unchanged, including null arrays and dates, and Page
        /// is left null.
        /// </summary>
        public CalvanexScheduleEntry[] GetFilteredSchedule(Guid[] workerGuids, string[] professions, DateTime? fromDate, DateTime? toDate,
            int[] upcoming,
            int? overdue, 
            bool weakConstraints = false,
            bool onlyProfilesForEmailNotification = false)
        {
            // With weakConstraints set, a null or empty worker list short-circuits to an empty
            // array and no request is sent. Without it, the same inputs are forwarded to the
            // service as they are.
            if (weakConstraints)
            {
                if (workerGuids == null || workerGuids.Length == 0)
                {
                    return new CalvanexScheduleEntry[] {};
                }
            }

            var request = new FilterSchedule 
            {
                Filter = new Filter 
                             {
                                 Employees = workerGuids,
                                 Positions = professions,
                                 FromDate = fromDate,
                                 ToDate = toDate,
                                Upcoming = upcoming,
                                Overdue = overdue,
                                OnlyProfilesForEmailNotification = onlyProfilesForEmailNotification
                             },
                Page = null
            };

            // The null check, the projection and the logging below all run inside the wrapper.
            return this.ExecWithExceptionHandling(() =>
                                                      {
                                                          CalvanexScheduleEntry[] result;
                                                          using (var client = new ScheduleServiceClient(this.WebServiceBaseUri))
                                                          {
                                                              var response = client.Post(request);
                                                              // A null reply becomes InvalidOperationException and
                                                              // so yields the incorrect-behavior message.
                                                              if (response == null)
                                                              {
                                                                  throw new InvalidOperationException(
                                                                      "ScheduleServiceClient returns null on FilterSchedule request.");
                                                              }
                                                              // ToArray runs inside the using block, so every
                                                              // entry is copied out before the client is disposed.
                                                              // Each returned item needs non-null Employee and
                                                              // Profile objects for the projection to succeed.
                                                              result = response.FilteredSchedule.Select(s => new CalvanexScheduleEntry
                                                                                                                 {
                                                                                                                     EmployeeId = s.Employee.Id,
                                                                                                                     ProfileId = s.Profile.Id,
                                                                                                                     ProfileTitle = s.Profile.Title,
                                                                                                                     PreviousDate = s.PreviousDate,
                                                                                                                     NextDate = s.NextDate,
                                                                                                                     IsUnscheduled = s.IsUnscheduled,
                                                                                                                     IsClosedProfile = s.IsClosedProfile,
                                                                                                                 }).ToArray();

                                                          }

                                                          // Null arrays are logged as the literal "null", so a
                                                          // missing filter can be told apart from an empty
                                                          // one, which joins to an empty string. Upcoming,
                                                          // overdue and the notification flag are not logged.
                                                          Log.InfoFormat(
                                                              "Successfully retrieved worker's schedule entries ({0}) by filter: workers='{1}', professions='{2}', fromDate='{3}', toDate='{4}'",
                                                              result.Length,
                                                              workerGuids == null ? "null" : string.Join(",", workerGuids),
                                                              professions == null ? "null" : string.Join(",", professions),
                                                              Convert.ToString(fromDate),
                                                              Convert.ToString(toDate));


                                                          return result;
                                                      });
        }

        /// <summary>
        /// Counts the schedule entries whose profile id is in the profile list given for that
        /// entry's worker. A null or empty dictionary returns 0 without calling the service.
        /// </summary>
        public int GetFilteredScheduleCount(IDictionary<Guid, int[]> workerProfiles, string[] professions, DateTime ? fromDate, DateTime ? toDate)
        {
            int results;

            if (workerProfiles == null || workerProfiles.Count == 0)
            {
                return 0;
            }

            // Only the dictionary keys go to the service, and Upcoming, Overdue and the
            // notification flag are fixed. The per-worker profile lists are applied locally after
            // the reply arrives.
            var request = new FilterSchedule 
            {
                Filter = new Filter 
                             {
                                 Employees = workerProfiles.Keys.ToArray(),
                                 Positions = professions,
                                 FromDate = fromDate,
                                 ToDate = toDate,
                                 Upcoming = null,
                                 Overdue = null,
                                 OnlyProfilesForEmailNotification = false,
                             },
                Page = null
            };

            return this.ExecWithExceptionHandling(() =>
            {
                using (var client = new ScheduleServiceClient(WebServiceBaseUri))
                {
                    FilterScheduleResponse response = client.Post(request);

                    if (response == null)
                    {
                        throw new InvalidOperationException("ScheduleServiceClient returns null on FilterSchedule request.");
                    }

                    // For workerProfiles {A: [1, 2]}, a reply with (A,1), (A,3) and (A,2) counts
                    // 2. Every employee in the reply must be a key of the dictionary; an unknown
                    // id throws KeyNotFoundException, which is logged and rethrown unchanged. The
                    // count goes into the outer local, which the log line below reads.
                    results = response.FilteredSchedule.Select(s => new { EmployeeId = s.Employee.Id, ProfileId = s.Profile.Id })
                                                       .Where(e => workerProfiles[e.EmployeeId].Contains(e.ProfileId))
                                                       .Count();
                }

                Log.InfoFormat("Successfully retrieved count of worker's schedule entries ({0}) by filter: workers='{1}', professions='{2}', fromDate='{3}', toDate='{4}'",
                    results,
                    string.Join(",", workerProfiles),
                    professions == null ? "null" : string.Join(",", professions),
                    Convert.ToString(fromDate),
                    Convert.ToString(toDate));

                return results;
            });
        }

        /// <summary>
        /// Returns one item per worker that has exams, holding the worker's full name and a link
        /// for each exam. Null and empty worker arrays are rejected. referrer and withTicketsOnly
        /// are passed to the service unchanged.
        /// </summary>
        public CalvanexExamWorkerSchedule[] GetWorkerExams(
            Guid[] workerGuids,
            DateTime? fromDate,
            DateTime? toDate,
            string referrer,
            bool withTicketsOnly)
        {
            if (workerGuids == null)
            {
                throw new ArgumentNullException("workerGuids");
            }

            if (workerGuids.Length == 0)
            {
                throw new ArgumentException("Array of worker's guids cannot be empty", "workerGuids");
            }

            // ProfileIds is read from the local repository while the request is built, before the
            // wrapper runs. A data-access failure in GetProfiles is therefore not turned into a
            // UserReadableException.
            var request = new GetKnowledgeControlForEmployees 
                { 
                    Employees = workerGuids,
                    FromDate = fromDate,
                    ToDate = toDate,
                    Referer = referrer,
                    WithTicketsOnly = withTicketsOnly,
                    ProfileIds = GetProfiles(workerGuids)
                };

            return this.ExecWithExceptionHandling(() =>
                {
                    CalvanexExamWorkerSchedule[] result;
                    using (var client = new ScheduleServiceClient(this.WebServiceBaseUri))
                    {
                        var response = client.Post(request);
                        if (response == null)
                        {
                            throw new InvalidOperationException(
                                "ScheduleServiceClient returns null on GetKnowledgeControlForEmployees request.");
                        }
                        // EmployeesHavingExams is read as key/value pairs: the key gives the
                        // worker name and the value the exams. The state is chosen in order. A
                        // passed preparation training wins over everything else. Otherwise a
                        // finished exam is Passed or Failed according to IsPassed, and an
                        // unfinished one is ReadyToPass. For example, preparation false, finished
                        // true and passed false gives Failed.
                        result =
                            response.EmployeesHavingExams.Select(
                                entry => new CalvanexExamWorkerSchedule
                                    {
                                        WorkerName = entry.Key.FullName,
                                        Exams = entry.Value.Select(exam => new CalvanexExamLink
                                            {
                                                Title = exam.FullName,
                                                Url = exam.TestUrl,
                                                WebMethod = exam.TestUrlRequestMethod,
                                                State = exam.IsPreparationPassedTraining
                                                              ? CalvanexExamState.PassedPreparation
                                                              : exam.IsFinished
                                                                    ? exam.IsPassed
                                                                          ? CalvanexExamState.Passed
                                                                          : CalvanexExamState.Failed
                                                                    : CalvanexExamState.ReadyToPass
                                            }).ToArray(),
                                    }).ToArray();
                    }

                    // result.Length counts workers, not exams, because each array item groups all
                    // exams of one worker.
                    Log.InfoFormat(
                        "Successfully retrieved worker's schedule entries ({0}): workers='{1}', referrer='{2}', fromDate='{3}', toDate='{4}'",
                        result.Length,
                        string.Join(",", workerGuids),
                        referrer,
                        Convert.ToString(fromDate),
                        Convert.ToString(toDate));
                    	
                    return result;
                });
            	
        }

        /// <summary>
        /// Uses the same filter as GetWorkerExams, minus the referrer, but asks the service for a
        /// count instead of fetching the exams. The worker array rules are the same: null or empty
        /// is rejected before any work.
        /// </summary>
        public int GetWorkerExamCount(
            Guid[] workerGuids,
            DateTime? fromDate,
            DateTime? toDate,
            bool withTicketsOnly)
        {
            if (workerGuids == null)
            {
                throw new ArgumentNullException("workerGuids");
            }

            if (workerGuids.Length == 0)
            {
                throw new ArgumentException("Array of worker's guids cannot be empty", "workerGuids");
            }

            // The count request wraps a full GetKnowledgeControlForEmployees. The profile ids are
            // therefore looked up from the repository here, outside the wrapper, just as for the
            // list query.
            var request = new CountKnowledgeControlForEmployees
                { 
                    Params = new GetKnowledgeControlForEmployees()
                    {
                        Employees = workerGuids, 
                        FromDate = fromDate,
                        ToDate = toDate,
                        WithTicketsOnly = withTicketsOnly,
                        ProfileIds = GetProfiles(workerGuids)
                    }
                };

            return this.ExecWithExceptionHandling(() =>
                {
                    using (var client = new ScheduleServiceClient(this.WebServiceBaseUri))
                    {
                        var response = client.Post(request);
                        if (response == null)
                        {
                            throw new InvalidOperationException(
                                "ScheduleServiceClient returns null on CountKnowledgeControlForEmployees request.");
                        }

                        Log.InfoFormat(
                            "Successfully retrieved worker's exams count ({0}): workers='{1}', , fromDate='{2}', toDate='{3}'",
                            response.Count,
                            string.Join(",", workerGuids),
                            Convert.ToString(fromDate),
                            Convert.ToString(toDate));
                    	
                        return response.Count;
                    }
                });
        		
        }

        /// <summary>
        /// Looks up journal records by profile result id, such as the ids returned by ShiftExam or
        /// ShiftExamByProfile. The ids are not validated, so null or empty arrays reach the service
        /// filter as they are.
        /// </summary>
        public CalvanexExamJournalEntry[] GetExamResults(int[] profileResultIds)
        {
            var request = new JournalData
                              {
                                  Filter = new Calvanex.Service.Contract.KnowledgeControl.Journal.Filter
                                               {
                                                   ProfileResultIds = profileResultIds
                                               },
                                  Page = null
                              };

            // As in the schedule queries, the reply is checked for null and projected while the
            // client is still open.
            return this.ExecWithExceptionHandling(() =>
                                                     {
                                                         CalvanexExamJournalEntry[] result;
                                                         using (var client = new JournalServiceClient(WebServiceBaseUri))
                                                         {
                                                             var response = client.Post(request);
                                                             if (response == null)
                                                             {
                                                                 throw new InvalidOperationException("JournalServiceClient returns null on JournalData request.");
                                                             }

                                                             // Each record keeps only the pass date, employee id,
                                                             // profile result id and exam title. A record without
                                                             // Employee raises NullReferenceException inside the
                                                             // projection.
                                                             result = response.Records.Select(entry => new CalvanexExamJournalEntry
                                                                                                           {
                                                                                                               DatePassed = entry.DatePassed,
                                                                                                               EmployeeId = entry.Employee.Id,
                                                                                                               ProfileResultId = entry.ProfileResultId,
                                                                                                               Title = entry.KnowledgeControlTitle,
                                                                                                           }).ToArray();
                                                         }
                                 
                                                         Log.Info(
                                                             string.Format(
                                                                 "Successfully retrieved worker's exam result entries ({0}): profile results='{1}'",
                                                                 result.Length,
                                                                 string.Join(",", profileResultIds)));        
                                                     
                                                         return result;
                                                     });
        }

        /// <summary>
        /// Uses the same query and mapping as the other overload, but filters by workers,
        /// professions and a date range instead of result ids. Any argument may be null and is sent
        /// unchanged.
        /// </summary>
        public CalvanexExamJournalEntry[] GetExamResults(Guid[] workerGuids, string[] professions, DateTime? fromDate, DateTime? toDate)
        {
            var request = new JournalData
                              {
                                  Filter = new Calvanex.Service.Contract.KnowledgeControl.Journal.Filter
                                               {
                                                   Employees = workerGuids,
                                                   Positions = professions,
                                                   FromDate = fromDate,
                                                   ToDate = toDate,
                                               },
                                  Page = null
                              };

            return this.ExecWithExceptionHandling(() =>
            {
                CalvanexExamJournalEntry[] result;
                using (var client = new JournalServiceClient(WebServiceBaseUri))
                {
                    var response = client.Post(request);
                    if (response == null)
                    {
                        throw new InvalidOperationException("JournalServiceClient returns null on JournalData request.");
                    }

                    result = response.Records.Select(entry => new CalvanexExamJournalEntry
                    {
                        DatePassed = entry.DatePassed,
                        EmployeeId = entry.Employee.Id,
                        ProfileResultId = entry.ProfileResultId,
                        Title = entry.KnowledgeControlTitle,
                    }).ToArray();
                }

                // Null filter arrays are logged as "null" here, which the other overload does not
                // need because it logs only the id list.
                Log.InfoFormat(
                    "Successfully retrieved worker's exam result entries ({0}): workers='{1}', professions='{2}', fromDate='{3}', toDate='{4}'",
                    result.Length,
                    workerGuids == null ? "null" : string.Join(",", workerGuids),                  
                    professions == null ? "null" : string.Join(",", professions),
                    Convert.ToString(fromDate),
                    Convert.ToString(toDate));

                return result;
            });
        }

         /// <summary>
         /// Builds a schedule report request and returns the rendered file as a stream. The
         /// partitions and alternative profession names go to the renderer unchanged; only the
         /// worker/profile pairs are reformatted.
         /// </summary>
         public Stream GetSchedulesReport(
             IEnumerable<KeyValuePair<Guid, int>> workerGuidProfileIdPairs, 
             ICollection<SchedulePartition> briefingSchedulePartitions,
             Dictionary<string, string>  alternativeProfessionNames)
        {
            // The invariant culture keeps the profile ids in the report keys free of regional
            // formatting.
            var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
            var request = new GenerateReport 
                              {
                                  ReportFileName = Properties.Settings.Default.ExamSchedulesReportFileName,                                  
                                  AdditionalRenderValues = briefingSchedulePartitions,
                                  InputValues = new Collection<ReportDto>
                                                    {
                                                        new ReportDto
                                                            {
                                                                // Each pair becomes one key of the form
                                                                // guid_profileId_examType; a worker guid with
                                                                // profile id 12 gives "<guid>_12_0". The pairs are
                                                                // enumerated once, when ToArray runs during request
                                                                // construction.
                                                                Name = "KnowledgeControlSchedule",
                                                                Data = workerGuidProfileIdPairs.Select(e => string.Format("{0}_{1}_{2}",
                                                                                                                  e.Key, Convert.ToString(e.Value, invariantCulture), CommonExamType)).ToArray()
                                                            }
                                                    },
                                  AlternativeProfessionNames = alternativeProfessionNames,                                  
                                };

            return GetRenderedReportStream(request);
        }

         /// <summary>
         /// Renders the exam journal protocol for the given profile results. Only the id array is
         /// checked for null; the protocol number and the profession dictionary are sent as given.
         /// </summary>
         public Stream GetJournalReport(
             int[] profileResultIds, 
             string protocolNumber, 
             DateTime protocolDate, 
             Dictionary<string, string> professionsNamesDictionary)
        {
            if (profileResultIds == null)
            {
                throw new ArgumentNullException("profileResultIds");
            }

           // The date, the commission id and every profile result id are converted with the
           // invariant culture, so the renderer gets the same text whatever the process's current
           // culture is.
           var invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
           var request = new GenerateReport
                             {
                                 ReportFileName = Properties.Settings.Default.ExamJournalReportFileName,
                                 InputValues = new Collection<ReportDto>
                                                   {
                                                       new ReportDto
                                                           {
                                                               // The report gets four named inputs: Number and Date
                                                               // with one value each, CommissionId from application
                                                               // settings, and ProfileResults with one string per
                                                               // id. For example, ids [12, 40] give ["12", "40"].
                                                               Name = "Number",
                                                               Data = new[] { protocolNumber }
                                                           },
                                                       new ReportDto
                                                           {
                                                               Name = "Date",
                                                               Data = new[] { Convert.ToString(protocolDate, invariantCulture) }
                                                           },
                                                       new ReportDto
                                                           {
                                                               Name = "CommissionId",
                                                               Data = new[] { Convert.ToString(Properties.Settings.Default.ExamJournalReportCommissionId, invariantCulture) }
                                                           },
                                                       new ReportDto
                                                           {
                                                               Name = "ProfileResults",
                                                               Data = profileResultIds.Select(pr => Convert.ToString(pr, invariantCulture)).ToArray()
                                                           },
                                                   },
                                 AlternativeProfessionNames = professionsNamesDictionary
                             };

            return GetRenderedReportStream(request);
        }

        /// <summary>
        /// Deletes journal records by profile result id. Null and empty arrays are rejected before
        /// a request is built.
        /// </summary>
        public void RemoveExamResults(params int[] profileResultIds)
        {
            if (profileResultIds == null)
            {
                throw new ArgumentNullException("profileResultIds");
            }

            if (profileResultIds.Length == 0)
            {
                throw new ArgumentException("profileResultIds is empty array");
            }

            var request = new DeleteFromJournal
                              {
                                  ProfileResultIds = profileResultIds,
                              };                          

            this.ExecWithExceptionHandling(() =>
                                                 {
                                                     using (var client = new JournalServiceClient(this.WebServiceBaseUri))
                                                     {
                                                         var response = client.Post(request);
                                                         // A missing or empty DeletionResults array is
                                                         // treated as a failure of the whole call.
                                                         if (response?.DeletionResults == null || response.DeletionResults.Length == 0)
                                                         {
                                                             throw new InvalidOperationException(
                                                                 "Profile results removing service didn't return result");
                                                         }
                                                         // NotFound counts as success, so deleting ids that
                                                         // are already gone, or repeating the same call,
                                                         // completes without an exception. Any other state on
                                                         // any item fails the whole call and lists all states
                                                         // in the message.
                                                         if (response.DeletionResults.Any(r => (r != DeletionResult.Deleted) &&
                                                            (r != DeletionResult.NotFound)))
                                                         {
                                                             throw new InvalidOperationException(
                                                                 string.Format(
                                                                     "Profile results removing service didn't return valid result on all items: {0}",
                                                                     string.Join(", ", response.DeletionResults)));
                                                         }

                                                         Log.InfoFormat(
                                                             "Profile results removing service returned valid result on all items ({0})",
                                                             response.DeletionResults.Length);
                                                     }
                                                 });
        }

        /// <summary>
        /// Returns the raw response for the given profession names. The call is not wrapped in
        /// ExecWithExceptionHandling, so errors reach the caller unmapped and unlogged.
        /// </summary>
        public GetAllAppointmentsProfilesBunchResponse GetAllAppointmentsProfilesBunch(ICollection<string> professionNames)
        {
            using (var client = new AppointmentProfileServiceClient(this.WebServiceBaseUri))
            {
                return client.Post(new GetAllAppointmentsProfilesBunch
                {
                    ProfessionNames = professionNames,
                });
            }
        }

        /// <summary>
        /// Returns the ProfilesNamesByIds collection from the reply. Like the method above, it is
        /// unwrapped, and a null reply raises NullReferenceException at the property access.
        /// </summary>
        public ICollection<MapBriefingProfilesNamesByEnterpriseIdsDto> GetEnterpriseIdsBy(ICollection<string> profilesNames)
        {
            using (var client = new ProfileServiceClient(this.WebServiceBaseUri))
                return client.Post(new MapBriefingProfilesNamesByEnterpriseIds{ProfilesNames = profilesNames}).ProfilesNamesByIds;
        }

        /// <summary>
        /// Adapter for calls that return nothing. The action runs inside the generic overload as a
        /// Func&lt;object&gt; that returns null, so both overloads share one set of handlers.
        /// </summary>
        protected void ExecWithExceptionHandling(Action action)
        {
            ExecWithExceptionHandling<object>(() =>
                                                  {
                                                      action();
                                                      return null;
                                                  });
        }

        /// <summary>
        /// Runs func and maps its failures. The original exception and its stack trace are written
        /// only to the log; the user-readable replacement does not carry it as an inner exception.
        /// </summary>
        protected T ExecWithExceptionHandling<T>(Func<T> func)
        {
            try
            {
                return func.Invoke();
            }
            catch (System.Net.WebException wex)
            {
                // Network and HTTP-level failures become the connection-issue message.
                Log.Error(wex.ToString());
                throw new UserReadableException(CalvanexIntegration.ErrorCalvanexConnectionIssue);
            }
            catch (InvalidOperationException ex)
            {
                // Catches the InvalidOperationException thrown by the callers on null or
                // unaccepted replies, and any other InvalidOperationException raised inside func.
                // All of them are reported as incorrect service behavior.
                Log.Error(ex.ToString());
                throw new UserReadableException(CalvanexIntegration.ErrorCalvanexIntergrationServiceIncorrectBehavior);
            }
            catch (Exception ex)
            {
                // Anything else is logged and rethrown with a bare throw, so the original type and
                // stack trace reach the caller.
                Log.Error(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Shared by both report methods: it checks the request, posts it to the reporting client
        /// and returns the stream. The stream is not disposed here, so the caller owns it.
        /// </summary>
        private Stream GetRenderedReportStream(GenerateReport request)
        {
            if(request == null)
                throw new ArgumentNullException("request");

            // A blank ReportFileName, such as an empty application setting, fails with
            // ArgumentException before any network call. Because this check is outside the
            // wrapper, the failure is not logged.
            if(string.IsNullOrWhiteSpace(request.ReportFileName))
                throw new ArgumentException("'request.ReportFileName' is null or empty string");

            return ExecWithExceptionHandling(() =>
                                                   {
                                                       Stream result;
                                                       using (var client = new ReportingServiceClient(WebServiceBaseUri))
                                                       {
                                                           // A null stream counts as incorrect service behavior
                                                           // and is reported through the wrapper like the other
                                                           // null replies.
                                                           result = client.Post(request);

                                                           if (result == null)
                                                           {
                                                               throw new InvalidOperationException(
                                                                   string.Format(
                                                                       "ReportingServiceClient returns null on GenerateReport '{0}' request .",
                                                                       request.ReportFileName));
                                                           }
                                                       }


                                                       Log.InfoFormat("Successfully retrieved '{0}' report stream",
                                                                      request.ReportFileName);

                                                       return result;   
                                                   });
        }

        /// <summary>
        /// Collects the distinct SyncProfileId values of all profiles of the given workers from the
        /// local Worker repository. Workers with profiles {5, 7} and {7, 9} give [5, 7, 9]. Guids
        /// with no matching worker add nothing, so the result can be empty.
        /// </summary>
        protected int[] GetProfiles(Guid[] workerGuids)
        {
            // Distinct is applied after the profiles are flattened, so a profile shared by several
            // workers appears only once.
            return (from worker in JALNOTIX.Core.Data.Repository.Of<Worker>()
                                            where workerGuids.Contains(worker.Guid)
                                            from profile in worker.Profiles
                                            select profile.SyncProfileId).Distinct().ToArray();
        }
    }
}
