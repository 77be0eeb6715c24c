/*
 * Renders an incident edit form as HTML for an MVC view user control typed to
 * IncidentEditViewModel. FrameworkInitialize sets the string resource pointer and then calls
 * __BuildControlTree, which registers __RenderTree as the control's render delegate. When the
 * control renders, __RenderTree turns on client validation and opens a form that posts to the Edit
 * action of Incidents. It then writes literal table markup mixed with helper output for the
 * incident's Id, Name, PassUntil, ForAllWolkers and the view model's SubdivisionsList. Most inputs
 * carry a data-bind attribute that names a client-side property, so a script can link the form to
 * that data.
 */
namespace Calvanex.Programs.Views.Incidents {
  
  
  public class EditUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Programs.ViewModels.IncidentEditViewModel> {
    
    /// <summary>
    /// Static, so it is shared by every instance in the application domain; the first constructor
    /// call sets it to true and later calls leave it as is.
    /// </summary>
    private static bool __initialized;
    /// <summary>
    /// Handed to SetStringResourcePointer with offset 0 during FrameworkInitialize.
    /// </summary>
    private static object __stringResource;
    /// <summary>
    /// Backing store for AutoHandlers; because it is static, a value set through one instance is
    /// seen by all instances.
    /// </summary>
    private static int __autoHandlers;
    
    public EditUserControl() {
      this.AppRelativeVirtualPath = "~/Views/Incidents/Edit.ascx";
      if ((EditUserControl.__initialized == false)) {
        EditUserControl.__initialized = true;
      }
    }
    
    [System.Obsolete()]
    protected override int AutoHandlers {
      get {
        return EditUserControl.__autoHandlers;
      }
      set {
        EditUserControl.__autoHandlers = value;
      }
    }
    
    /// <summary>
    /// Shortcut to the HttpApplication of the current request's context.
    /// </summary>
    protected System.Web.HttpApplication ApplicationInstance {
      get {
        return this.Context.ApplicationInstance;
      }
    }
    
    protected System.Web.Profile.DefaultProfile Profile {
      get {
        // An explicit cast, so it throws InvalidCastException if the context's profile is some
        // other non-null profile type.
        return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
      }
    }
    
    private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
      // Runs before BeginForm, so the form opened next and the inputs written inside it render
      // with client validation on.
      this.Html.EnableClientValidation();
      // Disposing the form writes its closing tag, so every write inside this using block lands
      // inside the form.
      using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Edit", "Incidents")) {
        
#line 1 "Edit.ascx"
        __output.Write("\r\n\t");
        
#line default
#line hidden
        
#line 2 "Edit.ascx"
        // Sends the incident Id back on post, so the Edit action can tell which incident is being
        // changed.
        __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, int>>)(m => m.Incident.Id)), new System.Collections.Generic.Dictionary<string, object> {
                {
                    "data-bind",
                    "value: Id"}}));
        
#line default
#line hidden
        
#line 2 "Edit.ascx"
        __output.Write("\r\n\t\r\n\t<table class=\"form-table\">\r\n\t\t<tr class=\"first\">\r\n\t\t\t<th>");
        
#line default
#line hidden
        
#line 5 "Edit.ascx"
        // Uses a fixed label text instead of the display name from the property's metadata.
        __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, string>>)(m => m.Incident.Name)), "Наименование"));
        
#line default
#line hidden
        
#line 5 "Edit.ascx"
        __output.Write("</th>\r\n\t\t\t<td>\t\t\t\t\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
        
#line default
#line hidden
        
#line 7 "Edit.ascx"
        // Written inside the error div above the input; when Incident.Name has no model state
        // error, the message is empty.
        __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, string>>)(m => m.Incident.Name))));
        
#line default
#line hidden
        
#line 7 "Edit.ascx"
        __output.Write("</div>\r\n\t\t\t\t");
        
#line default
#line hidden
        
#line 8 "Edit.ascx"
        __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, string>>)(m => m.Incident.Name)), new System.Collections.Generic.Dictionary<string, object> {
                {
                    "data-bind",
                    "value: Name"}}));
        
#line default
#line hidden
        
#line 9 "Edit.ascx"
        __output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\r\n        <tr>\r\n            <th>");
        
#line default
#line hidden
        
#line 12 "Edit.ascx"
        // Has no explicit text, so the label comes from the PassUntil metadata display name or, if
        // there is none, from the property name.
        __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, System.DateTime>>)(m => m.Incident.PassUntil))));
        
