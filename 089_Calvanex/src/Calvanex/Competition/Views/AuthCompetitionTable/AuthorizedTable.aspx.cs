using Calvanex.Core.Mvc;
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Competition.Views.AuthCompetitionTable
{
    /// <summary>
    /// Only sets the page's Model type to AuthorizedTableViewModel; its compiled form is beside the markup
    /// (Views/AuthCompetitionTable/AuthorizedTable.aspx.generated.cs).
    /// </summary>
    public partial class AuthorizedTablePage : CalvanexViewPage<AuthorizedTableViewModel>
    {
    }
}
