/*
 * Finds or builds a cached course record for a course and adds new records to an in-memory
 * collection. The public method takes a course facade, loading one when the caller passes null,
 * and reads the allowed error count from the facade's ticket parameters. It then looks up a record
 * by the course's material id and checksum. A found record is reused and a missing one is mapped
 * from the course and added. In both cases the error count and version are overwritten with the
 * current values.
 */
namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Courses;
    using Calvanex.Courses.Facades.Course;
    using Calvanex.Domain.Catalogue;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Exam.Entities;

    /// <inheritdoc />
    public class DisconnectedCachedCourseFactory : IDisconnectedCachedCourseFactory
    {
        private readonly ICollection<CachedCourseSchema> _cachedCourseRepository;

        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisconnectedCachedCourseFactory"/> class.
        /// </summary>
        /// <param name="cachedCourseRepository">
        /// The cached course repository.
        /// </param>
        /// <param name="facadeRepository">
        /// The facade repository.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// cachedCourseRepository
        /// or
        /// facadeRepository
        /// </exception>
        public DisconnectedCachedCourseFactory(ICollection<CachedCourseSchema> cachedCourseRepository, Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
        {
            if (cachedCourseRepository == null)
            {
                throw new ArgumentNullException(nameof(cachedCourseRepository));
            }

            if (facadeRepository == null)
            {
                throw new ArgumentNullException(nameof(facadeRepository));
            }

            _cachedCourseRepository = cachedCourseRepository;
            _facadeRepository = facadeRepository;
        }

        /// <inheritdoc />
        public CachedCourseSchema GetOrCreateCachedCourse(Course course, ICourseFacade facade)
        {
            // When a facade is passed in, LoadFacade is not called, so its choice of facade source
            // and its checksum check do not run.
            facade = facade ?? this.LoadFacade(course);

            int maxErrors;

            // A missing "MaxErrors" entry, or a value that does not parse as an integer, gives 0;
            // for example "3" gives 3 and "abc" gives 0.
            if (!facade.TicketsInfo.Params.TryGetValue("MaxErrors", out var maxMistakesStr) || !int.TryParse(maxMistakesStr, out maxErrors))
            {
                maxErrors = 0;
            }

            return this.GetOrCreateCachedCourse(course, maxErrors);
        }

        private CachedCourseSchema GetOrCreateCachedCourse(Course course, int maxErrors)
        {
            bool exist;
            // exist tells whether the record came from the collection; only a newly mapped record
            // is added, so a found record is never added a second time.
            var cachedCourse = this.GetOrMapCachedCourse(course, maxErrors, out exist);
            if (!exist)
            {
                _cachedCourseRepository.Add(cachedCourse);
            }

            return cachedCourse;
        }

        private CachedCourseSchema GetOrMapCachedCourse(Course course, int maxErrors, out bool existant)
        {
            var isCommercial = course.CourseSource == CourseSource.Commercial;
            var cachedCourse = this.GetCachedCourse(course.MaterialId, course.Version, course.Checksum);
            existant = cachedCourse != null;

            if (!existant)
            {
                // HasTickets is true only for a positive ticket count, so a course with 0 tickets
                // gets false.
                cachedCourse = new CachedCourseSchema()
                {
                    Id = default,
                    Code = course.Code,
                    Name = course.Name,
                    UniqueId = course.MaterialId,
                    Checksum = course.Checksum,
                    FileName = course.FileName,
                    IsCommercial = isCommercial,
                    HasTickets = course.TicketsCount > 0,
                };
            }

            // это таким сложным образом преобразуем т.к. эти данные динамические
            cachedCourse.MaxErrors = maxErrors;
            cachedCourse.Version = course.Version;

            return cachedCourse;
        }

        private CachedCourseSchema GetCachedCourse(Guid uniqueId, int version, string hash)
        {
            if (_cachedCourseRepository == null)
            {
                throw new ArgumentNullException("cachedCourseRepository");
            }

            // A record matches on unique id and checksum together, and the first match wins.
            return _cachedCourseRepository.FirstOrDefault(c => c.UniqueId == uniqueId && c.Checksum == hash);
        }

        private ICourseFacade LoadFacade(Course course)
        {
            if (course == null)
            {
                throw new ArgumentNullException(nameof(course));
            }

            ICourseFacade facade;

            // Tag-generated courses get a facade built from the course's own id, file name,
            // question count and allowed mistakes count, with a null count becoming 0; every other
            // source is loaded from the repository by file name.
            if (course.CourseSource == CourseSource.GeneratedFromTag)
            {
                facade = new VirtualCaurseFacade(course.MaterialId, course.FileName, course.QuestionsCount, course.AllowedMistakesCount ?? 0);
            }
            else
            {
                facade = _facadeRepository.Load(course.FileName);
            }

            if (facade == null)
            {
                throw new InvalidOperationException($"Facade of course #{course.Id} can't be loaded");
            }

            // Only commercial courses are checked, and only when the stored checksum is not blank;
            // a blank checksum skips the check, while any other value that differs from the facade
            // hash throws.
            if (course.CourseSource == CourseSource.Commercial && !string.IsNullOrWhiteSpace(course.Checksum)
                                                               && course.Checksum != facade.Hash)
            {
                throw new InvalidOperationException(
                    $"Course db record materialId={course.MaterialId} and course file='{course.FileName}' checksum mismatched.");
            }

            return facade;
        }
    }
}