#line default
#line hidden
        
#line 12 "Edit.ascx"
        __output.Write("</th>\r\n\t\t\t<td>\r\n\t\t\t    <div class=\"calvanex-validation-error\">");
        
#line default
#line hidden
        
#line 14 "Edit.ascx"
        __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, System.DateTime>>)(m => m.Incident.PassUntil))));
        
#line default
#line hidden
        
#line 14 "Edit.ascx"
        __output.Write("</div>\r\n\t\t\t\t<div>");
        
#line default
#line hidden
        
#line 15 "Edit.ascx"
        // The explicit id replaces the id the helper would build from the expression
        // (Incident.PassUntil gives Incident_PassUntil), so scripts can find the field as
        // edit-pass-until.
        __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, System.DateTime>>)(m => m.Incident.PassUntil)), new System.Collections.Generic.Dictionary<string, object> {
                {
                    "id",
                    "edit-pass-until"},
                {
                    "data-bind",
                    "value: PassUntil"}}));
        
#line default
#line hidden
        
#line 16 "Edit.ascx"
        __output.Write("\r\n\t\t\t\t</div>\r\n\t\t\t</td>\r\n\t\t</tr>\r\n        <tr>\r\n            <th>");
        
#line default
#line hidden
        
#line 20 "Edit.ascx"
        __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, bool>>)(m => m.Incident.ForAllWolkers))));
        
#line default
#line hidden
        
#line 20 "Edit.ascx"
        __output.Write("</th>\r\n            <td class=\"checkbox\">");
        
#line default
#line hidden
        
#line 21 "Edit.ascx"
        // CheckBoxFor also writes a hidden false input with the same name, so an unchecked box
        // still posts false. The binding uses checked rather than value.
        __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, bool>>)(m => m.Incident.ForAllWolkers)), new System.Collections.Generic.Dictionary<string, object> {
                {
                    "id",
                    "edit-for-all-workers-checkbox"},
                {
                    "data-bind",
                    "checked: ForAllWolkers"}}));
        
#line default
#line hidden
        
#line 21 "Edit.ascx"
        // The subdivisions header is literal text, not LabelFor output.
        __output.Write("</td>\r\n\r\n        <tr class=\"last\">\r\n            <th>Подразделения</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-error\">");
        
#line default
#line hidden
        
#line 26 "Edit.ascx"
        // Shows errors for the Incident.Subdivisions collection, while the text box below edits a
        // separate string, so errors on the collection appear above that box.
        __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, System.Collections.Generic.ICollection<Calvanex.Briefing.Domain.Entities.Subdivision>>>)(m => m.Incident.Subdivisions))));
        
#line default
#line hidden
        
#line 26 "Edit.ascx"
        __output.Write("</div>\r\n                <div>\r\n                    ");
        
#line default
#line hidden
        
#line 28 "Edit.ascx"
        // SubdivisionsList sits on the view model itself rather than on Incident, so it posts
        // under the plain name SubdivisionsList.
        __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, ((System.Linq.Expressions.Expression<System.Func<Calvanex.Programs.ViewModels.IncidentEditViewModel, string>>)(m => m.SubdivisionsList)), new System.Collections.Generic.Dictionary<string, object> {
                {
                    "id",
                    "edit-subdivisions-list"},
                {
                    "data-bind",
                    "value: SubdivisionsList"}}));
        
#line default
#line hidden
        
#line 29 "Edit.ascx"
        // Ends the table. The form's closing tag comes from the using block's dispose just after
        // this.
        __output.Write("\r\n                </div>\r\n            </td>\r\n        </tr>\r\n\t</table>\r\n\t\r\n");
        
#line default
#line hidden
        
#line 34 "Edit.ascx"
      }
    }
    
    private void __BuildControlTree(EditUserControl __ctrl) {
      // With a render delegate set, rendering this control runs __RenderTree against the output
      // writer.
      __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
    }
    
    /// <summary>
    /// Base initialization runs first, then the string resource pointer is set, and only then is
    /// the render delegate attached.
    /// </summary>
    protected override void FrameworkInitialize() {
      base.FrameworkInitialize();
      this.SetStringResourcePointer(EditUserControl.__stringResource, 0);
      this.__BuildControlTree(this);
    }
  }
}
