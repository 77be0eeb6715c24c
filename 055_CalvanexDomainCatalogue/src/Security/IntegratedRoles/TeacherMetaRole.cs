using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// The built-in teacher: the permissions of the roles of the learning center's daily work (registration, planning, results, materials, user courses, reports, competitions).
    /// </summary>
    public class TeacherMetaRole : BaseRole
    {
        public const string RoleId = "Teacher";

        public TeacherMetaRole()
        {
            Id = RoleId;
            AddPermissionsOfRole(new LearningCenterSpecialistRole());
            AddPermissionsOfRole(new ExamPlannerRole());
            AddPermissionsOfRole(new ResultsViewerRole());
            AddPermissionsOfRole(new ResultsEditorRole());
            AddPermissionsOfRole(new MaterialsManagerRole());
            AddPermissionsOfRole(new CourseCreatorRole());
            AddPermissionsOfRole(new ReportsEditorRole());
            AddPermissionsOfRole(new CompetitionManagerRole());
        }

        public override string Title => I18N.Roles.Teacher;
    }
}
