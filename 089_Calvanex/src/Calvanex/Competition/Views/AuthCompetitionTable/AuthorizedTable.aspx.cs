using Calvanex.Core.Mvc;
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Competition.Views.AuthCompetitionTable
{
    /// <summary>
    /// Only sets the page's Model type to AuthorizedTableViewModel; rendering lives in markup.
    /// </summary>
    public class AuthorizedTablePage : CalvanexViewPage<AuthorizedTableViewModel>
    {
    }
}
