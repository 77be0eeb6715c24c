using System;
using System.Web;
using System.Web.Caching;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Calvanex.Web.Controllers.Learning;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// CalvanexLogoUserControl
    /// </summary>
    public class CalvanexLogoUserControl : IntegratableUserControl<object>
    {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        /// CalvanexLogoUserControl Constructor
        /// </summary>
        public CalvanexLogoUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexLogo.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// CalvanexLogoUserControl Render Tree Method
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            if ((this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.IntegrationTransaction))
            {
                __output.Write("<a class=\"logo\">\n        ");
                if (ProductInfo.IsEnterprise())
                {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/logo.gif"));
                    __output.Write("\" alt=\"");
                    __output.Write(Calvanex.I18N.Calvanex.Shared.Title);
                    __output.Write("\" />\n        ");
                }
                else
                {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/calvanex-logo.gif"));
                    __output.Write("\" alt=\"");
                    __output.Write(Calvanex.I18N.Calvanex.Shared.Title);
                    __output.Write("\" />\n        ");
                }
                __output.Write("</a>\n\n");
            }
            else
            {
                __output.Write("<a href=\"");
                __output.Write(this.Url.RouteUrl("Default", new {controller="Splash",action="Index",area=""}));
                __output.Write("\" class=\"logo\">\n        ");
                if (ProductInfo.IsEnterprise())
                {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/logo.gif"));
                    __output.Write("\" alt=\"");
                    __output.Write(Calvanex.I18N.Calvanex.Shared.Title);
                    __output.Write("\" />\n        ");
                }
                else
                {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/calvanex-logo.gif"));
                    __output.Write("\" alt=\"");
                    __output.Write(Calvanex.I18N.Calvanex.Shared.Title);
                    __output.Write("\" />\n        ");
                }
                __output.Write("</a>\n");
            }
        }
        
        /// <summary>
        /// CalvanexLogoUserControl Build Control Tree Method.
        /// </summary>
        private void __BuildControlTree(CalvanexLogoUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
