namespace Calvanex.Exam.Views.Shared
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Profile;

    using Calvanex.Core.Mvc;


    /// <summary>
    /// Provides a base for user controls that support compiled content files.
    /// </summary>
    /// <seealso cref="System.Web.Mvc.ViewUserControl"/>
    public partial class QuestionTemplate_doTUserControl : ViewUserControl
    {
    }
}
