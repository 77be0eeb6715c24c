using Calvanex.Briefing.UI;
using Calvanex.Core.Mvc;
using Calvanex.ShowIncident.ViewModels;

namespace Calvanex.ShowIncident.Views.ShowIncident
{
    public class IndexPage : CalvanexViewPage<ShowIncidentViewModel>
    {
    }
}
