namespace Calvanex.StudyFlows.Views.StudyFlow {
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Instrumentation;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Resources;
    using Calvanex.Core.Mvc;
    
    
    public partial class ConfirmationRuUserControl : CalvanexViewUserControl<Calvanex.StudyFlows.ViewModels.StudyFlowViewModel> {
        
        #region Control tree
        
        #pragma warning disable 1591 // disable warnings about missing XML comments
        #pragma warning restore 1591 // restore warnings about missing XML comments
        #endregion
    }
}
