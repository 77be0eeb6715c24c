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
    /// CalvanexHeaderSimpleUserControl
    /// </summary>
    public class CalvanexHeaderSimpleUserControl : IntegratableUserControl<object>
    {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        /// CalvanexHeaderSimpleUserControl Constructor
        /// </summary>
        public CalvanexHeaderSimpleUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/Shared/CalvanexHeaderSimple.ascx";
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
        /// CalvanexHeaderSimpleUserControl Render Tree Method
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("<div id=\"calvanex-header-simple\" class=\"calvanex-header\">\n    <nav class=\"navbar navbar-expand-lg navb" +
                    "ar-light bg-light mb-auto px-0\">\n      <div class=\"container-fluid header-main-conta" +
                    "iner px-8\">\n        ");
            if ((this.IntegrationContext.IntegrationState == Calvanex.Domain.Exam.NHibernate.Auth.IntegrationAuthorizationContextState.IntegrationTransaction))
            {
                if (ProductInfo.IsEnterprise())
                {
                    __output.Write("<a class=\"navbar-brand logo-enterprise me-5\"></a>\n            ");
                }
                else
                {
                    __output.Write("<a class=\"navbar-brand logo-calvanex me-5\"></a>\n            ");
                }
            }
            else
            {
                if (ProductInfo.IsEnterprise())
                {
                    __output.Write("<a href=\"");
                    __output.Write(this.Url.RouteUrl("Default", new {controller="Splash",action="Index",area=""}));
                    __output.Write("\" class=\"navbar-brand logo-enterprise me-5\"></a>\n            ");
                }
                else
                {
                    __output.Write("<a href=\"");
                    __output.Write(this.Url.RouteUrl("Default", new {controller="Splash",action="Index",area=""}));
                    __output.Write("\" class=\"navbar-brand logo-calvanex me-5\"></a>\n            ");
                }
            }
            __output.Write("<ul class=\"nav nav-pills flex-column\">\n                <li class=\"nav-item d-fl" +
                    "ex\">\n                    <div id=\"employee-name\" class=\"navbar-text nav-user-nam" +
                    "e\"></div>\n                    <div id=\"show-employee-name-tooltip\" class=\"calvanex-t" +
                    "ooltip d-none\">\n                        <div class=\"more-user-name\">\n            " +
                    "                <div class=\"more-user-name-target\"></div>\n                        " +
                    "    <span id=\"employee-name-tooltip\" class=\"more-user-name-content\"></span>\n     " +
                    "                   </div>\n                    </div>\n                </li>\n    " +
                    "        </ul>\n            <div class=\"ui-locale\" style=\"display: none;\">\n         " +
                    "       <span id=\"ru-locale\" onclick=\"changeLocale(\'");
            __output.Write("ru-RU");
            __output.Write("\')\">");
            __output.Write(Calvanex.I18N.Calvanex.Splash.Rus);
            __output.Write("</span>\n                <span id=\"en-locale\" onclick=\"changeLocale(\'");
            __output.Write("en-US");
            __output.Write("\')\">");
            __output.Write(Calvanex.I18N.Calvanex.Splash.Eng);
            __output.Write("</span>\n            </div>\n        </div>\n    </nav>\n</div>");
        }
        
        /// <summary>
        /// CalvanexHeaderSimpleUserControl Build Control Tree Method.
        /// </summary>
        private void __BuildControlTree(CalvanexHeaderSimpleUserControl __ctrl)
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
