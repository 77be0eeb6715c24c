using System.Web.UI;
using Calvanex.Briefing.Intro.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.UI.Helpers;

namespace Calvanex.Briefing.Intro.Views.Journal
{
    /// <summary>
    /// Typed to ReportViewModel; the markup shows the report form only when AllowGenerateReport is
    /// set.
    /// </summary>
    public partial class IndexPage : CalvanexViewPage<ReportViewModel>
    {
    }
}
