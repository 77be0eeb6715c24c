/*
 * Renders the schedule-upload dialog. It writes a multipart POST form to the UploadSchedule action
 * of whichever controller routed the current request, holding a Name text box and a TemplateFile
 * file picker, followed by a hidden iframe and a client script. The form targets that iframe, so
 * the upload response lands there and the page is not replaced. When the iframe loads, the script
 * reads the response as JSON, reports success or error, adds any returned schedule to a select
 * list, then re-enables the dialog buttons and closes the dialog. Output appears only because
 * FrameworkInitialize registers the render method as the control's render delegate.
 */
namespace Calvanex.ShiftBriefing.Views.Shift {
using System;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.Routing;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;

using Calvanex.ShiftBriefing;
using Calvanex.Core.Mvc;
    
/// <summary>
/// Typed to UploadScheduleDialogViewModel, so the expression helpers in the render method take
/// property names and metadata from that type.
/// </summary>
public class UploadScheduleDialogUserControl : CalvanexViewUserControl<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel> {
    
    public UploadScheduleDialogUserControl() {
        // Relative URLs resolved by this control are based on this virtual path, which is set
        // again on every construction.
        this.AppRelativeVirtualPath = "~/Views/Shift/UploadScheduleDialog.ascx";
        // The static flag becomes true on the first construction and then stays true for the life
        // of the AppDomain, so later constructions skip the assignment.
        if (!Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl.@__initialized) {
            Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl.@__initialized = true;
        }
    }
    
    /// <summary>
    /// Shared by all instances; only the constructor reads or writes it.
    /// </summary>
    private static bool @__initialized;
    
    
    /// <summary>
    /// The value lives in a static field, so a set from any instance is seen by every instance of
    /// this control type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [global::System.Obsolete()]
    protected override int AutoHandlers {
        get {
            return Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl.@__autoHandlers;
        }
        set {
            Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl.@__autoHandlers = value;
        }
    }
    
    /// <summary>
    /// Reads through Context on each access, so it has a value only while a request is being
    /// processed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    protected System.Web.HttpApplication ApplicationInstance {
        get {
            return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// The cast throws InvalidCastException if the request's profile object is not a
    /// DefaultProfile.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Called through the render delegate with the output writer; parameterContainer is not used in
    /// the body.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
        // Runs before any helper, so the helpers below emit client-side validation output for Name
        // and TemplateFile.
        this.Html.EnableClientValidation();
        // The controller name comes from the current route values, so a request routed to
        // controller "Shift" posts to Shift's UploadSchedule action. multipart/form-data is what
        // lets the file input send file contents, and target sends the response into the hidden
        // iframe written after the form. Disposing the using block writes the closing form tag, so
        // the table has to stay inside it.
        using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "UploadSchedule", ((string)(this.ViewContext.RouteData.Values["controller"])), global::System.Web.Mvc.FormMethod.Post, new {id="template-schedule-from",target="template-schedule-fake-frame",enctype="multipart/form-data"})) {
            // Six separate parameter objects, one per helper call; each lambda below is built by
            // hand as m => m.Name or m => m.TemplateFile, reaching the property through its
            // getter's MethodInfo.
            global::System.Linq.Expressions.ParameterExpression param__m0 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression param__m1 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression param__m2 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression param__m3 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression param__m4 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression param__m5 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel), "m");
            
        #line 1 "..\..\Views\Shift\UploadScheduleDialog.ascx"
