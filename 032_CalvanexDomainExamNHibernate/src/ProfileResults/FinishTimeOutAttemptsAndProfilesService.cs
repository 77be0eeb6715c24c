/*
 * Closes exam attempts whose time limit has passed, then finalizes the profiles that depend on
 * them, in two independent batch jobs. FinishAttemptsAndProfiles pages through open attempts by
 * id. Inside one unit of work per page it stamps a finish time and a pass flag on each expired
 * attempt. Only after that commit does it run the profile finish for each passed attempt, each in
 * its own unit of work, so a failure is logged without undoing the others. FinishExceedProfiles
 * repeatedly loads a batch of not-passed profiles for a date, stamps that date as their finish
 * time and hands the batch to the manual finalizer. Both loops stop once a batch comes back
 * smaller than take.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.ProfileResults;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using log4net;

using Calvanex.Domain.LearningCenter.Views;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    using ExamTimeLimit = Calvanex.Domain.LearningCenter.NotPersisted.ExamTimeLimit;
    public class FinishTimeOutAttemptsAndProfilesService : IFinishTimeOutAttemptsAndProfilesService
    {
        private IRepository<ExamAttemptSchema, Guid> _attemptRepo;
        private IDisconnectedExceededAttemptsRepository _disconnectedExceededAttemptsRepository;
        private IUnitOfWorkFactory _unitOfWorkFactory;
        private IPfofileFinishByAttemptService _profileResultService;
        /// <summary>
        /// Used only to log failures while finishing profiles after the attempts page is committed.
        /// </summary>
        private readonly ILog _logger = Log.CreateLogger("calvanex-finish-attempt-and-profile", "ALL");
        private IDisconnectedManualProfileFinalizer _disconnectedManualProfileFinalizer;
        private readonly IDisconnectedEmployeeNotPassedProfilesPartitionRepository _employeeNotPassedProfilesPartitionRepository;

        public FinishTimeOutAttemptsAndProfilesService(
            IRepository<ExamAttemptSchema, Guid> attemptRepo,
            IDisconnectedExceededAttemptsRepository disconnectedExceededAttemptsRepository,
            IUnitOfWorkFactory unitOfWorkFactory,
            IPfofileFinishByAttemptService profileResultService,
            IDisconnectedManualProfileFinalizer disconnectedManualProfileFinalizer,
            IDisconnectedEmployeeNotPassedProfilesPartitionRepository employeeNotPassedProfilesPartitionRepository)
        {
            _attemptRepo = attemptRepo;
            _disconnectedExceededAttemptsRepository = disconnectedExceededAttemptsRepository;
            _unitOfWorkFactory = unitOfWorkFactory;
            _profileResultService = profileResultService;
            _disconnectedManualProfileFinalizer = disconnectedManualProfileFinalizer;
            _employeeNotPassedProfilesPartitionRepository = employeeNotPassedProfilesPartitionRepository;
        }

        /// <summary>
        /// take is the page size and startTimeBorder limits the run to attempts started at or after
        /// it. now is passed in, so every attempt in a run is judged against the same instant.
        /// </summary>
        public void FinishAttemptsAndProfiles(int take, DateTime startTimeBorder, DateTime now)
        {
            var count = 0;
            // Counts only attempts seen but not yet expired, which still match the query on later
            // pages, so Skip jumps over them. Updated attempts are not counted, so the paging
            // assumes they no longer match the filter on the next query.
            var skipped = 0;
            // The set stops the same attempt and employee pair from being finished twice within a
            // page. It is cleared at the end of each pass.
            var profiles = new HashSet<(Guid AttemptId, Guid EmployeeId)>();

            do
            {
                using (var uow = _unitOfWorkFactory.Create())
                {
                    // Ordering by Id keeps the order stable, so the Skip offset means the same
                    // thing on every pass.
                    var ids = _attemptRepo.Where(x => x.StartTime >= startTimeBorder && !x.IsFinished && !x.IsDeleted)
                        .OrderBy(x => x.Id)
                        .Skip(skipped)
                        .Take(take)
                        .Select(x => x.Id)
                        .ToArray();

                    // An empty page ends the loop even when the previous page was full.
                    if (ids.Length == 0)
                        break;

                    var attempts = _disconnectedExceededAttemptsRepository.GetAll(ids);
                    // The loop condition uses the number of attempts the detailed repository
                    // returned, not ids.Length.
                    count = attempts.Count;
                    // Finds attempts where every task counts as an error and no answer was ever
                    // recorded. Only these are checked for duplicates.
                    var zeroAttempts = attempts.Where(x => x.ErrorCount == x.TaskCount)
                                           .Where(x => !x.LastAnswerTime.HasValue)
                                           .Select(x => x.Id)
                                           .ToArray();

                    ICollection<Guid> duplicates = new Collection<Guid>();
                    // The duplicate lookup is skipped when there are no such attempts, and the
                    // empty collection then matches nothing.
                    if (zeroAttempts.Any())
                        duplicates = _disconnectedExceededAttemptsRepository.GetDuplicates(zeroAttempts);

                    foreach (var attempt in attempts)
                    {
                        // With MaxValue as the default, a TimeMode not listed below never expires,
                        // so such an attempt is always counted in skipped.
                        var threshold = DateTime.MaxValue;
                        switch (attempt.TimeMode)
                        {
                            case ExamTimeLimit.PerDay:
                                threshold = attempt.StartTime.AddDays(1);
                                break;
                            case ExamTimeLimit.PerEntireExam:
                                threshold = attempt.StartTime.AddMinutes(attempt.TimeLimit);
                                break;
                            case ExamTimeLimit.PerTask:
                                // The limit is per task, so for example TimeLimit 2 and TaskCount
                                // 10 give StartTime plus 20 minutes.
                                threshold = attempt.StartTime.AddMinutes(attempt.TimeLimit * attempt.TaskCount);
                                break;
                        }

                        if (threshold < now)
                        {
                            // A duplicate is soft-deleted and given a finish one second after its
                            // start, whatever its time mode.
                            if (duplicates.Contains(attempt.Id))
                            {
                                attempt.IsDeleted = true;
                                attempt.FinishTime = attempt.StartTime.AddSeconds(1);
                            }
                            else if (attempt.TimeMode == ExamTimeLimit.PerDay)
                            {
                                // PerDay attempts finish at their last answer, or three seconds
                                // after start if there was none, rather than at the day deadline.
                                if (attempt.LastAnswerTime.HasValue)
                                {
                                    attempt.FinishTime = attempt.LastAnswerTime.Value;
                                }
                                else
                                {
                                    attempt.FinishTime = attempt.StartTime.AddSeconds(3);
                                }
                            }
                            else
                            {
                                attempt.FinishTime = threshold;
                            }

                            // This is also evaluated for duplicates. For attempts with no answers,
                            // ErrorCount equals TaskCount, so they pass only when MaxErrorsCount
                            // is at least TaskCount.
                            attempt.IsPassed = attempt.ErrorCount <= attempt.MaxErrorsCount;

                            if (attempt.IsPassed)
                                profiles.Add((attempt.Id, attempt.ConcreteEmployeeId));

                            _disconnectedExceededAttemptsRepository.Update(attempt);
                        }
                        else
                            skipped++;
                    }

                    // Committing the page first keeps attempts finished even if the profile work
                    // below fails.
                    uow.Commit();
                }

                // Each pair runs in its own unit of work, and an exception is logged and the loop
                // goes on. Because the set is then cleared, a failed pair is not retried in this
                // run.
                foreach (var pair in profiles)
                {
                    var (attemptId, employeeId) = pair;
                    try
                    {
                        using (var uow = _unitOfWorkFactory.Create())
                        {
                            _profileResultService.FinishProfilesOnAttemptFinish(employeeId, attemptId);
                            uow.Commit();
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                    }
                }

                profiles.Clear();
            }
            while (count >= take);
        }

        /// <summary>
        /// today is both the date the repository filters by and the finish time written to each
        /// profile.
        /// </summary>
        public void FinishExceedProfiles(int take, DateTime today)
        {
            var loadCount = 0;
            do
            {
                using (var uow = _unitOfWorkFactory.Create())
                {

                    var filter = new FlattenedProfileResultFilterWithSpecificDate
                    {
                        FetchSize = take,
                        SpecificDate = today
                    };
                    // There is no skip offset, so the loop relies on finalized profiles dropping
                    // out of the next query. Otherwise the same batch would be loaded again.
                    var profiles = _employeeNotPassedProfilesPartitionRepository.GetAll(filter);

                    loadCount = profiles.Count();
                    if (loadCount > 0)
                    {
                        // Before we call it, we need to set properly FinishDateTime 
                        foreach (var item in profiles)
                        {
                            item.FinishDateTime = today;
                        }

                        // The whole batch goes to the finalizer in one call, inside the current
                        // unit of work.
                        _disconnectedManualProfileFinalizer.InternalFinishProfile(
                            profiles,
                            true,
                            true,
                            String.Empty,
                            String.Empty,
                            false);

                        // The commit happens only when something was loaded. An empty batch writes
                        // nothing and ends the loop.
                        uow.Commit();
                    }
                }
            }
            while (loadCount >= take);
        }
    }
}
