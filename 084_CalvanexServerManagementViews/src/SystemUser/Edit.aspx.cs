/*
 * Renders the system user edit form as a view user control. The constructor sets the control's
 * virtual path, and FrameworkInitialize passes the string resource pointer to the base class and
 * registers __RenderTree as the render method, which ASP.NET then calls to write the markup. The
 * form posts to the Edit action of SystemUser. It writes a hidden Id and table rows for login,
 * password and its confirmation, blocked flag, roles, excluded permissions, global flag, nodes,
 * access level, RosMinTrudApiKey and description. Each input carries a data-bind attribute for a
 * client-side view model, and the global flag and nodes rows are hidden when
 * GlobalModel.ExcludeForValritia is set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.ServerManagement.Views.SystemUser
{
    /// <summary>
    /// Typed by SystemUserEditViewModel, so Model and the lambda expressions passed to the Html
    /// helpers resolve against that view model; the static fields below are shared by every
    /// instance.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SystemUserEditViewModel>
    {
        /// <summary>
        /// Set by the first constructor call and shared across instances; it is read only by the
        /// constructor's check.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize; nothing in this class assigns
        /// it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through one instance is seen
        /// by every instance.
        /// </summary>
        private static int @__autoHandlers;

        public EditUserControl()
        {
            // The application-relative path of the .ascx view that this control stands for.
            this.AppRelativeVirtualPath = "~/Views/SystemUser/Edit.ascx";
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes the static field, so the getter returns whatever any instance last set.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return @__autoHandlers;
            }
            set
            {
                @__autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Casts the request's application object; a non-matching type throws an invalid
                // cast exception.
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected DefaultProfile Profile
        {
            get
            {
                // Casts the request's profile to DefaultProfile; a profile of another type throws
                // an invalid cast exception.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the whole form to __output in document order, so moving a write moves its markup;
        /// parameterContainer is not used.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // Turns client validation on for this view context before any helper runs, so the
            // fields written after it get client-side validation output.
            this.Html.EnableClientValidation();
            // Disposing the form writer closes the form tag, so every field written inside the
            // using block lands within the form; autocomplete off asks the browser not to prefill
            // fields.
            using (Html.BeginForm("Edit", "SystemUser", FormMethod.Post, new {autocomplete = "off"}))
            {

            
// Id travels in a hidden field so that the posted form says which user is being edited.
@__output.Write(Html.HiddenFor(m => m.Id, new {data_bind = "value: Id"}));

            
@__output.Write("\n\n");

            
@__output.Write("<table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.Login));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.Login));

            
@__output.Write("</div>\n            ");

            
@__output.Write(Html.TextBoxFor(m => m.Login, new { data_bind="value: Login" }));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.Password));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">\n                ");

            
// The message is given the password policy text, which is HTML-decoded and written raw so entities
// in it render as characters. data_valmsg_replace false keeps unobtrusive validation from
// replacing this text with its own message.
@__output.Write(Html.Raw(HttpUtility.HtmlDecode(Html.ValidationMessageFor(m => m.Password, Calvanex.I18N.Domain.SystemUser.PasswordDoesNotMatchPasswordPolicy, new { @class = "multiline-validation-message", data_valmsg_replace = "false" }).ToHtmlString())));

            
@__output.Write("\n            </div>\n            ");

            
// new-password asks browsers not to fill in a saved password here.
@__output.Write(Html.PasswordFor(m => m.Password, new { data_bind="value: Password", autocomplete="new-password"}));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.ConfirmPassword));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.ConfirmPassword));

            
@__output.Write("</div>\n            ");

            
@__output.Write(Html.PasswordFor(m => m.ConfirmPassword, new { data_bind="value: ConfirmPassword", autocomplete="new-password"}));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
// The label text comes from a resource string instead of the property's own display name.
@__output.Write(Html.LabelFor(m => m.IsBlocked, Calvanex.I18N.Calvanex.SystemUser.IsBlocked));

            
@__output.Write("</th>\n        <td class=\"checkbox\">\n            ");

            
@__output.Write(Html.CheckBoxFor(m => m.IsBlocked, new { data_bind="checked: IsBlocked" }));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.RolesString));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.RolesString));

            
@__output.Write("</div>\n            ");

            
@__output.Write(Html.TextBoxFor(m => m.RolesString, new { @class="roles-selector", data_bind = "value: RolesString" }));

            
@__output.Write("\n        </td>\n    </tr>\n    \n");

            
@__output.Write("\n");

            
@__output.Write("<tr>\n");



            
@__output.Write("<th>");

            
@__output.Write(Html.LabelFor(m => m.ExcludedPermissions));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.ExcludedPermissions));

            
@__output.Write("</div>\n            ");

            
// Options come from GlobalModel.AllPermissions, and the selected ones come from
// ExcludedPermissions; the selectedOptions binding keeps the client list in step.
@__output.Write(Html.ListBoxFor(m => m.ExcludedPermissions, Model.GlobalModel.AllPermissions, new { data_bind = "selectedOptions: ExcludedPermissions", @class = "multiselect" }));

            
@__output.Write("\n        </td>\n    </tr>\n    \n");

            // When ExcludeForValritia is set, the row is still written but hidden with an inline
            // style, so its inputs stay in the page.
            if (!Model.GlobalModel.ExcludeForValritia)
            {
@__output.Write("<tr>\n");
            }
            else
            {
@__output.Write("<tr style=\"display: none;\">\n");
            }



            
@__output.Write("<th>");

            
@__output.Write(Html.LabelFor(m => m.IsGlobal));

            
@__output.Write("</th>\n        <td class=\"checkbox\">\n            ");

// A dictionary holds the attributes because the disabled attribute is added only in one case; the
// id is fixed as is-global-cb.
Dictionary<string, object> htmlDict ;          htmlDict = new Dictionary<string, object> 
              {
                  {"data-bind", "checked: IsGlobal"},
                  {"id", "is-global-cb"}
              };
              
              // Users for whom CanManageGlobal is false see the global flag but cannot change it
              // in the browser.
              if(!Model.GlobalModel.CanManageGlobal)
              {
                  htmlDict.Add("disabled", "disabled");
              }
              
            
@__output.Write(Html.CheckBoxFor(m => m.IsGlobal, htmlDict));

            
@__output.Write("\n        </td>\n    </tr>\n    \n");

            // The same hiding rule as the IsGlobal row, applied to the nodes row.
            if (!Model.GlobalModel.ExcludeForValritia)
            {
@__output.Write("<tr>\n");
            }
            else
            {
@__output.Write("<tr style=\"display: none;\">\n");
            }



            
@__output.Write("<th>");

            
@__output.Write(Html.LabelFor(m => m.Nodes));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.Nodes));

            
@__output.Write("</div>\n            ");

            
// Options come from GlobalModel.AllNodes, and the list box gets the fixed id select-nodes.
@__output.Write(Html.ListBoxFor(m => m.Nodes, Model.GlobalModel.AllNodes, new { data_bind = "selectedOptions: Nodes", @class = "multiselect", id = "select-nodes" }));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.AccessLevelId));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.AccessLevelId));

            
@__output.Write("</div>\n            <div>\n                ");

            
// Access level is written as a text box bound to AccessLevelId, with the fixed id
// select-access-level and a width of 130 pixels.
@__output.Write(Html.TextBoxFor(m => m.AccessLevelId, new { id = "select-access-level", style = "width: 130px;", data_bind = "value: AccessLevelId" }));

            
@__output.Write("\n            </div>\n        </td>\n    </tr>\n    <tr>\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.RosMinTrudApiKey));

            
@__output.Write("\n            <a class=\"system-user-tooltip\" title=\"");

            
// The resource text becomes the title of the (?) link next to the label.
@__output.Write(Calvanex.I18N.Domain.SystemUser.RosMinTrudApiKeyTooltip);

            
@__output.Write("\">(?)</a>\n        </th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.RosMinTrudApiKey));

            
@__output.Write("</div>\n            ");

            
// new-password asks browsers not to autofill the key field with saved credentials.
@__output.Write(Html.TextBoxFor(m => m.RosMinTrudApiKey, new { data_bind = "value: RosMinTrudApiKey", autocomplete = "new-password" }));

            
@__output.Write("\n        </td>\n    </tr>\n    <tr class=\"last\">\n        <th>");

            
@__output.Write(Html.LabelFor(m => m.Description));

            
@__output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");

            
@__output.Write(Html.ValidationMessageFor(m => m.Description));

            
// The textarea is written as literal markup named Description, the same name the model binder uses
// for that property, and it closes the table.
@__output.Write("</div>\n                <textarea style=\"width: 100%; height: 180px;\" name=\"Description\" data-bind=\"" +
"value: Description\" data-val=\"true\">\n                </textarea>\n        </td>\n" +
"    </tr>\n</table>\n");
            }
        }

        /// <summary>
        /// Registers __RenderTree as the control's render method, so rendering calls it to write
        /// the form.
        /// </summary>
        private void @__BuildControlTree(Views.SystemUser.EditUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// The base setup runs first, then the string resource pointer is set, and then the render
        /// delegate is registered, which must happen before the control renders.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
