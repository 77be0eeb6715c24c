/*
 * Finds or builds a cached snapshot of an exam profile inside an in-memory collection of cached
 * profiles, and hands course and additional-event snapshots to the injected factories. A stored
 * snapshot is reused only when its name, alternative name, periodicity, exam area,
 * preliminary-exam flag, final test id and last-modified stamp all match the profile, and its
 * courses hash equals one recomputed from the current courses. Otherwise a new snapshot is built,
 * filled with cached courses and events, and added to the collection. The collection and both
 * factories are shared state, so any call can grow them.
 */
using Calvanex.Core;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    /// <summary>
    /// Фабрика профилей из репозитория CachedProfileSchema
    /// </summary>
    public class DisconnectedCachedProfileFactory
    {
        private readonly ICollection<CachedProfileSchema> _cachedProfileRepository;
        private readonly IDisconnectedCachedCourseFactory _cachedCourseFactory;
        private readonly IDisconnectedCachedAdditionalEventFactory _cachedAdditionalEventFactory;

        public DisconnectedCachedProfileFactory(ICollection<CachedProfileSchema> cachedProfileRepository,
            IDisconnectedCachedCourseFactory cachedCourseFactory, IDisconnectedCachedAdditionalEventFactory cachedAdditionalEventFactory)
        {
            if (cachedProfileRepository == null) throw new ArgumentNullException("cachedProfileRepository");
            if (cachedCourseFactory == null) throw new ArgumentNullException("cachedCourseFactory");
            if (cachedAdditionalEventFactory == null) throw new ArgumentNullException("cachedAdditionalEventFactory");

            _cachedProfileRepository = cachedProfileRepository;
            _cachedCourseFactory = cachedCourseFactory;
            _cachedAdditionalEventFactory = cachedAdditionalEventFactory;
        }

        public CachedProfileSchema GetOrCreateCachedProfile(Profile profile, ICourseRepository coursesRepository)
        {
            if (profile == null) throw new ArgumentNullException("profile");
            if (coursesRepository == null) throw new ArgumentNullException("coursesRepository");

            int periodicity = profile.Periodicity;
            // The snapshot's timestamp is the later of the course-change date and the
            // additional-events change date, so a change to either one stops an older snapshot
            // from matching.
            DateTime profileLastModified = new[] { profile.ChangeInCoursesDate, profile.AdditionalEventsLastModified }.Max();
            string profileName = profile.Name;
            string profileAlternativeName = profile.AlternativeName;
            string examArea = profile.ExamArea;
            bool isPreliminaryExamRequired = profile.IsPreliminaryExamRequired;
            // Candidates are scanned in descending Id order, so among several equal snapshots the
            // one with the highest Id is chosen.
            CachedProfileSchema cachedProfile = _cachedProfileRepository
                .OrderByDescending(x => x.Id)
                .FirstOrDefault(p => p.Name == profileName && p.Periodicity == profile.Periodicity && p.LastModified == profileLastModified && p.AlternativeName == profileAlternativeName
                    && p.ExamArea == examArea && p.IsPreliminaryExamRequired == isPreliminaryExamRequired
                    && p.FinalTestId == profile.FinalTestId);

            IList<Calvanex.Domain.Catalogue.Entities.Course> courses = null;
            string coursesHash = null;
            if (cachedProfile != null)
            {
                // Courses are loaded only once a field match is found. The hash catches changes in
                // course contents that the field comparison cannot see.
                courses = GetCourses(coursesRepository, profile, out coursesHash);
                if (cachedProfile.CoursesHash != coursesHash)
                {
                    cachedProfile = null;   // перезаписываем при несовпадении хэша
                }
            }

            if (cachedProfile != null)
            {
                return cachedProfile;
            }

            // When a candidate was checked, the courses and hash loaded for that check are reused,
            // so the course repository is queried once per call.
            courses = courses ?? GetCourses(coursesRepository, profile, out coursesHash);

            CachedCourseSchema finalCachedTest = null;
            if (profile.FinalTestId.HasValue)
            {
                Calvanex.Domain.Catalogue.Entities.Course finalTest = coursesRepository.GetByUniqueId(profile.FinalTestId.Value);
                if (finalTest != null)
                {
                    // The final test is snapshotted through the course factory and only its
                    // UniqueId is stored. If the repository returns no course for the id,
                    // FinalTestId on the snapshot stays null.
                    finalCachedTest = _cachedCourseFactory.GetOrCreateCachedCourse(finalTest, null);
                }
            }

            cachedProfile = new CachedProfileSchema
            {
                Id = 0,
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

            // Each additional event goes through the event factory, which may hand back an
            // existing record rather than a new one.
            foreach (AdditionalEvent additionalEvent in profile.AdditionalEvents)
            {
                cachedProfile.AdditionalEventsMapped.Add(_cachedAdditionalEventFactory
                    .GetOrCreateAdditionalEvent(additionalEvent));
            }

            // курсы-репетиции не берутся; если задан финальный курс,
            // ошибки при добавлении отдельных курсов только логируются
            if (profile.FinalTestId.HasValue)
            {
                // With a final test set, a course that fails to snapshot is logged and skipped, so
                // the profile is still built from the remaining non-training courses.
                foreach (var course in courses.Where(c => !c.IsTraining))
                {
                    try
                    {
                        cachedProfile.CoursesMapped.Add(_cachedCourseFactory
                            .GetOrCreateCachedCourse(course, null));
                    }
                    catch (Exception ex)
                    {
                        CalvanexApplication.Logger.Error(ex);
                    }
                }
            }
            else
            {
                // Without a final test, any exception from the course factory propagates, and the
                // new snapshot is never added to the profile collection.
                foreach (var course in courses.Where(c => !c.IsTraining))
                {
                    cachedProfile.CoursesMapped.Add(_cachedCourseFactory
                        .GetOrCreateCachedCourse(course, null));
                }
            }
            // The snapshot is added only after all mapping has finished, so a build that throws
            // leaves no partial profile in this collection.
            _cachedProfileRepository.Add(cachedProfile);

            return cachedProfile;
        }

        private static IList<Calvanex.Domain.Catalogue.Entities.Course> GetCourses(ICourseRepository coursesRepository, Profile profile, out string coursesHash)
        {
            var materialsIds = profile.Courses.Select(c => c.MaterialId).ToArray();
            var courses = coursesRepository.GetMany(materialsIds).ToList();

            // The hash is the concatenation of the course checksums in the order GetMany returns
            // them. For example, checksums a1 and b2 give a1b2, so a different order or a course
            // missing from the repository changes the hash.
            coursesHash = String.Concat(courses.Select(c => c.Checksum));
            return courses;
        }

    }
}
