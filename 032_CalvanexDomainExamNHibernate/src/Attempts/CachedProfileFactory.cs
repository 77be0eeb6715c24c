/*
 * Returns a stored snapshot of a profile. It reuses an existing snapshot when every compared field
 * and the joined course checksums match, and otherwise builds and saves a new one. The final test,
 * each course and each additional event are resolved through the course and additional event
 * factories, which reuse or create their own cached rows. The caller supplies the course
 * repository, while the profile repository comes from the repository factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    /// <summary>
    /// Finds the cached copy of a profile as it stands now (name, periodicity, last change,
    /// alternative name, exam area, final test and the checksums of its courses), or caches it
    /// with its courses and additional events (the NHibernate counterpart of
    /// DisconnectedCachedProfileFactory).
    /// </summary>
    public class CachedProfileFactory
    {
        private readonly IRepositoryFactory _repoFactory;
        private readonly CachedCourseFactory _cachedCourseFactory;
        private readonly CachedAdditionalEventFactory _cachedAdditionalEventFactory;

        public CachedProfileFactory(IRepositoryFactory repoFactory, CachedCourseFactory cachedCourseFactory,
            CachedAdditionalEventFactory cachedAdditionalEventFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");
            if (cachedCourseFactory == null) throw new ArgumentNullException("cachedCourseFactory");
            if (cachedAdditionalEventFactory == null) throw new ArgumentNullException("cachedAdditionalEventFactory");

            _repoFactory = repoFactory;
            _cachedCourseFactory = cachedCourseFactory;
            _cachedAdditionalEventFactory = cachedAdditionalEventFactory;
        }

        public virtual CachedProfileSchema GetOrCreateCachedProfile(Profile profile, ICourseRepository coursesRepository)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (coursesRepository == null) throw new ArgumentNullException("coursesRepository");

            var repository = _repoFactory.CreateFor<CachedProfileSchema, int>();
            // The snapshot's time is the later of the course change time and the additional event
            // change time. For example, if events changed after courses, the events' time is used,
            // so a change to either one leads to a new snapshot.
            DateTime profileLastModified = new[] { profile.ChangeInCoursesDate, profile.AdditionalEventsLastModified }.Max();
            string profileName = profile.Name;
            string profileAlternativeName = profile.AlternativeName;
            string examArea = profile.ExamArea;
            int periodicity = profile.Periodicity;
            bool isPreliminaryExamRequired = profile.IsPreliminaryExamRequired;
            Guid? finalTestId = profile.FinalTestId;

            var courses = coursesRepository.GetMany(profile.Courses.Select(c => c.MaterialId).ToArray()).ToList();
            // The checksums are joined with no separator in the order GetMany returns them, so the
            // same courses in another order give a different hash.
            string coursesHash = string.Concat(courses.Select(c => c.Checksum));

            // The hash is not part of the query. Only the newest matching row is checked against
            // it, so if that row's hash differs, a new snapshot is created even when an older row
            // would match.
            var cachedProfile = repository
                .Where(p => p.Name == profileName && p.Periodicity == periodicity && p.LastModified == profileLastModified
                    && p.AlternativeName == profileAlternativeName && p.ExamArea == examArea
                    && p.IsPreliminaryExamRequired == isPreliminaryExamRequired && p.FinalTestId == finalTestId)
                .OrderByDescending(p => p.Id)
                .FirstOrDefault();

            if (cachedProfile != null && cachedProfile.CoursesHash == coursesHash)
            {
                return cachedProfile;
            }

            CachedCourseSchema finalCachedTest = null;
            // A final test id that finds no course leaves FinalTestId null on the new snapshot.
            if (finalTestId.HasValue)
            {
                var finalTest = coursesRepository.GetByUniqueId(finalTestId.Value);
                if (finalTest != null)
                {
                    finalCachedTest = _cachedCourseFactory.GetOrCreateCachedCourse(finalTest, (Courses.ICourseFacade)null);
                }
            }

            cachedProfile = new CachedProfileSchema
            {
                AlternativeName = profileAlternativeName,
                LastModified = profileLastModified,
                CourseLastReswitched = profile.CourseLastReswitched,
                CoursesHash = coursesHash,
                Name = profileName,
                Periodicity = periodicity,
                ExamArea = examArea,
                IsPreliminaryExamRequired = isPreliminaryExamRequired,
                FinalTestId = finalCachedTest?.UniqueId
            };

            foreach (AdditionalEvent additionalEvent in profile.AdditionalEvents)
            {
                cachedProfile.AdditionalEventsMapped.Add(_cachedAdditionalEventFactory.GetOrCreateAdditionalEvent(additionalEvent, null));
            }

            // Training courses are left out of the mapped courses, but their checksums still count
            // in the hash computed above.
            foreach (var course in courses.Where(c => !c.IsTraining))
            {
                cachedProfile.CoursesMapped.Add(_cachedCourseFactory.GetOrCreateCachedCourse(course, (Courses.ICourseFacade)null));
            }

            // Saved only once, after its additional events and courses are attached.
            repository.Save(cachedProfile);
            return cachedProfile;
        }
    }
}
