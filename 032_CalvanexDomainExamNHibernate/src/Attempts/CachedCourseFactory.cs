/*
 * Maps catalogue Course records to the cached course rows that exam attempts use. LoadFacade
 * supplies the course content and checks commercial checksums, and the facade's MaxErrors
 * parameter then feeds GetOrCreateCachedCourse. Cached rows are keyed by MaterialId together with
 * Checksum. New rows go through the optimistic-lock disconnected repository and are read back
 * through a repository from IRepositoryFactory, while existing rows are updated and saved through
 * that repository.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.I18N;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Courses;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    using CourseSource = Calvanex.Domain.Catalogue.CourseSource;
    public class CachedCourseFactory
    {
        /// <summary>
        /// GetOrCreateCachedCourse asks this factory for a fresh CachedCourseSchema repository on
        /// each call.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;
        private readonly Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

        /// <summary>
        /// Used only to insert new cached courses; updates of existing rows go through the
        /// repository from _repoFactory.
        /// </summary>
        private readonly IOptimisticLockDisconnectedCachedCourseSchemaRepository
            _optimisticLockDisconnectedCachedCourseSchemaRepository;

        public CachedCourseFactory(IRepositoryFactory repoFactory, Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository,
            IOptimisticLockDisconnectedCachedCourseSchemaRepository
                optimisticLockDisconnectedCachedCourseSchemaRepository)
        {
            _repoFactory = repoFactory;
            _facadeRepository = facadeRepository;
            _optimisticLockDisconnectedCachedCourseSchemaRepository =
                optimisticLockDisconnectedCachedCourseSchemaRepository;
        }

        public virtual ICourseFacade LoadFacade(Course course)
        {
            // Tag-generated courses have no file to load, so their facade is built from the
            // record, and a null AllowedMistakesCount becomes 0. Every other source is loaded by
            // FileName, which can yield null.
            var facade = course.CourseSource == CourseSource.GeneratedFromTag
                ? new Courses.Facades.Course.VirtualCaurseFacade(course.MaterialId, course.FileName,
                    course.QuestionsCount,
                    course.AllowedMistakesCount ?? 0)
                : _facadeRepository.Load(course.FileName);
            if (facade == null)
            {
                throw new InvalidOperationException(string.Format(Messages.CourseExamFileDoesNotExist, course.Code,
                    course.Name));
            }
            // Only commercial courses with a non-blank stored checksum are compared with the
            // facade's Hash; any other course skips the check.
            if (course.CourseSource == CourseSource.Commercial && !string.IsNullOrWhiteSpace(course.Checksum) &&
                course.Checksum != facade.Hash)
            {
                throw new InvalidOperationException(
                    string.Format("Course db record materialId={0} and course file='{1}' checksum mismatched.",
                        course.MaterialId, course.FileName));
            }
            return facade;
        }

        public virtual CachedCourseSchema GetOrCreateCachedCourse(Course course, ICourseFacade facade)
        {
            // A null facade is loaded here, so the same checks and exceptions as in LoadFacade
            // apply.
            facade = facade ?? LoadFacade(course);

            string rawMaxErrors;
            int maxErrors;
            // A missing MaxErrors parameter or a non-integer value gives 0: "3" yields 3 and
            // "three" yields 0. The explicit assignment is needed because a missing key
            // short-circuits before TryParse can assign maxErrors.
            if (!facade.TicketsInfo.Params.TryGetValue("MaxErrors", out rawMaxErrors) ||
                !int.TryParse(rawMaxErrors, out maxErrors))
            {
                maxErrors = 0;
            }

            return GetOrCreateCachedCourse(course, maxErrors);
        }

        public virtual CachedCourseSchema GetOrCreateCachedCourse(Course course, int maxErrors)
        {
            var cachedCourseRepository = _repoFactory.CreateFor<CachedCourseSchema, int>();

            // The lookup key is MaterialId plus Checksum, so a course whose checksum has changed
            // gets a new cached row instead of reusing the old one.
            var cachedCourse = GetCachedCourse(cachedCourseRepository, course.MaterialId, course.Checksum);
            if (cachedCourse == null)
            {
                cachedCourse = new CachedCourseSchema
                {
                    Code = course.Code,
                    Name = course.Name,
                    UniqueId = course.MaterialId,
                    Checksum = course.Checksum,
                    IsCommercial = course.CourseSource == CourseSource.Commercial,
                    MaxErrors = maxErrors,
                    Version = course.Version,
                    FileName = course.FileName,
                    IsQuestionnaire = course.IsQuestionnaire,
                    HasTickets = course.TicketsCount > 0,
                };
                _optimisticLockDisconnectedCachedCourseSchemaRepository.Insert(cachedCourse);
                // Re-queries by the same key so the returned object comes from
                // cachedCourseRepository and not from the inserted instance; if no matching row is
                // found this returns null.
                cachedCourse = GetCachedCourse(cachedCourseRepository, course.MaterialId, course.Checksum);
            }
            else
            {
                // Only MaxErrors, Version and FileName are refreshed; Code, Name, IsCommercial and
                // the other fields keep the values set when the row was first cached.
                cachedCourse.MaxErrors = maxErrors;
                cachedCourse.Version = course.Version;
                cachedCourse.FileName = course.FileName;
                cachedCourseRepository.Save(cachedCourse);
            }
            return cachedCourse;
        }

        public virtual CachedCourseSchema GetCachedCourse(IRepository<CachedCourseSchema, int> cachedCourseRepository,
            Guid uniqueId, string hash)
        {
            return cachedCourseRepository.FirstOrDefault(c => c.UniqueId == uniqueId && c.Checksum == hash);
        }

        /// <summary>
        ///     Сохраняет кэшированный курс без какого-либо дополнительного функционала, если нет кэша с таким UniqueId и Checksum
        /// </summary>
        /// <param name="courseRepo">Репозиторий для создания кэша</param>
        /// <param name="course">Объект кэша для сохранения</param>
        public void CreateCachedCourse(IRepository<CachedCourseSchema, int> courseRepo, CachedCourseSchema course)
        {
            // Uses the same UniqueId-plus-Checksum key as GetOrCreateCachedCourse; when a match
            // exists the passed object is not saved, and nothing tells the caller.
            var cachedCourse = GetCachedCourse(courseRepo, course.UniqueId, course.Checksum);
            if (cachedCourse == null)
            {
                courseRepo.Save(course);
            }
        }
    }
}
