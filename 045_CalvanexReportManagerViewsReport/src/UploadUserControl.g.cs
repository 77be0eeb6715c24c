#pragma warning disable 1591

#pragma warning disable 0105
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
#pragma warning restore 0105

namespace Calvanex.ReportManager.Views.ReportManager {
    public class UploadUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Web.Controllers.Reporting.TemplateUploadViewModel> {
        
        #line hidden
        
        public UploadUserControl() {
            this.AppRelativeVirtualPath = "~/Views/ReportManager/Upload.ascx";
            if (!@__initialized) {
                @__initialized = true;
            }
        }

        private static object @__stringResource;
        private static int @__autoHandlers;
        private static bool @__initialized;
        
        [Obsolete]
        protected override int AutoHandlers {
            get { return @__autoHandlers; }
            set { @__autoHandlers = value; }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
	Html.EnableClientValidation();

 using (Html.BeginForm("Upload", (string) ViewContext.RouteData.Values["controller"], FormMethod.Post, new { id = "template-xml-from", target = "template-xml-fake-frame", enctype = "multipart/form-data", autocomplete = "off" })) {
            @__output.Write("<input type=\"hidden\" name=\"X-Requested-With\" value=\"IFrame\" />\n\t\n\t<table cl" +
"ass=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
            @__output.Write(Html.LabelFor(m => m.Template.Name));
            @__output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            @__output.Write(Html.ValidationMessageFor(m => m.Template.Name));
            @__output.Write("</div>\n\t\t\t\t<div>");
            @__output.Write(Html.TextBoxFor(m => m.Template.Name));
            @__output.Write("</div>\n\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");
            @__output.Write(Html.LabelFor(m => m.XmlFile));
            @__output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            @__output.Write(Html.ValidationMessageFor(m => m.XmlFile));
            @__output.Write("</div>\n\t\t\t\t<div>");
            @__output.Write(Html.TextBoxFor(m => m.XmlFile, new { type = "file" }));
            @__output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\n");
}
            @__output.Write("<iframe id=\"template-xml-fake-frame\" name=\"template-xml-fake-frame\" style=\"display" +
": none\"></iframe>");
        }
        #pragma warning disable 1591

        private void @__BuildControlTree(global::Calvanex.ReportManager.Views.ReportManager.UploadUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
        static UploadUserControl() {
        }
    }
}
