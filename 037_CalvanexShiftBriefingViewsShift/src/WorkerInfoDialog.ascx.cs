/*
 * Renders a worker information panel: an empty heading, then a four-row table whose header cells
 * carry localized labels for BirthYear, Number, PrimaryProfession and SubdivisionName taken from
 * the Workers resource class. The heading and the value cells are written empty, with ids that
 * match the property names. Nothing in this control writes worker data or reads model values.
 * FrameworkInitialize registers the render method as the render delegate, and that method writes
 * literal markup and four LabelFor results in page order.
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
/// The labels need only the view model's property names and types, not an instance of it.
/// </summary>
public class WorkerInfoDialogUserControl : CalvanexViewUserControl<Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel> {
    
    public WorkerInfoDialogUserControl() {
        // Relative URLs resolved by this control are based on this virtual path.
        this.AppRelativeVirtualPath = "~/Views/Shift/WorkerInfoDialog.ascx";
        // Set on the first construction; later constructions skip the assignment.
        if (!Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl.@__initialized) {
            Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl.@__initialized = true;
        }
    }
    
    /// <summary>
    /// Shared by all instances; only the constructor touches it.
    /// </summary>
    private static bool @__initialized;
    
    
    /// <summary>
    /// Stored in a static field, so a value set through one instance is visible to all of them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [global::System.Obsolete()]
    protected override int AutoHandlers {
        get {
            return Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl.@__autoHandlers;
        }
        set {
            Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl.@__autoHandlers = value;
        }
    }
    
    /// <summary>
    /// Reads through Context on each access, so it has a value only during a request.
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
    /// Throws InvalidCastException if the request's profile object is not a DefaultProfile.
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
    /// Invoked through the render delegate; parameterContainer goes unused.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
        // One parameter per label, each used in a hand-built lambda m => m.Property that reaches
        // the property through its getter's MethodInfo.
        global::System.Linq.Expressions.ParameterExpression param__m0 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel), "m");
        global::System.Linq.Expressions.ParameterExpression param__m1 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel), "m");
        global::System.Linq.Expressions.ParameterExpression param__m2 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel), "m");
        global::System.Linq.Expressions.ParameterExpression param__m3 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel), "m");
        // The h1 with id FullName is written with no content.
        __output.Write("<h1 id=\"FullName\"></h1>\n\n<table class=\"form-table\">\n    <tr class=\"first\">\n  " +
        "      <th>");
        
        #line 5 "..\..\Views\Shift\WorkerInfoDialog.ascx"
 // BirthYear is an int, so the lambda is typed Func<..., int>; a changed property type makes
 // Expression.Lambda throw, and a renamed getter makes GetMethod return null. The resource string
 // replaces the metadata display name, while the label's for attribute still comes from the
 // expression as "BirthYear".
 __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel, int>>(global::System.Linq.Expressions.Expression.Property(param__m0, typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel).GetMethod("get_BirthYear", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m0), Calvanex.ShiftBriefing.I18N.Workers.BirthYear));
        
        #line default
        #line hidden
        // The cell id equals the label's for value, "BirthYear"; the cell has no content.
        __output.Write("</th>\n        <td id=\"BirthYear\"></td>\n    </tr>\n    <tr>\n        <th>");
        
        #line 8 "..\..\Views\Shift\WorkerInfoDialog.ascx"
 // Number is a string property, so the lambda is typed Func<..., string>.
 __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m1, typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel).GetMethod("get_Number", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m1), Calvanex.ShiftBriefing.I18N.Workers.Number));
        
        #line default
        #line hidden
        __output.Write("</th>\n        <td id=\"Number\"></td>\n    </tr>\n    <tr>\n        <th>");
        
        #line 11 "..\..\Views\Shift\WorkerInfoDialog.ascx"
 // Same shape, with the label text from the PrimaryProfession resource.
 __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m2, typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel).GetMethod("get_PrimaryProfession", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m2), Calvanex.ShiftBriefing.I18N.Workers.PrimaryProfession));
        
        #line default
        #line hidden
        __output.Write("</th>\n        <td id=\"PrimaryProfession\"></td>\n    </tr>\n    <tr class=\"last\">\n        <th>");
        
        #line 14 "..\..\Views\Shift\WorkerInfoDialog.ascx"
 // The resource is named Subdivision, but the expression targets SubdivisionName, so
 // for="SubdivisionName" matches the cell id written next.
 __output.Write(this.Html.LabelFor(global::System.Linq.Expressions.Expression.Lambda<Func<Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel, string>>(global::System.Linq.Expressions.Expression.Property(param__m3, typeof(Calvanex.ShiftBriefing.ViewModels.WorkerInfoDialogViewModel).GetMethod("get_SubdivisionName", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, new System.Type[0], new global::System.Reflection.ParameterModifier[0])), param__m3), Calvanex.ShiftBriefing.I18N.Workers.Subdivision));
        
        #line default
        #line hidden
        // Closes the table; no further content is rendered.
        __output.Write("</th>\n        <td id=\"SubdivisionName\"></td>\n    </tr>\n</table>\n\n\n");
        
        #line 21 "..\..\Views\Shift\WorkerInfoDialog.ascx"
#pragma warning restore 1591

        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Runs the base setup, then sets the string resource, then attaches the render method; without
    /// the last step nothing would be rendered.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        // Passes the static string-resource object at offset 0; the render method writes literals
        // and does not read it.
        base.SetStringResourcePointer(Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl.@__stringResource, 0);
        this.@__BuildControlTree(this);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.BuildProviderCodeGenerator", "4.0.0.0")]
    private void @__BuildControlTree(Calvanex.ShiftBriefing.Views.Shift.WorkerInfoDialogUserControl @__ctrl) {
        
        #line 1 "..\..\Views\Shift\WorkerInfoDialog.ascx"
// ASP.NET calls __RenderTree at render time in place of default child rendering.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        
        #line default
        #line hidden
    }
    
    /// <summary>
    /// Shared by all instances; read only in FrameworkInitialize.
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
