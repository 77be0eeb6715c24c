using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// Because both GetMany overloads take params, calling GetMany() with no arguments is ambiguous
    /// and does not compile. Pass a typed empty array instead.
    /// </summary>
    public interface ICourseRepository : IMaterialRepository<Course>
    {
        /// <summary>
        /// decrements tickets count of cource, that is equals to or exceeds specified amount
        /// </summary>
        bool DecrementTicketsCount(UserCourse course);

        /// <summary>
        /// This takes the numeric branch id. GetByUniqueId takes the Guid, and the two id kinds are
        /// not interchangeable.
        /// </summary>
        Course GetByBranchId(int id);

        /// <summary>
        /// gets material by unique id
        /// </summary>
        Course GetByUniqueId(Guid uniqueId);

        /// <summary>
        /// gets materials by ids
        /// </summary>
        IEnumerable<Course> GetMany(params int[] ids);

        /// <summary>
        /// gets materials by unique ids
        /// </summary>
        IEnumerable<Course> GetMany(params Guid[] ids);

        /// <summary>
        /// gets existed courses by the code.
        /// </summary>
        /// <param name="code">code of course</param>
        /// <param name="courseSource">catalogue source of courses.</param>
        IEnumerable<Course> GetByCode(string code, CourseSource courseSource);

        /// <summary>
        /// gets existed scorm course by the code and latest version
        /// </summary>
        /// <param name="code">code of course</param>
        Course GetHigherVersionScormCourseByCode(string code);

        /// <summary>
        /// gets existed training by the code and latest build
        /// </summary>
        /// <param name="code">code of course</param>
        Course GetHigherVersionTrainingByCode(string code);

        /// <summary>
        /// gets all courses by specified source.
        /// </summary>
        IEnumerable<Course> GetByOrigin(CourseSource courseSource);

        IEnumerable<Guid> GetAllAvailableMaterialsIds();

        IEnumerable<Course> GetAll(string filter);

        /// <summary>
        /// Takes unique ids (Guid), unlike GetMany(int[]), which takes numeric ids.
        /// </summary>
        IEnumerable<Course> GetCoursesByMaterialIds(List<Guid> materialIds);

        IEnumerable<Course> GetAllAvailableMaterials();


        IEnumerable<MaterialState<Course>> GetAvailableHasMultimedia(string materialName = "", DateTime? dateBegin = null, DateTime? dateEnd = null);

        IEnumerable<Course> GetCourseMaterial4Lookup();

        Course GetFirstCourseMaterial4Lookup();
    }
}
