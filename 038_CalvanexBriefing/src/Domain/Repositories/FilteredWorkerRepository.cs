/*
 * Answers worker searches by stacking optional filters onto one LINQ query over
 * Repository.Of<Worker>(). Each private helper returns the query unchanged when its argument is
 * null, empty or blank, and otherwise adds a Where, so all given criteria must hold together. The
 * public methods start from all workers, apply the name filter first, then the profession,
 * subdivision and shift filters. Most finish with Distinct and ToList; the fullNames overload
 * instead returns the query unexecuted. That overload and the single-name one share a private
 * helper for the profession and subdivision steps.
 */
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class FilteredWorkerRepository : IFilteredRepository<Worker>
    {
        /// <summary>
        /// A null professionId, subdivisionId or workShiftId skips that filter, so all nulls and a
        /// blank name return every worker.
        /// </summary>
        public ICollection<Worker> GetAllFilteredBy(
                                                            string fullName,
                                                            int? professionId,
                                                            int? subdivisionId,
                                                            int? workShiftId)
        {
            var entities = Repository.Of<Worker>().AsQueryable();
            entities = WorkersByFullName(fullName, entities);

            if (professionId.HasValue)
            {
                // A worker passes when any of its profession links points at the given profession
                // id.
                entities = entities.Where(e => e.Professions.Select(p => p.Profession.Id).Contains(professionId.Value));
            }

            entities = WorkersBySubdivisionId(subdivisionId, entities);
            entities = WorkersByWorkShiftId(workShiftId, entities);

            // Distinct runs in the query before ToList, so repeated rows of one worker collapse
            // into a single entry.
            return entities.Distinct().ToList();
        }

        /// <summary>
        /// Null or empty subdivision and shift arrays impose no restriction. A non-empty array
        /// keeps workers whose subdivision or shift id appears in it.
        /// </summary>
        public ICollection<Worker> GetAllFilteredBySubdivisions(
                                                            string fullName,
                                                            int? professionId,
                                                            int[] subdivisionsIds,
                                                            int[] workShiftIds)
        {
            var entities = Repository.Of<Worker>().AsQueryable();
            entities = WorkersByFullName(fullName, entities);

            if (professionId.HasValue)
            {
                entities = entities.Where(e => e.Professions.Any(p => p.Profession.Id == professionId));
            }

            entities = WorkersBySubdivisionsIds(subdivisionsIds, entities);
            entities = WorkersByWorkShiftIds(workShiftIds, entities);

            return entities.Distinct().ToList();
        }

        /// <summary>
        /// Names are compared exactly with Profession.Name; one matching profession is enough to
        /// keep the worker.
        /// </summary>
        public ICollection<Worker> GetAllFilteredBy(
                                                            string[] professionNames,
                                                            string fullName,
                                                            int? subdivisionId)
        {
            var entities = Repository.Of<Worker>().AsQueryable();
            entities = WorkersByFullName(fullName, entities);

            if (professionNames != null && professionNames.Any())
            {
                entities = entities.Where(e => e.Professions.Any(p => professionNames.Contains(p.Profession.Name)));
            }

            entities = WorkersBySubdivisionId(subdivisionId, entities);

            return entities.Distinct().ToList();
        }

        public ICollection<Worker> GetAllFilteredByWithSubdivisions(
                                                                    string[] professionNames,
                                                                    string fullName,
                                                                    int[] subdivisionsIds
                                                                    )
        {
            var entities = Repository.Of<Worker>().AsQueryable();
            entities = WorkersByFullName(fullName, entities);

            // Runs the shared profession and subdivision steps, then executes the query.
            return GetAllFilteredByWithSubdivisions(professionNames, subdivisionsIds, entities).Distinct().ToList();
        }

        /// <summary>
        /// Returns the composed query without Distinct or ToList, so the caller decides when it
        /// runs. When names are given, the name step has already read the workers.
        /// </summary>
        public IQueryable<Worker> GetAllFilteredByWithSubdivisions(
                                                                    string[] professionNames,
                                                                    string[] fullNames,
                                                                    int[] subdivisionsIds
                                                                    )
        {
            var entities = Repository.Of<Worker>().AsQueryable();
            entities = WorkersByFullNames(fullNames, entities);

            return GetAllFilteredByWithSubdivisions(professionNames, subdivisionsIds, entities);
        }

        /// <summary>
        /// Существует еще перезагрузка метода. Не забуть синхронизировать изменения в обоих методах 
        /// </summary>
        private static IQueryable<Worker> GetAllFilteredByWithSubdivisions(string[] professionNames,
                                                                                   int[] subdivisionsIds,
                                                                                   IQueryable<Worker> entities)
        {
            if (professionNames != null && professionNames.Any())
            {
                entities = entities.Where(e => e.Professions.Any(p => professionNames.Contains(p.Profession.Name)));
            }

            entities = WorkersBySubdivisionsIds(subdivisionsIds, entities);

            return entities;
        }

        /// <summary>
        /// Существует еще перезагрузка метода. Не забуть синхронизировать изменения в обоих методах 
        /// </summary>
        private static IQueryable<Worker> WorkersByFullNames(string[] fullNames, IQueryable<Worker> entities)
        {

            // Several names act as alternatives: a worker stays if its lowercased "SecondName Name
            // ThirdName" contains any one of them. ToDictionary executes the incoming query and
            // builds each string in memory. The matching ids then filter the original query. For
            // example, the names ["ab"] keep a worker whose string is "xab y z".
            if (fullNames != null && fullNames.Any())
            {
                fullNames = fullNames.Select(e => e.ToLower()).ToArray();
                var entitiesIds = entities
                    .ToDictionary(e => e.Id, e =>(e.SecondName + " " + e.Name + " " + e.ThirdName).ToLower())
                    .Where(d => fullNames.Any(fn => d.Value.Contains(fn)))
                    .Select(d => d.Key);
                entities = entities.Where(e => entitiesIds.Contains(e.Id));
            }

            return entities;
        }

        private static IQueryable<Worker> WorkersByFullName(string fullName, IQueryable<Worker> entities)
        {
            if (!string.IsNullOrWhiteSpace(fullName))
            {
                // Case-insensitive substring match, with a null ThirdName treated as empty.
                // SecondName "Ab", Name "Cd" and no ThirdName give "ab cd ", which contains the
                // search "B C" lowercased to "b c".
                entities = entities.Where(e => (e.SecondName + " " + e.Name + " " + (e.ThirdName ?? "")).ToLower().Contains(fullName.ToLower()));
            }

            return entities;
        }

        private static IQueryable<Worker> WorkersBySubdivisionId(int? subdivisionId, IQueryable<Worker> entities)
        {
            if (subdivisionId.HasValue)
            {
                // Compares e.Subdivision.Id, so only workers in exactly that subdivision pass.
                entities = entities.Where(e => e.Subdivision.Id == subdivisionId.Value);
            }

            return entities;
        }

        private static IQueryable<Worker> WorkersByWorkShiftId(int? workShiftId, IQueryable<Worker> entities)
        {
            if (workShiftId.HasValue)
            {
                entities = entities.Where(e => e.WorkShift.Id == workShiftId.Value);
            }
            return entities;
        }

        private static IQueryable<Worker> WorkersBySubdivisionsIds(int[] subdivisionsIds, IQueryable<Worker> entities)
        {
            if (subdivisionsIds != null && subdivisionsIds.Any())
            {
                entities = entities.Where(e => subdivisionsIds.Contains(e.Subdivision.Id));
            }

            return entities;
        }

        private static IQueryable<Worker> WorkersByWorkShiftIds(int[] workShiftIds, IQueryable<Worker> entities)
        {
            if (workShiftIds != null && workShiftIds.Any())
            {
                // Workers with no work shift are dropped before the id check.
                entities = entities.Where(e => e.WorkShift != null && workShiftIds.Contains(e.WorkShift.Id));
            }
            return entities;
        }
    }
}
