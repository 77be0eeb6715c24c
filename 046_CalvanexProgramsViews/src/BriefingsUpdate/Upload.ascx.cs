/*
 * Renders the briefing upload form: a SaveBriefing script, a multipart form that posts the ZipFile
 * field to the Upload action of BriefingsUpdate, and a hidden iframe. The iframe receives the
 * form's response, so the page itself does not navigate. SaveBriefing is called from outside once
 * the upload is done. It shows a loader, waits three seconds, then asks checkStateAfter2Sec for
 * the job state. The form target, the iframe name and the index page's upload action all use
 * template-zip-fake-frame, so they must change together.
 */
namespace Calvanex.Programs.Views.BriefingsUpdate {
    using System;
    using System.Dynamic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Core.Mvc;
    using Calvanex.Programs.ViewModels;
    using Calvanex.UI.Helpers;
    
    
    using System.Web.UI;


    /// <summary>
    /// Partial view typed to BriefingsUploadViewModel that writes all of its output from a single
    /// render method.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class UploadUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Programs.ViewModels.BriefingsUploadViewModel> {
        
        /// <summary>
        /// Set true by the first instance constructed; nothing else here depends on it.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance.
        /// </summary>
        private static int @__autoHandlers;
        
        public UploadUserControl() {
            this.AppRelativeVirtualPath = "~/Views/BriefingsUpdate/Upload.ascx";
            if ((@__initialized == false)) {
                @__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected new System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the script, the form and the iframe in that order; the field markup comes from
        /// MVC helpers bound to the ZipFile property.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // handle_result acts only when state.IsAlive is exactly true: it hides the loader,
            // stores Message and Success, and reloads the page. localStorage keeps strings, so a
            // Success of true is stored as 'true', which is the value the index page compares
            // against after the reload.
            @__output.Write(@"<script type=""text/javascript"">
    function SaveBriefing() {
        var handle_result = function (state) {
            if (state.IsAlive === true) {
                $.Calvanex.hideLoader();
                localStorage.setItem('jobMessage', state.Message)
                localStorage.setItem('jobSuccess', state.Success)
                location.reload()
            }
        };

        $.Calvanex.showLoader();

        setTimeout(function () {
            $.Calvanex.checkStateAfter2Sec(handle_result);
            return;
        }, 3000);
    };
</script>

");
            ((System.Web.Mvc.HtmlHelper)(this.Html)).EnableClientValidation();
            // Disposing the form at the end of the using block writes its closing tag.
            // multipart/form-data is needed for the file to be sent. The target sends the response
            // into the hidden iframe.
            using (FormExtensions.BeginForm(this.Html as HtmlHelper, "Upload", "BriefingsUpdate", FormMethod.Post, new { id = "template-zip-from", target = "template-zip-fake-frame", enctype = "multipart/form-data" })) {
                // One m => m.ZipFile expression is built for each helper call below, each from its
                // own parameter and the property getter found by reflection.
                System.Linq.Expressions.ParameterExpression @__p_3550266 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel), "m");
                System.Linq.Expressions.ParameterExpression @__p_3569057 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel), "m");
                System.Linq.Expressions.ParameterExpression @__p_3589366 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel), "m");
                @__output.Write("<table class=\"form-table\">\r\n\t\t<tr class=\"last\">\r\n\t\t\t<th>");
                @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.BriefingsUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(@__p_3550266, typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel).GetMethod("get_ZipFile", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {  }, null)), new System.Linq.Expressions.ParameterExpression[] {
                                @__p_3550266})));
                @__output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                // Placed inside the calvanex-validation-error div, the same place where
                // editErrorFunction-style span messages appear.
                @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.BriefingsUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(@__p_3569057, typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel).GetMethod("get_ZipFile", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {  }, null)), new System.Linq.Expressions.ParameterExpression[] {
                                @__p_3569057})));
                @__output.Write("</div>\r\n\t\t\t\t<div>");
                // A text box whose attributes pass type file, which takes the place of text; it is
                // named ZipFile, so the posted file binds to the model's HttpPostedFileBase
                // property.
                @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.BriefingsUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(@__p_3589366, typeof(Calvanex.Programs.ViewModels.BriefingsUploadViewModel).GetMethod("get_ZipFile", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] {  }, null)), new System.Linq.Expressions.ParameterExpression[] {
                                @__p_3589366}), new { type = "file" }));
                @__output.Write("</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\r\n\r\n");
            }
            // Hidden iframe whose name matches the form target; it is written after the form
            // closes.
            @__output.Write("<iframe id=\"template-zip-fake-frame\" name=\"template-zip-fake-frame\" style=\"displ" +
                    "ay: none\"></iframe>");
        }
        
        /// <summary>
        /// Attaches the render method, so output is produced only when the control renders.
        /// </summary>
        private void @__BuildControlTree(UploadUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Runs base initialization, then sets the string resource pointer, then attaches the
        /// render delegate.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
