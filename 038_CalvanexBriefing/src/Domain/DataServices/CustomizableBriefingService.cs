/*
 * Resolves which attached briefings and instructions a customizable briefing uses, merges their
 * questions and names, and works out when such a briefing is next due. Period briefings use every
 * attached material. Other types read material rows from a disconnected repository, split them by
 * IsBriefing into briefing and instruction ids, and use those ids to filter the attached
 * collections. Question merging puts instruction questions first, then adds each briefing question
 * whose Id is not yet present. Month schedules are dictionaries of month number to an enabled
 * flag, read against the current clock.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public static class CustomizableBriefingService
    {
        /// <summary>
        /// Uses every attached material regardless of type. All instruction questions are kept,
        /// even two with the same Id. A briefing question is added only if its Id is not already
        /// listed: instruction question A with briefing questions A and B gives A (from the
        /// instruction), then B.
        /// </summary>
        public static IEnumerable<BriefingQuestion> GetAllQuestions(Entities.Briefing briefing)
        {
            var result = new List<BriefingQuestion>();
            var ids = new List<Guid>();

            var instructionQuestions = briefing.AttachedInstructions.SelectMany(x => x.Questions).ToList();
            var briefingQuestions = briefing.AttachedBriefings.SelectMany(x => x.Questions).ToList();
            foreach (var item in instructionQuestions)
            {
                result.Add(item);
                ids.Add(item.Id);
            }

            foreach (var bq in briefingQuestions)
            {
                if (ids.All(x => x != bq.Id))
                {
                    result.Add(bq);
                    ids.Add(bq.Id);
                }                
            }

            return result;
        }

        /// <summary>
        /// Same merge as GetAllQuestions, but over the materials GetAttachedMaterialsTuple picks
        /// for the worker and date, and it also returns display names. Item1 holds the merged
        /// questions and Item2 the names.
        /// </summary>
        public static Tuple<IEnumerable<BriefingQuestion>, AttachedMaterials> GetQuestionsAndMaterialsNames(Entities.Briefing briefing, int? workerId, DateTime? date, INativeDbConnection nativeDbConnection)
        {
            var materialsTuple = GetAttachedMaterialsTuple(briefing, workerId, nativeDbConnection, date);

            var briefingsToAttach = materialsTuple.Item1;
            var instructionsToAttach = materialsTuple.Item2;

            var result = new AttachedMaterials();

            var questionsResult = new List<BriefingQuestion>();
            var ids = new List<Guid>();

            // The result selector writes the owning instruction Id into the question object
            // itself, so the entities loaded on the briefing are changed as a side effect.
            // Briefing questions get BriefingId the same way below.
            var instructionQuestions = instructionsToAttach.SelectMany(x => x.Questions, (i, q) =>
            {
                q.InstructionId = i.Id;
                return q;
            }).ToList();

            var briefingQuestions = briefingsToAttach.SelectMany(x => x.Questions, (b, q) =>
            {
                q.BriefingId = b.Id;
                return q;
            }).ToList();

            // A briefing's AlternativeName wins when it is non-empty, else Name is used;
            // instructions always use Name.
            result.BriefingsNames = briefingsToAttach.Select(x => !string.IsNullOrEmpty(x.AlternativeName) ? x.AlternativeName : x.Name).ToList();
            result.InstructionsNames = instructionsToAttach.Select(x => x.Name).ToList();

            foreach (var item in instructionQuestions)
            {
                questionsResult.Add(item);
                ids.Add(item.Id);
            }

            foreach (var bq in briefingQuestions)
            {
                if (ids.All(x => x != bq.Id))
                {
                    questionsResult.Add(bq);
                    ids.Add(bq.Id);
                }
            }

            return new Tuple<IEnumerable<BriefingQuestion>, AttachedMaterials>(questionsResult, result);
        }

        /// <summary>
        /// Returns names only, without touching questions; a null date is passed on to the
        /// repository as is.
        /// </summary>
        public static AttachedMaterials GetAttachedMaterials(Entities.Briefing briefing, int? workerId, INativeDbConnection nativeDbConnection, DateTime? date = null)
        {
            var materialsTuple = GetAttachedMaterialsTuple(briefing, workerId, nativeDbConnection, date);

            var briefingsToAttach = materialsTuple.Item1;
            var instructionsToAttach = materialsTuple.Item2;

            var result = new AttachedMaterials();

            result.BriefingsNames = briefingsToAttach.Select(x => !string.IsNullOrEmpty(x.AlternativeName) ? x.AlternativeName : x.Name).ToList();
            result.InstructionsNames = instructionsToAttach.Select(x => x.Name).ToList();

            return result;
        }

        /// <summary>
        /// Reads material rows for the briefing directly, with no worker filter and no Period
        /// shortcut. Item1 holds briefing material ids and Item2 instruction ids.
        /// </summary>
        public static Tuple<IEnumerable<int>, IEnumerable<int>> GetAttachedMaterialsIds(Entities.Briefing briefing, INativeDbConnection nativeDbConnection, DateTime? date = null)
        {
            var rawMaterials = new DisconnectedCustomizableBriefingMaterialsRepository(nativeDbConnection).GetMatrialsForBriefing(briefing.Id, date);

            var briefingsIds = rawMaterials.Where(x => x.IsBriefing).Select(x => x.MaterialId).ToList();
            var instructionsIds = rawMaterials.Where(x => !x.IsBriefing).Select(x => x.MaterialId).ToList();

            return new Tuple<IEnumerable<int>, IEnumerable<int>>(briefingsIds, instructionsIds);
        }

        /// <summary>
        /// Same split as GetAttachedMaterialsIds, but over the rows recorded for one session.
        /// </summary>
        public static Tuple<IEnumerable<int>, IEnumerable<int>> GetBriefingsAndInstructionsIdsForSession(Entities.Briefing briefing, int sesseionId, INativeDbConnection nativeDbConnection)
        {
            var rawMaterials = new DisconnectedCustomizableBriefingMaterialsRepository(nativeDbConnection).GetMatrialsForSession(briefing.Id, sesseionId);

            var briefingsIds = rawMaterials.Where(x => x.IsBriefing).Select(x => x.MaterialId).ToList();
            var instructionsIds = rawMaterials.Where(x => !x.IsBriefing).Select(x => x.MaterialId).ToList();

            return new Tuple<IEnumerable<int>, IEnumerable<int>>(briefingsIds, instructionsIds);
        }

        /// <summary>
        /// Returns today or this month's last day if an enabled month lies between startMonth and
        /// the current month. Returns DateTime.MaxValue if no month is enabled, including an empty
        /// dictionary. Otherwise returns the next enabled month later this year, else the first
        /// enabled month of next year. Keys feed the DateTime constructor as month numbers, so they
        /// must be 1 to 12. In March with setLastDayOfMonth: {2:true}, start 1 gives 31 March;
        /// {2:true, 6:true}, start 3 gives 30 June; {2:true}, start 3 gives the end of next
        /// February.
        /// </summary>
        public static DateTime GetNextDateForCustomizableBriefing(Dictionary<int, bool> monthsForBriefing, int startMonth, bool setLastDayOfMonth)
        {
            var now = DateTime.Now;
            int finalMonth = now.Month;

            if (monthsForBriefing.Any(m => m.Key >= startMonth && m.Key <= finalMonth && m.Value))
            {
                if (setLastDayOfMonth)
                {
                    // The last day is the first of the following month minus one day, which covers
                    // 28 to 31 day months and the December to January rollover.
                    var newDate = new DateTime(now.Year, now.Month, 1);
                    newDate = newDate.AddMonths(1);
                    return newDate.AddDays(-1);
                }
                else
                {
                    return DateTime.Today;
                }
            }
            else if (monthsForBriefing.All(x => !x.Value))
            {
                return DateTime.MaxValue;
            }

            // FirstOrDefault yields 0 when no enabled month follows the current one, and the > 0
            // test below reads that as none.
            int nextMonth = monthsForBriefing.Where(x => x.Key > now.Month && x.Value).OrderBy(x => x.Key).Select(x => x.Key).FirstOrDefault();

            if (nextMonth > 0)
            {
                if (setLastDayOfMonth)
                {
                    var newDate = new DateTime(now.Year, nextMonth, 1);
                    newDate = newDate.AddMonths(1);
                    return newDate.AddDays(-1);
                }
                else
                {
                    return new DateTime(now.Year, nextMonth, 1);
                }
            }
            else
            {
                // First cannot throw here, because the MaxValue branch has already returned when
                // no month is enabled.
                nextMonth = monthsForBriefing.Where(x => x.Value).OrderBy(x => x.Key).First().Key;

                if (setLastDayOfMonth)
                {
                    var newDate = new DateTime(now.Year + 1, nextMonth, 1);
                    newDate = newDate.AddMonths(1);
                    return newDate.AddDays(-1);
                }
                else
                {
                    return new DateTime(now.Year + 1, nextMonth, 1);
                }
            }
        }

        /// <summary>
        /// Derives startMonth from the last pass and always asks for a month's last day. No pass,
        /// or a pass in an earlier year, starts from January. A pass in May of this year starts
        /// from June, while a December pass gives 13, which no key can match as due now.
        /// </summary>
        public static DateTime GetNextDateForCustomizableBriefing(Dictionary<int, bool> monthsForBriefing, DateTime? lastPassed)
        {
            int startMonth;
            if (!lastPassed.HasValue || lastPassed.Value.Year != DateTime.Now.Year)
            {
                startMonth = 1;
            }
            else
            { startMonth = lastPassed.Value.Month + 1; }
            return CustomizableBriefingService.GetNextDateForCustomizableBriefing(monthsForBriefing, startMonth, true);
        }

        /// <summary>
        /// Item1 holds the briefings and Item2 the instructions. Period briefings return their
        /// attached collections unchanged; other types keep only attached entities whose Id appears
        /// in the repository rows.
        /// </summary>
        private static Tuple<ICollection<Entities.Briefing>, ICollection<Instruction>> GetAttachedMaterialsTuple(Entities.Briefing briefing, int? workerId, INativeDbConnection nativeDbConnection, DateTime? date = null)
        {
            ICollection<Instruction> instructionsToAttach;
            ICollection<Entities.Briefing> briefingsToAttach;

            if (briefing.CustomizableBriefingType == CustomizableBriefingType.Period)
            {
                instructionsToAttach = briefing.AttachedInstructions;
                briefingsToAttach = briefing.AttachedBriefings;
            }
            else
            {
                var repository = new DisconnectedCustomizableBriefingMaterialsRepository(nativeDbConnection);
                ICollection<BriefingMaterials> rawMaterials;

                // A missing or non-positive worker id falls back to the briefing-wide rows.
                if (workerId.HasValue && workerId.Value > 0)
                {
                    rawMaterials = repository.GetMatrialsForWorker(briefing.Id, workerId.Value, date);
                }
                else
                {
                    rawMaterials = repository.GetMatrialsForBriefing(briefing.Id, date);
                }

                var briefingsIds = rawMaterials.Where(x => x.IsBriefing).Select(x => x.MaterialId).ToList();
                var instructionsIds = rawMaterials.Where(x => !x.IsBriefing).Select(x => x.MaterialId).ToList();

                // Rows that match no attached entity are ignored, so only materials already
                // attached to the briefing can be returned.
                instructionsToAttach = briefing.AttachedInstructions.Where(x => instructionsIds.Contains(x.Id)).ToList();
                briefingsToAttach = briefing.AttachedBriefings.Where(x => briefingsIds.Contains(x.Id)).ToList();
            }

            return new Tuple<ICollection<Entities.Briefing>, ICollection<Instruction>>(briefingsToAttach, instructionsToAttach);
        }
    }
}
