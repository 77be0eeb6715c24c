using Calvanex.Briefing.UI;
using Calvanex.Core.Mvc;
using Calvanex.ShowIncident.ViewModels;

namespace Calvanex.ShowIncident.Views.ShowDocument
{
    public class IndexPage : CalvanexViewPage<ShowDocumentViewModel>
    {
    }
}
