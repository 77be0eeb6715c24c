/*
 * Defers loading of a user course until one of its overridden properties is touched. The
 * constructor stores the repository, the tickets count and the identifier. The first read or write
 * of any forwarded property fetches the course from the course repository by MaterialId through
 * the lazy holder. Every later access goes to that same loaded instance. Nothing is loaded if no
 * forwarded property is ever used.
 */
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Node = Calvanex.Domain.Common.Nodes.Node;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    /// <summary>
    /// Предназначен для того, чтобы отложить загрузку курса до момента обращения к его свойствам.
    /// </summary>
    public class GeneratedUserCourseLazyWrapper : UserCourse
    {
        /// <summary>
        /// Holds the course that every overridden property forwards to. Its factory, GetRealCourse,
        /// runs at most once, on the first access to Value.
        /// </summary>
        private Lazy<UserCourse> _realCourse;
        private ICourseRepository _courseRepository;

        /// <summary>
        /// Оборачиваемый курс
        /// </summary>
        /// <param name="courseRepository">Репозиторий курсов</param>
        /// <param name="ticketsCount">Количество билетов в курсе</param>
        /// <param name="uniqueId">Уникальный идентификатор курса</param>
        public GeneratedUserCourseLazyWrapper(ICourseRepository courseRepository, int ticketsCount, Guid uniqueId)
        {
            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            _courseRepository = courseRepository;
            // TicketsCount and MaterialId are not overridden here, so the wrapper itself keeps
            // their values. Reading them does not trigger a load.
            TicketsCount = ticketsCount;

            // GetRealCourse reads MaterialId when it first runs, so it must be set before any
            // forwarded property is accessed.
            this.MaterialId = uniqueId;
            // A Lazy built from a factory delegate defaults to thread-safe publication and caches
            // any exception. If the first load throws, every later access rethrows that same
            // exception.
            _realCourse = new Lazy<UserCourse>(GetRealCourse);
        }

        /// <summary>
        /// Метод используемый для отложенной загрузки курса.
        /// </summary>
        /// <returns>Загруженный курс</returns>
        private UserCourse GetRealCourse()
        {
            // The `as` cast gives null in two cases: the repository returns null, or it returns a
            // material that is not a UserCourse. Both cases end in the ArgumentException below.
            var course = _courseRepository.GetByUniqueId(MaterialId) as UserCourse;

            if (course == null)
            {
                throw new ArgumentException("Only UserCourse is allowed as Material");
            }

            return course;
        }

        /// <summary>
        /// Read-only. It has no setter because the forwarded value belongs to the loaded course.
        /// </summary>
        public override Node CreatorNode
        {
            get
            {
                return _realCourse.Value.CreatorNode;
            }
        }

        public override bool HasScorms
        {
            get
            {
                return _realCourse.Value.HasScorms;
            }

            set
            {
                // Setters also force the load first and then change the loaded course. The wrapper
                // keeps no copy of the value.
                _realCourse.Value.HasScorms = value;
            }
        }

        public override bool? HasMultimedia
        {
            get
            {
                return _realCourse.Value.HasMultimedia;
            }

            set
            {
                _realCourse.Value.HasMultimedia = value;
            }
        }

        /// <summary>
        /// Id comes from the loaded course, not from MaterialId, so reading it hits the repository.
        /// </summary>
        public override int Id
        {
            get
            {
                return _realCourse.Value.Id;
            }

            set
            {
                _realCourse.Value.Id = value;
            }
        }

        public override int Version
        {
            get
            {
                return _realCourse.Value.Version;
            }

            set
            {
                _realCourse.Value.Version = value;
            }
        }

        public override string Checksum
        {
            get
            {
                return _realCourse.Value.Checksum;
            }

            set
            {
                _realCourse.Value.Checksum = value;
            }
        }

        public override DateTime DateIssued
        {
            get
            {
                return _realCourse.Value.DateIssued;
            }

            set
            {
                _realCourse.Value.DateIssued = value;
            }
        }

        public override string Code
        {
            get{
                return _realCourse.Value.Code;
            }

            set
            {
                _realCourse.Value.Code = value;
            }
        }

        public override string Name
        {
            get{
                return _realCourse.Value.Name;
            }

            set
            {
                _realCourse.Value.Name = value;
            }
        }

        public override int ActivationNumber
        {
            get{
                return _realCourse.Value.ActivationNumber;
            }

            set
            {
                _realCourse.Value.ActivationNumber = value;
            }
        }

        public override CourseSource CourseSource
        {
            get{
                return _realCourse.Value.CourseSource;
            }

            set
            {
                _realCourse.Value.CourseSource = value;
            }
        }

        public override string FileName
        {
            get{
                return _realCourse.Value.FileName;
            }

            set
            {
                _realCourse.Value.FileName = value;
            }
        }
    }
}
