/*
 * Defines the evaluation tool role from six permission codes. It is not among the roles that
 * TeacherMetaRole, AdminMetaRole or ClusterAdminMetaRole pass to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the evaluation tools: materials information, tickets, user courses and generated tests.
    /// </summary>
    public class ResponsibleForEvaluationToolRole : BaseRole
    {
        public const string RoleId = "ResponsibleForEvaluationTool";

        /// <summary>
        /// Each code here is also listed by MaterialsManagerRole or CourseCreatorRole. Unlike
        /// CourseCreatorRole, this list has none of the removal codes.
        /// </summary>
        public ResponsibleForEvaluationToolRole()
            : base(
                Security.Permissions.Courses.ViewTickets,
                Security.Permissions.Courses.TreeInfoOfCoursesInfo,
                Security.Permissions.Courses.CoursesTreeInfoOfGenerationTests,
                Security.Permissions.UserCourses.Create,
                Security.Permissions.UserTests.Generate,
                Security.Permissions.UserTests.ManageCategories
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ResponsibleForEvaluationTool;
    }
}
