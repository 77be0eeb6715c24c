namespace Calvanex.Exam.Views.Shared
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Calvanex.Core.Mvc;
    using Calvanex.UI.Helpers;


    /// <summary>
    /// Provides a base for master pages that support compiled content files.
    /// </summary>
    /// <seealso cref="Calvanex.Core.Mvc.CalvanexViewMasterPage"/>
    public partial class SimpleLayoutExamMasterPage : CalvanexViewMasterPage
    {
    }
}
