/*
 * Works out which workers are due for a preshift briefing and which have already passed one,
 * reading workers, primary profession references and passed test results through three
 * repositories. The candidate and monitoring methods find each worker's latest passed Preshift
 * result, turn it into whole calendar days since that date, and left-join that count onto active
 * workers whose primary profession has a preshift briefing. Workers with no passed result get
 * EmptyDaysPastColumnSign instead of a number. GetStatus maps that day text and the profession's
 * briefing period to a MonitoringStatus, and result lists are sorted with a comparer and then
 * reversed. GetMonitoringInfo also splits its rows into numbered day groups sized by the caller's
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.I18N;
using Worker = Calvanex.Briefing.Domain.Entities.Worker;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    public class PreshiftBriefingWorkersScheduler : IPreshiftBriefingWorkersScheduler
    {
        /// <summary>
        /// Workers are read here only to check that an active worker with a given number exists;
        /// candidate lists are built from profession references, which reach the worker, profession
        /// and subdivision.
        /// </summary>
        private readonly IRepository<Worker, int> _workersRepository;
        private readonly IRepository<BriefingTestResult, int> _testResultRepository;
        private readonly IRepository<ProfessionReference, int> _professionReferenceRepository;

        /// <summary>
        /// Marks a worker with no passed preshift result. GetStatus compares against this same
        /// value to return RequiredToPass, so the day text and the status stay consistent.
        /// </summary>
        public static readonly string EmptyDaysPastColumnSign = "-";

        public PreshiftBriefingWorkersScheduler(IRepository<Worker, int> workersRepository, IRepository<BriefingTestResult, int> testResultRepository,
            IRepository<ProfessionReference, int> professionReferenceRepository)
        {
            _workersRepository = workersRepository;
            _testResultRepository = testResultRepository;
            _professionReferenceRepository = professionReferenceRepository;
        }

        /// <summary>
        /// Формирует список обязанных пройти инструктаж (приближенный к формату дашборда)
        /// </summary>
        /// <param name="subdivisionId">Идентификатор подразделения</param>
        /// <param name="candidatesLimit">Лимит присылаемых сотрудников</param>
        /// <param name="fullNameFilter">Фильтер по ФИО</param>
        public ICollection<SelectWorkerInfo> GetCandidatesBy(int subdivisionId, int candidatesLimit, string fullNameFilter)
        {
            // A zero limit returns an empty collection before any repository is queried.
            if (candidatesLimit == 0)
            {
                return new Collection<SelectWorkerInfo>();
            }

            // Grouping and the Max run in the repository query; after AsEnumerable the day count
            // is worked out in memory from calendar dates, so a pass yesterday at 23:50 gives
            // DaysPassed = 1 and a pass earlier today gives 0.
            var daysPassedByWorker = _testResultRepository.Where(tr => tr.Worker.Subdivision.Id == subdivisionId && tr.BriefingType == BriefingType.Preshift && tr.IsPassed)
                .GroupBy(tr => tr.Worker.Id).Select(g => new { WorkerId = g.Key, LastPassDate = g.Max(tr => tr.ActualDate) }).AsEnumerable()
                .Select(o => new { o.WorkerId, DaysPassed = (int)(DateTime.Today - o.LastPassDate.Date).TotalDays }).ToList();

            // With a limit of 3 and three workers whose latest pass is today, nothing is returned.
            // The Any check keeps an empty history from reaching the count comparison. The limit
            // is compared only here; the returned list is not cut to it.
            if (daysPassedByWorker.Any() && daysPassedByWorker.Count(e => e.DaysPassed == 0) >= candidatesLimit)
            {
                return new Collection<SelectWorkerInfo>();
            }

            // Должны пройти исходя из доступности
            var workers = _professionReferenceRepository.Where(pr => pr.Worker.Subdivision.Id == subdivisionId 
                && pr.Worker.Subdivision.PreshiftBriefingsPerDay > 0 
                && pr.IsPrimary 
                && pr.Profession.PreshiftBriefing != null
                && pr.Worker.IsActive
                && pr.Worker.IsTemporarilyAbsent == false);

            // Case-insensitive substring match on "SecondName Name ThirdName", with the third name
            // and its space left out when it is null or blank; "ivan" matches a worker whose full
            // name contains "Ivan".
            if (!string.IsNullOrWhiteSpace(fullNameFilter))
            {
                workers = workers.Where(pr => (pr.Worker.SecondName + " " + pr.Worker.Name + ((pr.Worker.ThirdName != null && pr.Worker.ThirdName.Trim() != "") ? " " + pr.Worker.ThirdName : "")).ToLower().Contains(fullNameFilter.ToLower()));    
            }

            // ToList runs the query, so the access check below runs in memory on each row's
            // briefing code.
            var candidates = workers.Select(o => new
                {
                    WorkerId = o.Worker.Id,
                    WorkerFullName = o.Worker.SecondName + " " + o.Worker.Name + (o.Worker.ThirdName.Trim() != "" ? " " + o.Worker.ThirdName : ""),
                    Periodicity = o.Profession.PreshiftBriefingPeriod,
                    o.Profession.PreshiftBriefing.Code
                }).ToList();

            // The expiry flag is read once and reused for every candidate; rows whose briefing
            // code BriefingNotAccessible reports for that flag are dropped.
            bool isExpired = BriefingAccessService.IsActivationExpired();
            var potentialWorkers = candidates.Where(x => !BriefingAccessService.BriefingNotAccessible(isExpired, x.Code)).ToList();

            // A left join of candidates onto day counts: a worker with no passed result gets
            // DaysPassed = -1 and is always kept. Others are kept when DaysPassed is at least the
            // period, so with a period of 3 a worker last passed 3 days ago is listed and one
            // passed 2 days ago is not.
            var result = potentialWorkers.GroupJoin(daysPassedByWorker, period => period.WorkerId, days => days.WorkerId, (period, days) => new { period, days })
                .SelectMany(o => o.days.DefaultIfEmpty(new { WorkerId = o.period.WorkerId, DaysPassed = -1 }),
                    (o, d) => new { o.period.WorkerId, o.period.WorkerFullName, o.period.Periodicity, d.DaysPassed })
                .Where(o => o.DaysPassed >= o.Periodicity || o.DaysPassed == -1)
                .Select(o =>
                {
                    // The text form is what GetStatus parses, so -1 must become the empty sign and
                    // not "-1".
                    var daysPastSign = o.DaysPassed == -1 ? EmptyDaysPastColumnSign : o.DaysPassed.ToString();

                    return new SelectWorkerInfo
                        {
                            WorkerId = o.WorkerId,
                            WorkerFullName = o.WorkerFullName,
                            DaysPassed = daysPastSign,
                            Status = GetStatus(daysPastSign, o.Periodicity)
                        };
                }).ToList();

            // Reverse after the sort gives the comparer's order backwards.
            result.Sort(new SelectWorkerInfoComparer());
            result.Reverse();

            return result;
        }

        /// <summary>
        /// Возвращает информацию о прошедших инструктаж сотрудниках подразделения за сегодняшний день
        /// </summary>
        /// <param name="subdivisionId">Идентификатор подразделения</param>
        public ICollection<WorkerPhotoCardInfo> GetPassedTodayBy(int subdivisionId)
        {
            // Today's results are bounded by the range [Today, Today + 1 day), so any time of day
            // counts.
            var passedToday = _testResultRepository.Where(tr => tr.Worker.Subdivision.Id == subdivisionId 
                && tr.BriefingType == BriefingType.Preshift 
                && tr.IsPassed && tr.ActualDate >= DateTime.Today && tr.ActualDate < DateTime.Today.AddDays(1))
                .GroupBy(tr => tr.Worker.Id)
                .AsEnumerable()
                .Select(e =>
                {
                    // The grouping is done in memory after AsEnumerable; when a worker passed more
                    // than once today, only the latest result feeds the card.
                    var lastResult = e.OrderByDescending(o => o.ActualDate).First();

                    // Evidence comes from the login attached to that latest result, and
                    // professions are joined with ", ".
                    return new WorkerPhotoCardInfo
                    {
                        FullName = lastResult.Worker.ToString(),
                        Evidence = lastResult.Login.Evidence,
                        Professions = string.Join(", ", lastResult.Worker.Professions)
                    };
                }).ToList();

            return passedToday;
        }

        /// <summary>
        /// Формирует список обязанных пройти инструктаж (приближенный к формату дашборда)
        /// </summary>
        /// <param name="workerNumber">Таб.номер сотрудника</param>
        public ICollection<SelectWorkerInfo> GetCandidatesBy(string workerNumber, string fullNameFilter)
        {
            // No active worker with this number gives null, not an empty collection, so callers
            // can tell an unknown number apart from a worker who is not due.
            var exists = _workersRepository.Any(w => w.Number == workerNumber && w.IsActive);
            if (!exists)
            {
                return null;
            }

            // Unlike the subdivision overload, this query does not test IsTemporarilyAbsent.
            var workers = _professionReferenceRepository.Where(pr => pr.Worker.Number == workerNumber 
                && pr.Profession.PreshiftBriefing != null 
                && pr.Worker.Subdivision.PreshiftBriefingsPerDay > 0 
                && pr.IsPrimary
                && pr.Worker.IsActive);

            // Same full-name match as in the subdivision overload, applied to the references found
            // by number.
            if (!string.IsNullOrWhiteSpace(fullNameFilter))
            {
                workers = workers.Where(pr => (pr.Worker.SecondName + " " + pr.Worker.Name + ((pr.Worker.ThirdName != null && pr.Worker.ThirdName.Trim() != "") ? " " + pr.Worker.ThirdName : "")).ToLower().Contains(fullNameFilter.ToLower()));
            }

            var candidates = workers
                .Select(o => new
                    {
                        o.Worker.Id,
                        o.Worker,
                        o.Profession.PreshiftBriefingPeriod,
                        SubdivisionId = o.Worker.Subdivision.Id,
                        o.Profession.PreshiftBriefing.Code
                    })
                .ToList();

            // The access filter runs before subdivision ids are collected, so a subdivision whose
            // only candidates are inaccessible is not queried for results.
            bool isExpired = BriefingAccessService.IsActivationExpired();
            candidates = candidates.Where(x => !BriefingAccessService.BriefingNotAccessible(isExpired, x.Code)).ToList();

            // Every remaining candidate matched the same worker number, but the ids are gathered
            // as a set because the later queries work per subdivision.
            var subdivisionIds = candidates.Select(e => e.SubdivisionId).Distinct().ToArray();

            // One row per worker in those subdivisions, carrying the worker's latest pass date
            // together with the subdivision's daily briefing quota.
            var passedResults = _testResultRepository.Where(tr => subdivisionIds.Contains(tr.Worker.Subdivision.Id) && tr.BriefingType == BriefingType.Preshift && tr.IsPassed)
                .GroupBy(tr => new { tr.Worker, tr.Worker.Subdivision, tr.Worker.Subdivision.PreshiftBriefingsPerDay })
                .Select(g => new { WorkerId = g.Key.Worker.Id, SubdivisionId = g.Key.Subdivision.Id, g.Key.PreshiftBriefingsPerDay, LastPassDate = g.Max(tr => tr.ActualDate) })
                .ToList();

            var today = DateTime.Today;

            // A subdivision is full when the number of workers whose latest pass is today reaches
            // PreshiftBriefingsPerDay; with a quota of 5 and five such workers it is excluded.
            var filterBySubdivision = passedResults
                .Where(e => e.LastPassDate.Date == today)
                .GroupBy(e => new { e.SubdivisionId, e.PreshiftBriefingsPerDay })
                .Where(g => g.Count() >= g.Key.PreshiftBriefingsPerDay)
                .Select(g => g.Key.SubdivisionId).ToArray();

            // A dictionary keyed by id, so that the membership test on each candidate is a key
            // lookup.
            var notOverflownSubdivisions = subdivisionIds.Except(filterBySubdivision).ToDictionary(e => e);

            // Whole calendar days since each worker's latest pass, worked out the same way as in
            // the subdivision overload.
            var daysPassedByWorker = passedResults
                .Select(pr => new { pr.WorkerId, DaysPassed = (int)(today - pr.LastPassDate.Date).TotalDays })
                .ToList();

            // Candidates in full subdivisions are dropped first; the left join and the period
            // filter then work as in the subdivision overload, with -1 for a worker who never
            // passed.
            var result = candidates.Where(wp => notOverflownSubdivisions.ContainsKey(wp.Worker.Subdivision.Id))
                .GroupJoin(daysPassedByWorker, period => period.Worker.Id, days => days.WorkerId, (period, days) => new { period, days })
                .SelectMany(o => o.days.DefaultIfEmpty(new { WorkerId = o.period.Worker.Id, DaysPassed = -1 }),
                    (o, d) => new { WorkerId = o.period.Worker.Id, WorkerFullName = o.period.Worker.ToString(), Periodicity = o.period.PreshiftBriefingPeriod, d.DaysPassed })
                .Where(o => o.DaysPassed >= o.Periodicity || o.DaysPassed == -1)
                .Select(o =>
                {
                    var daysPastSign = o.DaysPassed == -1 ? EmptyDaysPastColumnSign : o.DaysPassed.ToString();

                    return new SelectWorkerInfo
                        {
                            WorkerId = o.WorkerId,
                            WorkerFullName = o.WorkerFullName,
                            DaysPassed = (o.DaysPassed == -1) ? EmptyDaysPastColumnSign : o.DaysPassed.ToString(),
                            Status = GetStatus(daysPastSign, o.Periodicity)
                        };
                }).ToList();

                // Sorted with the same comparer and reversal as the subdivision overload.
                result.Sort(new SelectWorkerInfoComparer());
                result.Reverse();

            return result;    
        }

        /// <summary>
        /// Формирует список идентификаторов подразделений с возможностью проведения инструктажа
        /// </summary>
        public ICollection<int> GetScheduledSubdivisionIds()
        {
            // Latest passed Preshift date per worker across all subdivisions, keyed by worker id
            // for the lookups below.
            var passedResults = _testResultRepository.Where(tr => tr.BriefingType == BriefingType.Preshift && tr.IsPassed)
                .GroupBy(e => e.Worker)
                .Select(g => new { WorkerId = g.Key.Id, LastPassDate = g.Max(tr => tr.ActualDate)}).ToDictionary(o => o.WorkerId);

            var today = DateTime.Today;

            // The reference query runs in the repository; the due check runs in memory after
            // AsEnumerable because it reads the dictionary.
            return _professionReferenceRepository.Where(pr => pr.Profession.PreshiftBriefing != null 
                    && pr.Worker.Subdivision.PreshiftBriefingsPerDay > 0 
                    && pr.IsPrimary
                    && pr.Worker.IsActive)
                    .Select(o => new { WorkerId = o.Worker.Id, ProfessionPeriod = o.Profession.PreshiftBriefingPeriod, SubdivisionId = o.Worker.Subdivision.Id })
                    .AsEnumerable()
                    .Where(o =>
                    {
                        if (passedResults.ContainsKey(o.WorkerId))
                        {
                            // Due when the last pass date plus the period is on or before today:
                            // with a period of 3, a pass three days ago gives today and counts.
                            if (passedResults[o.WorkerId].LastPassDate.Date.AddDays(o.ProfessionPeriod) <= today)
                            {
                                return true;
                            }

                            // A worker not yet due still puts the subdivision in the list when the
                            // latest pass was today.
                            return passedResults[o.WorkerId].LastPassDate.Date == today;
                        }

                        // Не проводился ни разу.
                        return true;
                    })
                    .Select(o => o.SubdivisionId).Distinct().ToList();
        }

        public MonitoringInfo GetMonitoringInfo(int subdivisionid, List<int> workShiftIds, int candidatesLimit, bool forCurrentDay)
        {
            // The caller's limit is stored as SubdivisionLimit and later sets the size of each day
            // group in GroupRows.
            var monitoringInfo = new MonitoringInfo
                                 {
                                     SubdivisionLimit = candidatesLimit
                                 };

            var today = DateTime.Today;

            // An empty shift list means every shift; otherwise only workers on the listed shifts
            // are counted.
            var passedResults = _testResultRepository.Where(tr => tr.Worker.Subdivision.Id == subdivisionid
                                                                  && (workShiftIds.Any() == false || workShiftIds.Contains(tr.Worker.WorkShift.Id))
                                                                  && tr.BriefingType == BriefingType.Preshift
                                                                  && tr.IsPassed
                                                                  && tr.Worker.Subdivision.PreshiftBriefingsPerDay > 0
                                                                  && !tr.Worker.IsTemporarilyAbsent);

            // Without the current day, today's results are left out, so days and statuses show the
            // state as it was before today; the status of today's passers is overwritten further
            // down.
            if (forCurrentDay == false)
            {
                passedResults = passedResults.Where(tr => tr.ActualDate.Date != today);
            }

            // Отбираем последние прохождения работниками инструктажей
            var passedWithLastDate = passedResults.GroupBy(tr => tr.Worker)
                .AsEnumerable()
                .Select(g => new { WorkerId = g.Key.Id, LastPassDate = g.Max(tr => tr.ActualDate), SubdivisionLimit = g.Key.Subdivision.PreshiftBriefingsPerDay })
                .Select(o => new { o.WorkerId, DaysPassed = ((int)(today - o.LastPassDate.Date).TotalDays).ToString(), o.SubdivisionLimit })
                .ToList();

            // Сформиули таблицу, содержащую свойства работника и прочерки, для отсутствующих в passedResults работников
            var potentialWorkers = _professionReferenceRepository.Where(pr =>

                     pr.Worker.Subdivision.Id == subdivisionid

                    // Если указаны, идентификаторы смен
                    && (workShiftIds.Any() == false || workShiftIds.Contains(pr.Worker.WorkShift.Id)) 

                     // Должны пройти исходя из доступности
                    && pr.Profession.PreshiftBriefing != null

                    && pr.Worker.Subdivision.PreshiftBriefingsPerDay > 0

                    && pr.IsPrimary

                    && !(pr.Worker.IsTemporarilyAbsent)

                    && pr.Worker.IsActive);

            // Full name is built with a null check on ThirdName, and the profession name is
            // carried into each row.
            var potentialWorkersInfo = potentialWorkers.Select(o => new
                                                                    {
                                                                        WorkerId = o.Worker.Id,
                                                                        FullName = o.Worker.SecondName
                                                                                   + " " + o.Worker.Name
                                                                                   + ((o.Worker.ThirdName != null &&
                                                                                       o.Worker.ThirdName.Trim() != "")
                                                                                          ? " " + o.Worker.ThirdName
                                                                                          : ""),
                                                                        Periodicity = o.Profession.PreshiftBriefingPeriod,
                                                                        Profession = o.Profession.Name
                                                                    })
                                                                    .ToList();

            // Workers with no passed result get the empty sign as DaysPassed, which GetStatus
            // turns into RequiredToPass; the placeholder's other fields are not copied into the
            // row.
            var result = potentialWorkersInfo.GroupJoin(passedWithLastDate, period => period.WorkerId, days => days.WorkerId,
                                         (period, days) => new { period, days })
                .SelectMany(o => o.days.DefaultIfEmpty(new { WorkerId = 0, DaysPassed = EmptyDaysPastColumnSign, SubdivisionLimit = 0 }), (o, d) => 
                    new MonitoringTableRow
                        {
                            Status = GetStatus(d.DaysPassed, o.period.Periodicity),
                            WorkerFullName = o.period.FullName,
                            WorkerId = o.period.WorkerId,
                            Periodicity = o.period.Periodicity,
                            DaysPassed = d.DaysPassed,
                            Profession = o.period.Profession
                        }).ToList();

            // Row order after this reversal decides which rows fall into which day group.
            result.Sort(new MonitoringRowsComparer());
            result.Reverse();

            monitoringInfo.TableRows = result;

            // Grouping runs before the PassedToday override, so a row's group follows its status
            // as of before today.
            GroupRows(monitoringInfo);

            if (!forCurrentDay)
            {
                // Same filters as the main query, limited to results dated today; only worker ids
                // are needed.
                var userPassedResults = _testResultRepository.Where(tr => tr.Worker.Subdivision.Id == subdivisionid
                                                                        && (workShiftIds.Any() == false || workShiftIds.Contains(tr.Worker.WorkShift.Id))
                                                                        && tr.BriefingType == BriefingType.Preshift
                                                                        && tr.IsPassed
                                                                        && tr.Worker.Subdivision.PreshiftBriefingsPerDay > 0
                                                                        && tr.Worker.IsTemporarilyAbsent == false
                                                                        && tr.ActualDate.Date == today).Select(tr => tr.Worker.Id).ToList();

                foreach (var row in monitoringInfo.TableRows)
                {
                    // Only Status changes; DaysPassed still shows the count from before today.
                    if (userPassedResults.Contains(row.WorkerId))
                    {
                        row.Status = MonitoringStatus.PassedToday;
                    }
                }
            }

            return monitoringInfo;
        }

        /// <summary>
        /// Labels rows in chunks of SubdivisionLimit: with a limit of 3 and 7 rows, rows 1–3 get
        /// group 1, rows 4–6 group 2 and row 7 group 3. The label is the PlatformShared.Day text, a
        /// space, and the number.
        /// </summary>
        private static void GroupRows(MonitoringInfo monitoringInfo)
        {
            var groupNumber = 1;
            // The counter starts at 1 so that i can be compared with multiples of the limit; with
            // a limit of zero or less that comparison is never true and every row stays in group
            // 1.
            for (var i = 1; i <= monitoringInfo.TableRows.Count(); i ++)
            {
                monitoringInfo.TableRows[i - 1].GroupNumber = PlatformShared.Day + " " + groupNumber;
                if (i == groupNumber * monitoringInfo.SubdivisionLimit)
                {
                    groupNumber++;
                }
            }
        }

        /// <summary>
        /// The empty sign is RequiredToPass; 0 days is PassedToday; at least twice the period is
        /// Expired; at least the period is RequiredToPass; otherwise NotRequiredToPass. With a
        /// period of 3: 6 days is Expired, 4 is RequiredToPass and 2 is NotRequiredToPass.
        /// </summary>
        private static MonitoringStatus GetStatus(string daysPassed, int periodicity)
        {
            if (daysPassed == EmptyDaysPastColumnSign)
            {
                return MonitoringStatus.RequiredToPass;
            }

            // Parsing uses the current culture; the texts passed in are either the empty sign or
            // whole day counts.
            double days = double.Parse(daysPassed);
            if (days == 0)
            {
                return MonitoringStatus.PassedToday;
            }

            // Dividing by 2 means Expired starts at twice the period; with a period of 0, any
            // nonzero day count is Expired.
            if (days / 2 >= periodicity)
            {
                return MonitoringStatus.Expired;
            }

            return days >= periodicity ? MonitoringStatus.RequiredToPass : MonitoringStatus.NotRequiredToPass;
        }
    }
}
