#pragma warning disable 1591

#pragma warning disable 0105
using System;
using System.Globalization;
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
#pragma warning restore 0105

namespace Calvanex.ReportManager.Views.ReportManager {
    public class InPlaceUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Web.Controllers.Reporting.InPlaceViewModel> {
        
        #line hidden
        
        public InPlaceUserControl() {
            this.AppRelativeVirtualPath = "~/Views/ReportManager/InPlace.ascx";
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
            var id = !String.IsNullOrWhiteSpace(Model.Id) ? Model.Id : "inplace-" + Guid.NewGuid();

            @__output.Write("<div id=\"");
            @__output.Write(id);
            @__output.Write("\">\n    <table class=\"inplace-wrapper\" style=\"border: 0;\">\n        <tr>\n            <td>\n                ");
            @__output.Write(Html.DropDownListFor(m => m.ReportId, Model.ReportTemplates));
            @__output.Write("\n            </td>\n            <td style=\"width: 20px;\">\n                <a title=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Templates.Download);
            @__output.Write("\" style=\"float:right;\" class=\"icon icon-sheet-small inplace-download\"></a>\n" +
"            </td>\n            ");
            if (Model.AllowManage) {
                @__output.Write("<td style=\"width: 20px;\">\n                <a title=\"");
                @__output.Write(Calvanex.I18N.Calvanex.Templates.Upload);
                @__output.Write("\" style=\"float:right;\" href=\"#\" class=\"action icon icon-add inplace-upload\"></a>\n" +
"            </td>\n            <td style=\"width: 20px;\">\n                <a title=\"");
                @__output.Write(Calvanex.I18N.Calvanex.Templates.Delete);
                @__output.Write("\" href=\"#\" style=\"float:right;\" class=\"action icon icon-delete-active inplace-delete" +
"\"></a>\n            </td>\n            ");
            }
            @__output.Write("</tr>\n    </table>\n</div>\n\n");
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(Platform, "/calvanex/report-manager/in-place/js");

            @__output.Write("<calvanex-modal-confirm\r\n    id=\"modalDeleteTemplateConfirmWrapper\"\r\n    modal-id=\"modalDeleteTemplateConfirm\"\r\n    message=\"");
            @__output.Write(Calvanex.I18N.Calvanex.Templates.ConfirmDelete);
            @__output.Write("\"\r\n    optional-message=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.ConfirmAction);
            @__output.Write("\"\r\n    locale=\"");
            @__output.Write(CultureInfo.CurrentUICulture.Name);
            @__output.Write("\"\r\n    cancel-button-title=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.Back);
            @__output.Write("\"\r\n    confirm-button-title=\"");
            @__output.Write(Calvanex.I18N.PlatformShared.Delete);
            @__output.Write("\">\n</calvanex-modal-confirm>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $('#");
            @__output.Write(id);
            @__output.Write("').inplacereportmanager({\n            allowManage: ");
            @__output.Write(Model.AllowManage.ToString().ToLower());
            @__output.Write(",\n            uploadDialogContent:            \n                ");
            if (Model.AllowManage) {
                @__output.Write("\n                    '");
                @__output.Write(HttpUtility.JavaScriptStringEncode(Html.Action("Upload", new { type = Model.Type }).ToString()));
                @__output.Write("'\n                ");
            } else {
                @__output.Write("\n                    ''\n                ");
            }
            @__output.Write(",\n            uploadDialogTitle: '");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Templates.UploadTitle));
            @__output.Write("',\n            confirmDeleteText: '");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Templates.ConfirmDelete));
            @__output.Write("',\n            deleteUrl: '");
            @__output.Write(Url.Action("DeleteInPlace"));
            @__output.Write("',\n            uploadButtonText: '");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.PlatformShared.Save));
            @__output.Write("',\n            cancelButtonText: '");
            @__output.Write(HttpUtility.JavaScriptStringEncode(Calvanex.I18N.PlatformShared.Cancel));
            @__output.Write("'\n        });\n    })\n</script>\n\n");
        }
        #pragma warning disable 1591

        private void @__BuildControlTree(global::Calvanex.ReportManager.Views.ReportManager.InPlaceUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
        }
        static InPlaceUserControl() {
        }
    }
}
