/*
 * Defines the course creator role from seven permission codes. TeacherMetaRole passes a new
 * instance of it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for user courses and generated tests.
    /// </summary>
    public class CourseCreatorRole : BaseRole
    {
        public const string RoleId = "CourseCreator";

        /// <summary>
        /// Four of these codes are also listed by ResponsibleForEvaluationToolRole. This role adds
        /// the three removal codes on top of them.
        /// </summary>
        public CourseCreatorRole()
            : base(
                Security.Permissions.UserCourses.Create,
                Security.Permissions.UserCourses.Remove,
                Security.Permissions.UserTests.Generate,
                Security.Permissions.UserTests.ManageCategories,
                Security.Permissions.UserTests.UserCourseTestsRemove,
                Security.Permissions.UserTests.UserNormativeTestsRemove,
                Security.Permissions.Courses.CoursesTreeInfoOfGenerationTests
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.CourseCreator;
    }
}