// A plain form post cannot set request headers, so the X-Requested-With marker with value IFrame
// travels as an ordinary form field alongside Name and the file.
__output.Write("<input type=\"hidden\" name=\"X-Requested-With\" value=\"IFrame\" />\n\n    <table cl" +
        "ass=\"form-table\">\n        <tr class=\"first\">\n\t\t\t<th>");

            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Shift\UploadScheduleDialog.ascx"
     // The lambda must be typed Func<ViewModel, string> to match Name's type, because
     // Expression.Lambda rejects a body whose type differs from the delegate's return type. If the
     // getter is renamed, GetMethod returns null and Expression.Property throws at render time.
     __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m0, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m0)));

            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 6 "..\..\Views\Shift\UploadScheduleDialog.ascx"
                                                    // Writes any ModelState error recorded for Name
                                                    // inside the calvanex-validation-error div.
                                                    __output.Write(this.Html.ValidationMessageFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m1, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m1)));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t<div>");
            
            #line 7 "..\..\Views\Shift\UploadScheduleDialog.ascx"
                             // The input is named "Name" from the expression, so the model binder
                             // maps the posted value back to the view model's Name.
                             __output.Write(this.Html.TextBoxFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m2, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_Name", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m2)));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\">\n\t\t\t<th>");
            
            #line 10 "..\..\Views\Shift\UploadScheduleDialog.ascx"
     // Same pattern for TemplateFile; its type is HttpPostedFileBase, so the lambda is typed to
     // that.
     __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, System.Web.HttpPostedFileBase>>(global::System.Linq.Expressions.Expression.Property(param__m3, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_TemplateFile", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m3)));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 11 "..\..\Views\Shift\UploadScheduleDialog.ascx"
                                                    __output.Write(this.Html.ValidationMessageFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, System.Web.HttpPostedFileBase>>(global::System.Linq.Expressions.Expression.Property(param__m4, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_TemplateFile", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m4)));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t<div>");
            
            #line 12 "..\..\Views\Shift\UploadScheduleDialog.ascx"
                             // TextBoxFor would write type="text", but an html attribute of the
                             // same name takes precedence, so the browser shows a file picker
                             // named "TemplateFile". Combined with the multipart encoding, the
                             // posted file can bind to HttpPostedFileBase.
                             __output.Write(this.Html.TextBoxFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel, System.Web.HttpPostedFileBase>>(global::System.Linq.Expressions.Expression.Property(param__m5, typeof(Calvanex.ShiftBriefing.ViewModels.UploadScheduleDialogViewModel).GetMethod("get_TemplateFile", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m5), new {type="file"}));
            
            #line default
            #line hidden
            // Closes the table; the using block then ends the form.
            __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n    </table>\n");
            
            #line 15 "..\..\Views\Shift\UploadScheduleDialog.ascx"
}

            
            #line default
            #line hidden
            // The hidden iframe's name matches the form's target. The script finds the iframe
            // inside #upload-schedule, so this control must be rendered within that element. If
            // the body text is not JSON, the raw text is shown as an error and nothing else is
            // reported. Status "success" shows the message and, if a schedule is present, appends
            // an option such as value "7", text "Week" to #schedule-file-name. Any other non-empty
            // status shows the message as an error, and a missing status shows nothing. In every
            // case the in-progress flag is cleared, the buttons are re-enabled and the dialog is
            // closed.
            __output.Write("<iframe id=\"template-schedule-fake-frame\" name=\"template-schedule-fake-" +
        "frame\" style=\"display: none\"></iframe>\n\n<script>\n    $(function () {\n        var" +
        " uploadDialog = $(\"#upload-schedule\"),\n            iframe = uploadDialog.find(\'iframe" +
        "\');\n\n        iframe.load(function() {\n            var doc = $.browser.msie\n      " +
        "              ? document.frames[iframe[0].name].document\n                    : iframe[0" +
        "].contentDocument,\n                content = doc.body.innerText || doc.body.textContent" +
        ",\n                text;\n\n            try {\n                text = $.parseJSON(conte" +
        "nt);\n            } catch (e) {\n                $.Calvanex.showError(content);\n           " +
        " }\n\n            if (text) {\n                if (text.status === \"success\") {\n        " +
        "            if (text.schedule) {\n                        $(\'#schedule-file-name\').appen" +
        "d($(\"<option></option>\")\n                            .attr(\"value\", text.schedule.valu" +
        "e)\n                            .text(text.schedule.name));\n                    }\n\n     " +
        "               $.Calvanex.showSuccess(text.message);\n                } else if (text.status" +
        ") {\n                    $.Calvanex.showError(text.message);\n                }\n            }\n" +
        "\n            uploadDialog.data(\'in-progress\', false)\n                .parent().find(" +
        "\'.calvanex-dialog-buttonpane button\')\n                .olimpbutton(\'option\', \'disabled\', fa" +
        "lse);\n            uploadDialog.olimpdialog(\'close\');\n        });\n    });\n</script>\n\n" +
        "");

        }
        #pragma warning restore 1591

        
        /// <summary>
        /// The base runs first, then the string resource is set, then the control tree; building
        /// the tree here is what attaches the render method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Passes the static string-resource object to the base at offset 0; the render method
            // writes literal strings and does not read from it.
            base.SetStringResourcePointer(Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
        private void @__BuildControlTree(Calvanex.ShiftBriefing.Views.Shift.UploadScheduleDialogUserControl @__ctrl) {
            #line 2 "..\..\Views\Shift\UploadScheduleDialog.ascx"
            
            #line 3 "..\..\Views\Shift\UploadScheduleDialog.ascx"
// Replaces default child rendering with __RenderTree, which ASP.NET calls at render time with the
// writer and this control.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Shared by all instances; only FrameworkInitialize reads it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private static object @__stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers, shared by every instance of this control type.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ObsoleteAttribute()]
        private static int @__autoHandlers;
    }
}
