/*
 * Returns lists of entities that carry a worker, narrowed by optional filters on the worker's
 * name, profession, subdivision and work shift. Each method starts from a base query over
 * Repository.Of<TEntity>() and adds one Where clause for each filter that was supplied. A null,
 * blank or empty filter is skipped, so it never narrows the set. Distinct and ToList come last, so
 * the built-up chain is materialized once at the end. Only the methods with a profession filter
 * join through ProfessionReference and Profession; the others query the entity on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
public class FilteredInRespectToWorkerRepository<TEntity> : IFilteredRepository<TEntity> where TEntity: class, IWorkerContainingEntity, IEntity<int>
    {
        public ICollection<TEntity> GetAllFilteredBy(string fullName, int? professionId, int? subdivisionId, int? workShiftId)
        {
            // The group join followed by "from pr in btr" flattens to an inner join, so an entity
            // whose worker has no ProfessionReference is dropped even when professionId is null. A
            // worker with two references yields two rows here.
            var query = from e in Repository.Of<TEntity>()
                        join pr in Repository.Of<ProfessionReference>() on e.Worker equals pr.Worker
                        into btr from pr in btr
                        select new { TestResult = e, ProfessionReference = pr };

            // This is a second inner join, so a row stays only when its reference's Profession is
            // present in Repository.Of<Profession>(). This row carries the Profession that
            // professionId is matched against.
            var query2 = from p in Repository.Of<Profession>()
                         join a in query
                         on p equals a.ProfessionReference.Profession
                         into btr2 from a in btr2
                         select new { a.TestResult, a.ProfessionReference, Profession = p };

            if (!String.IsNullOrWhiteSpace(fullName))
            {
                // Builds "SecondName Name ThirdName", lowercases it and does a substring match.
                // With SecondName "Doe", Name "Jan" and a null ThirdName, the text is "doe jan ",
                // so "jan" or "oe j" match, but "jan doe" does not.
                query2 = query2.Where(e => (e.TestResult.Worker.SecondName + " " + e.TestResult.Worker.Name + " " + (e.TestResult.Worker.ThirdName ?? "")).ToLower().Contains(fullName.ToLower()));
            }

            if (professionId.HasValue)
            {
                query2 = query2.Where(e =>  e.Profession.Id == professionId.Value);
            }

            if (subdivisionId.HasValue)
            {
                query2 = query2.Where(e => e.TestResult.Worker.Subdivision.Id == subdivisionId.Value);
            }

            if (workShiftId.HasValue)
            {
                query2 = query2.Where(e => e.TestResult.Worker.WorkShift.Id == workShiftId.Value);
            }

            // The entity is projected back out, and Distinct collapses the duplicate rows that
            // come from workers with several profession references.
            return query2.Select(e => e.TestResult).Distinct().ToList();
        }

        public ICollection<TEntity> GetAllFilteredBy(int? subdivisionId)
        {
            // There is no join and no worker check here, so with subdivisionId null every entity
            // is returned.
            var query = Repository.Of<TEntity>().AsQueryable();

            if (subdivisionId.HasValue)
            {
                query = query.Where(e => e.Worker.Subdivision.Id == subdivisionId.Value);
            }

            return query.Distinct().ToList();
        }

        public ICollection<TEntity> GetAllFilteredBy(string fullName, int? subdivisionId)
        {
            // The worker null check applies before any filter, so entities without a worker are
            // excluded even when both arguments are empty.
            var query = from e in Repository.Of<TEntity>()
                        where e.Worker != null
                        select e;

            if (!String.IsNullOrWhiteSpace(fullName))
            {
                query = query.Where(e => (e.Worker.SecondName + " " + e.Worker.Name + " " + (e.Worker.ThirdName ?? "")).ToLower().Contains(fullName.ToLower()));
            }

            if (subdivisionId.HasValue)
            {
                query = query.Where(e => e.Worker.Subdivision.Id == subdivisionId.Value);
            }

            return query.Distinct().ToList();
        }

        /// <summary>
        /// This method has the same join shape as the single-id overload above. It takes id arrays
        /// instead and keeps a row when the worker's subdivision or shift is any listed id.
        /// </summary>
        public ICollection<TEntity> GetAllFilteredBySubdivisions(string fullName, int? professionId, int[] subdivisionsIds, int[] workShiftIds)
        {
            var query = from e in Repository.Of<TEntity>()
                        join pr in Repository.Of<ProfessionReference>() on e.Worker equals pr.Worker
                        into btr
                        from pr in btr
                        select new { TestResult = e, ProfessionReference = pr };


            var query2 = from p in Repository.Of<Profession>()
                         join a in query
                         on p equals a.ProfessionReference.Profession
                         into btr2
                         from a in btr2
                         select new { a.TestResult, a.ProfessionReference, Profession = p };

            if (!String.IsNullOrWhiteSpace(fullName))
            {
                query2 = query2.Where(e => (e.TestResult.Worker.SecondName + " " + e.TestResult.Worker.Name + " " + (e.TestResult.Worker.ThirdName ?? "")).ToLower().Contains(fullName.ToLower()));
            }

            if (professionId.HasValue)
            {
                query2 = query2.Where(e => e.Profession.Id == professionId.Value);
            }

            // A null or empty array means no subdivision filter, not "match nothing".
            if (subdivisionsIds != null && subdivisionsIds.Any())
            {
                query2 = query2.Where(e => subdivisionsIds.Contains(e.TestResult.Worker.Subdivision.Id));
            }

            if(workShiftIds != null && workShiftIds.Any())
            {
                query2 = query2.Where(e => workShiftIds.Contains(e.TestResult.Worker.WorkShift.Id));
            }

            return query2.Select(e => e.TestResult).Distinct().ToList();
        }

        /// <summary>
        /// If subdivisionsIds is null or empty, this returns all entities unfiltered.
        /// </summary>
        public ICollection<TEntity> GetAllFilteredBySubdivisions(int[] subdivisionsIds)
        {

            var query = Repository.Of<TEntity>().AsQueryable();



            if (subdivisionsIds != null && subdivisionsIds.Any())
            {
                query = query.Where(e => subdivisionsIds.Contains(e.Worker.Subdivision.Id));
            }

            return query.Distinct().ToList();
        }

        /// <summary>
        /// This is the array form of the name-and-subdivision overload, with an extra work-shift
        /// set. Each of the three filters is skipped independently when it is empty.
        /// </summary>
        public ICollection<TEntity> GetAllFilteredBySubdivisions(string fullName, int[] subdivisionsIds, int[] workShiftIds)
        {
            var query =  from e in Repository.Of<TEntity>()
                        where e.Worker != null
                        select e;

            if (!String.IsNullOrWhiteSpace(fullName))
            {
                query = query.Where(e => (e.Worker.SecondName + " " + e.Worker.Name + " " + (e.Worker.ThirdName ?? "")).ToLower().Contains(fullName.ToLower()));
            }

            if (subdivisionsIds != null && subdivisionsIds.Any())
            {
                query = query.Where(e => subdivisionsIds.Contains(e.Worker.Subdivision.Id));
            }

            if (workShiftIds != null && workShiftIds.Any())
            {
                query = query.Where(e => workShiftIds.Contains(e.Worker.WorkShift.Id));
            }

            return query.Distinct().ToList();
        }
    }
}
