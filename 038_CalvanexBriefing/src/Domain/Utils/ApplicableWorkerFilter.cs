/*
 * Narrows in-memory sequences of entities that hold a worker, by name, profession, subdivision and
 * work shift, with each overload chaining Where clauses over e.Worker. Every criterion is
 * optional: a null or blank name, a null id, or a null or empty array lets all items through that
 * clause. Names match as a case-insensitive substring of "SecondName Name ThirdName". The returned
 * sequences are lazy, so filtering runs only when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Utils
{
    public class ApplicableWorkerFilter<TEntity> where TEntity : IWorkerContainingEntity
    {
        /// <summary>
        /// A single profession id matches if any of the worker's professions has that id; the
        /// subdivision check compares the worker's own subdivision id.
        /// </summary>
        public IEnumerable<TEntity> ApplyTo(IEnumerable<TEntity> data, string fullName, int? professionId, int? subdivisionId)
        {
            return data
                .Where(e => string.IsNullOrWhiteSpace(fullName) || (e.Worker.SecondName + " " + e.Worker.Name + " " + e.Worker.ThirdName).ToLower().Contains(fullName.ToLower()))
                .Where(e => !professionId.HasValue || e.Worker.Professions.Any(p => p.Profession.Id == professionId.Value))
                .Where(e => !subdivisionId.HasValue || e.Worker.Subdivision.Id == subdivisionId.Value);
        }

        /// <summary>
        /// Workers without a work shift are dropped whenever workShiftIds is non-empty.
        /// </summary>
        public IEnumerable<TEntity> ApplyToWithProfessionDivisions(IEnumerable<TEntity> data, string fullName, int[] subdivisionsIds, int[] workShiftIds)
        {
            return data
                .Where(e => string.IsNullOrWhiteSpace(fullName) || (e.Worker.SecondName + " " + e.Worker.Name + " " + e.Worker.ThirdName).ToLower().Contains(fullName.ToLower()))
                .Where(e => subdivisionsIds == null || !subdivisionsIds.Any() || subdivisionsIds.Contains(e.Worker.Subdivision.Id))
                .Where(e => workShiftIds == null || !workShiftIds.Any() || (e.Worker.WorkShift != null && workShiftIds.Contains(e.Worker.WorkShift.Id)));
        }

        /// <summary>
        /// Profession names match exactly through Intersect with the default case-sensitive string
        /// comparison; one shared name is enough.
        /// </summary>
        public IEnumerable<TEntity> ApplyTo(IEnumerable<TEntity> data, string fullName, string[] professionNames, int? subdivisionId)
        {
            return data
                .Where(e => string.IsNullOrWhiteSpace(fullName) || (e.Worker.SecondName + " " + e.Worker.Name + " " + e.Worker.ThirdName).ToLower().Contains(fullName.ToLower()))
                .Where(e => professionNames == null || !professionNames.Any() || e.Worker.Professions.Select(p => p.Profession.Name).Intersect(professionNames).Any())
                .Where(e => !subdivisionId.HasValue || e.Worker.Subdivision.Id == subdivisionId.Value);
        }

        public IEnumerable<TEntity> ApplyToWithProfessionsSubdivisions(IEnumerable<TEntity> data, string fullName, string[] professionNames, int[] subdivisionsIds)
        {
            return data
                .Where(e => string.IsNullOrWhiteSpace(fullName) || (e.Worker.SecondName + " " + e.Worker.Name + " " + e.Worker.ThirdName).ToLower().Contains(fullName.ToLower()))
                .Where(e => professionNames == null || !professionNames.Any() || e.Worker.Professions.Select(p => p.Profession.Name).Intersect(professionNames).Any())
                .Where(e => subdivisionsIds == null || !subdivisionsIds.Any() || subdivisionsIds.Contains(e.Worker.Subdivision.Id));
        }

        /// <summary>
        /// Keeps a worker if any of the given names is a substring of its full name. The array is
        /// lowercased once before the query, and because the lambdas capture the reassigned
        /// variable, they see the lowered copy.
        /// </summary>
        public IEnumerable<TEntity> ApplyToWithProfessionsSubdivisions(IEnumerable<TEntity> data, string[] fullNames, string[] professionNames, int[] subdivisionsIds)
        {
            if (fullNames != null && fullNames.Any()) {
                fullNames = fullNames.Select(e => e.ToLower()).ToArray();
            }
        
            return data
                .Where(e => fullNames == null || !fullNames.Any() || fullNames.Any(n => (e.Worker.SecondName + " " + e.Worker.Name + " " + e.Worker.ThirdName).ToLower().Contains(n)))
                .Where(e => professionNames == null || !professionNames.Any() || e.Worker.Professions.Select(p => p.Profession.Name).Intersect(professionNames).Any())
                .Where(e => subdivisionsIds == null || !subdivisionsIds.Any() || subdivisionsIds.Contains(e.Worker.Subdivision.Id));
        }
    }
}
