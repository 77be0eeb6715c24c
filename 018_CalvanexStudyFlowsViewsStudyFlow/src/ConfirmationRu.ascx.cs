/*
 * Code-behind for a view user control typed to StudyFlowViewModel. It keeps the auto-handler
 * setting in a backing field and gives markup typed access to the current request's application
 * instance and profile.
 */
namespace Calvanex.StudyFlows.Views.StudyFlow
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.Profile;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    using Calvanex.UI;
    using Calvanex.UI.Mvc;
    using Calvanex.Domain;
    using Calvanex.StudyFlows.ViewModels;

    public partial class ConfirmationRuUserControl :
        CalvanexViewUserControl<StudyFlowViewModel>
    {
        /// <summary>
        /// Auto-wire-up for VSWebSite projects.
        /// </summary>
        [Obsolete]
        protected override Int32 AutoHandlers
        {
            // Reads and writes pass straight through to __autoHandlers with no checks.
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        } 
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get {
                // Read from this control's Context on every access rather than cached.
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // A direct cast rather than 'as', so a profile that is not a DefaultProfile throws
                // InvalidCastException instead of yielding null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
