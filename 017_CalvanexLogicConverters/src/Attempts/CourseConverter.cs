/*
 * Maps a course data contract onto a cached course row. ExtractKey builds a text key and
 * GetEntitySearchFilter builds a database predicate from the same four values: UniqueId, Version,
 * Checksum and FileName. Because both use one course identity, they agree on which courses are the
 * same. CreateNewEntity copies the contract's fields into a new CachedCourseSchema.
 */
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Logic.Converters.Attempts;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;
using System;
using Calvanex.Logic.Converters;
using System.Linq.Expressions;

namespace Calvanex.Logic.Converters.Attempts
{
    /// <summary>
    /// Converter from data contracts to cached course.
    /// </summary>
    public  class CourseConverter : CachedEntityConverter<Course, string, CachedCourseSchema, int>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CourseConverter(IRepositoryFactory repositoryFactory) : base(repositoryFactory)
        {
        }

        /// <summary>
        /// Extract key from supplied object
        /// </summary>
        public override string ExtractKey(Course source)
        {
            // Without this check the interpolation below would fail with a NullReferenceException
            // instead of naming the argument.
            if (source is null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // For example, Version 3 and FileName a.xml give
            // Calvanex.Course(<UniqueId>,3,<Checksum>,a.xml); a change in any of the four fields
            // gives a different key.
            return $"Calvanex.Course({source.UniqueId},{source.Version},{source.Checksum},{source.FileName})";
        }

        /// <summary>
        /// Gets expression tree to search entity in database
        /// </summary>
        protected override Expression<Func<CachedCourseSchema, bool>> GetEntitySearchFilter(Course source)
        {
            return course =>
                course.UniqueId == source.UniqueId &&
                course.Version == source.Version &&
                course.Checksum == source.Checksum &&
                course.FileName == source.FileName;
        }
        /// <summary>
        /// Code, Name, IsCommercial and MaxErrors are copied here but take no part in the key or
        /// the filter.
        /// </summary>
        protected override CachedCourseSchema CreateNewEntity(Course source)
        {
            return new CachedCourseSchema
            {
                Checksum = source.Checksum,
                Code = source.Code,
                FileName = source.FileName,
                IsCommercial = source.IsCommercial,
                MaxErrors = source.MaxErrors,
                Name = source.Name,
                UniqueId = source.UniqueId,
                Version = source.Version,
            };
        }
    }
}
