using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Security.IntegratedRoles
{
    /// <summary>
    /// A built-in role for changing results: writing course results, protocol numerators, archive and protocol data, and deleting results.
    /// </summary>
    public class ResultsEditorRole : BaseRole
    {
        public const string RoleId = "ResultsEditor";

        public ResultsEditorRole()
            : base(
                Security.Permissions.KnowledgeControl.Courses.Write,
                Security.Permissions.KnowledgeControl.Monitoring.ProtocolNumerators,
                Security.Permissions.KnowledgeControl.Monitoring.ProfileArchiveAndProtocolEditData,
                Security.Permissions.KnowledgeControl.Profiles.DeleteResults
                )
        {
            Id = RoleId;
        }

        public override string Title => I18N.Roles.ResultsEditor;
    }
}
