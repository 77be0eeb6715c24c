/*
 * Defines the materials manager role from six permission codes. TeacherMetaRole passes a new
 * instance of it to AddPermissionsOfRole.
 */
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for the materials: switching them, their tickets and information, and normatives.
    /// </summary>
    public class MaterialsManagerRole : BaseRole
    {
        public const string RoleId = "MaterialsManager";

        /// <summary>
        /// Admin.Materials.Switch is also listed by SystemManagerRole. ViewTickets and
        /// TreeInfoOfCoursesInfo are shared with ResponsibleForEvaluationToolRole.
        /// </summary>
        public MaterialsManagerRole()
            : base(
                Security.Permissions.Admin.Materials.Switch,
                Security.Permissions.Courses.DeleteTickets,
                Security.Permissions.Courses.ViewTickets,
                Security.Permissions.Courses.TreeInfoOfCoursesInfo,
                Security.Permissions.Courses.RESTGetCourses,
                Security.Permissions.Normative
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.MaterialsManager;
    }
}
