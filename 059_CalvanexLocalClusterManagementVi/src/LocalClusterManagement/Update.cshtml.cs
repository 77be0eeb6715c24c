/*
 * Renders an HTML edit form for one node, built from a `NodeViewModel`, that posts to the `Update`
 * action of the `LocalClusterManagement` controller. Each input carries Knockout `data-bind`
 * attributes, so a client-side view model fills the fields and decides which rows show. MVC
 * client-validation attributes let the browser check input before the post. `FrameworkInitialize`
 * registers `__RenderTree` as the render delegate, and that method writes the markup to the output
 * writer in source order.
 */
namespace Calvanex.LocalClusterManagement.Views.LocalClusterManagement
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    using Calvanex.LocalClusterManagement.ViewModels;
    
    /// <summary>
    /// A view user control typed to `NodeViewModel`: every `...For(m =&gt; ...)` helper below reads
    /// its value, name and metadata from that model.
    /// </summary>
    public class UpdateUserControl : System.Web.Mvc.ViewUserControl<NodeViewModel>    
    {
        #line hidden
        /// <summary>
        /// Static, so one value is shared by every instance in the application domain; the first
        /// constructor call sets it to true.
        /// </summary>
        static bool __initialized = false;
        /// <summary>
        /// Static resource handle that `FrameworkInitialize` passes to `SetStringResourcePointer`
        /// with offset 0.
        /// </summary>
        static object __stringResource;
        /// <summary>
        /// Static backing value for `AutoHandlers`, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        static int __autoHandlers;
        
        // ~/Parallel.Management/Calvanex.LocalClusterManagement.Views.Shared/Mvc/LocalClusterManagement/Update.cshtml
        public UpdateUserControl()
        {
            // The app-relative virtual path this control reports for itself.
            this.AppRelativeVirtualPath = "~/Views/LocalClusterManagement/Update.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the base `AutoHandlers` member and carries the same `Obsolete` marking; reads
        /// and writes go to the shared static field.
        /// </summary>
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
        /// Gives the markup access to the `HttpApplication` that owns the current request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Casts the request's profile to `DefaultProfile`; if the configured profile is of another
        /// type, the cast throws `InvalidCastException`.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        /// Writes the whole form to `__output`; the order of the `Write` calls is the order of the
        /// emitted HTML, so moving a call moves that markup.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {

    #line 1 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
 
          
          // Must run before the field helpers, so their output includes the `data-val-*`
          // attributes that unobtrusive client validation reads.
          this.Html.EnableClientValidation();
          // Writes the opening form tag, posting to `Update` on `LocalClusterManagement`. Disposal
          // at the end of the using block writes `</form>`, so every write inside lands in the
          // form. `autocomplete = "off"` asks the browser not to prefill the fields.
          using (Html.BeginForm("Update", "LocalClusterManagement", FormMethod.Post, new { autocomplete = "off" })) { 
              
              
    
    #line default
    #line hidden
    
    #line 7 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
// The hidden `Id` travels with the post to identify the node. In an anonymous attribute object MVC
// turns the underscore in `data_bind` into a hyphen, giving `data-bind="value: Id"`.
__output.Write(Html.HiddenFor(m => m.Id, new { data_bind = "value: Id" }));
    
    #line default
    #line hidden
    
    #line 10 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
__output.Write("\n\n    <table class=\"form-table fields-full-width\">\n        <tr class=\"first\">\n     " +
"       <th>");

    
    #line 12 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
       // `LabelFor` takes its text from the display metadata of `Name`, falling back to the
       // property name.
       __output.Write(Html.LabelFor(m => m.Name));
    
    #line default
    #line hidden
    
    #line 12 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                 __output.Write("</th>\n            <td>\n                ");

    
    #line 13 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           // `readonly` shows the name but blocks editing; unlike a disabled input, a readonly one
           // is still posted, so the binder receives `Name`.
           __output.Write(Html.TextBoxFor(m => m.Name, new { @readonly = "readonly", data_bind = "value: Name" }));
    
    #line default
    #line hidden
    
    #line 13 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

    
    #line 18 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
            __output.Write(Html.LabelFor(m => m.ReadableName));
    
    #line default
    #line hidden
    
    #line 18 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                       // Each validation message is placed above its input, inside
                                       // the shared calvanex-validation-error wrapper.
                                       __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation" +
"-error\">");

    
    #line 20 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                     __output.Write(Html.ValidationMessageFor(m => m.ReadableName));
    
    #line default
    #line hidden
    
    #line 20 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                      __output.Write("</div>\n                ");

    
    #line 21 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           // Two-way binding: edits flow into the client `ReadableName` observable, and values set
           // there appear in the box.
           __output.Write(Html.TextBoxFor(m => m.ReadableName, new { data_bind = "value: ReadableName" }));
    
    #line default
    #line hidden
    
    #line 21 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
// This row shows only while `IsLocked` is truthy. It is hidden rather than removed, so its
// `AlternativeName` input stays in the form and is still posted.
__output.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"visible: IsLocked\">\n    " +
"        <th>");

    
    #line 26 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
            __output.Write(Html.LabelFor(m => m.AlternativeName));
    
    #line default
    #line hidden
    
    #line 26 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                               __output.Write("</th>\n            <td>\n                ");

    
    #line 27 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           __output.Write(Html.TextBoxFor(m => m.AlternativeName, new { data_bind = "value: AlternativeName" }));
    
    #line default
    #line hidden
    
    #line 27 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

    
    #line 32 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
            __output.Write(Html.LabelFor(m => m.Port));
    
    #line default
    #line hidden
    
    #line 32 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                 __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation" +
"-error\">");

    
    #line 34 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                     __output.Write(Html.ValidationMessageFor(m => m.Port));
    
    #line default
    #line hidden
    
    #line 34 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                               __output.Write("</div>\n                ");

    
    #line 35 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           // A dictionary is used here so attribute names are given literally. `data-val=true`
           // switches validation on for this input, and the custom rule name carries the localized
           // busy-port message. The check runs only if a client rule of that name is registered
           // with the validation scripts.
           __output.Write(Html.TextBoxFor(m => m.Port, new Dictionary<string, object> { { "data-bind", "value: Port" }, { "data-val", "true" }, { "data-val-isvalidportswitchablevalidator", Calvanex.I18N.Calvanex.LocalClusterManagement.NodeValidatorNodePortIsBusy } }));
    
    #line default
    #line hidden
    
    #line 35 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

    
    #line 39 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
            __output.Write(Html.LabelFor(m => m.ProxyPort));
    
    #line default
    #line hidden
    
    #line 39 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                      __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation" +
"-error\">");

    
    #line 41 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                     __output.Write(Html.ValidationMessageFor(m => m.ProxyPort));
    
    #line default
    #line hidden
    
    #line 41 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                    __output.Write("</div>\n                ");

    
    #line 42 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           // `ko.utils.unwrapObservable($data.ProxyPort)` reads the current value whether
           // `ProxyPort` is an observable or a plain value. The input shares the busy-port message
           // with `Port` but uses its own rule name.
           __output.Write(Html.TextBoxFor(m => m.ProxyPort, new Dictionary<string, object> { { "data-bind", "value: ko.utils.unwrapObservable($data.ProxyPort)" }, { "data-val", "true" }, { "data-val-isvalidproxyportswitchablevalidator", Calvanex.I18N.Calvanex.LocalClusterManagement.NodeValidatorNodePortIsBusy } }));
    
    #line default
    #line hidden
    
    #line 42 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");

    
    #line 46 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
            __output.Write(Html.LabelFor(m => m.Quota));
    
    #line default
    #line hidden
    
    #line 46 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                 __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation" +
"-error\">");

    
    #line 48 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                     // Shows the server-side `ModelState` error for `Quota`, if any, and gives
                     // client validation a place to write its message.
                     __output.Write(Html.ValidationMessageFor(m => m.Quota));
    
    #line default
    #line hidden
    
    #line 48 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                // The two `ko if` conditions are complements, so one
                                                                // quota block renders. With `IsLocked` false, the
                                                                // editable box always shows. With `IsLocked` true,
                                                                // `Quota` 500 gives a disabled box, while `Quota` -1
                                                                // or 10000 gives the read-only "unlimited" text
                                                                // instead.
                                                                __output.Write("</div>\n                <!-- ko if: !IsLocked() || (Quota() !== -1 && Quota() <10000) -->\n                ");

    
    #line 50 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           // `disable: IsLocked` disables the box on locked nodes, and browsers do not post
           // disabled inputs, so a locked node's quota is left out of the submission.
           __output.Write(Html.TextBoxFor(m => m.Quota, new { data_bind = "value: Quota, disable: IsLocked" }));
    
    #line default
    #line hidden
    
    #line 50 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
// The input in this branch has no name and is disabled, so it only displays a value and never
// posts.
__output.Write("\n                <!-- /ko -->\n\n                <!-- ko if: IsLocked() && (Quota()" +
" == -1 || Quota() >= 10000) -->\n                <input type=\"text\" disabled=" +
"\"disabled\" value=\"");

    
    #line 54 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                               // Writes the localized "unlimited" text straight into the `value`
                               // attribute of the read-only input.
                               __output.Write(Calvanex.I18N.Calvanex.LocalClusterManagement.Unlimited);
    
    #line default
    #line hidden
    
    #line 54 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                               __output.Write("\"/>\n                <!-- /ko -->\n            </td>\n        </tr>\n      " +
"  <tr class=\"last\">\n            <th>\n                ");

    
    #line 58 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
           __output.Write(Html.LabelFor(m => m.ParametersText));
    
    #line default
    #line hidden
    
    #line 58 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                 // The link text follows `ParametersTextVisible`: the
                                                 // localized Hide text while the parameters are
                                                 // shown, Show text while they are hidden.
                                                 __output.Write("\n                (<a href=\"#\" data-bind=\"\r\n                    text: $data.Paramete" +
"rsTextVisible() ? \'");

    
    #line 60 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                               __output.Write(Calvanex.I18N.PlatformShared.Hide);
    
    #line default
    #line hidden
    
    #line 60 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                                        __output.Write("\' : \'");

    
    #line 60 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                                                               __output.Write(Calvanex.I18N.PlatformShared.Show);
    
    #line default
    #line hidden
    
    #line 60 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                                                                          // `bind($data)` makes `this` inside
                                                                                                                          // `toggleParametersText` the current view model. The
                                                                                                                          // wrapper div opened next is shown only while
                                                                                                                          // `ParametersTextVisible` is true, and it stays in
                                                                                                                          // the DOM when hidden, so the text area is still
                                                                                                                          // posted.
                                                                                                                          __output.Write("\', \r\n                    click: toggleParametersText.bind($data)\">\n                </a>)\n" +
"            </th>\n            <td>\n                <div data-bind=\"visible: ParametersTextVisible\">\n" +
"                    <div class=\"calvanex-validation-error\">");

    
    #line 64 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                   __output.Write(Html.ValidationMessageFor(m => m.ParametersText));
    
    #line default
    #line hidden
    
    #line 64 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
                                                                                __output.Write("</div>\n                    ");

    
    #line 65 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
               // A multi-line box for the parameters with a fixed 100px height; its value binds
               // two-way to `ParametersText`.
               __output.Write(Html.TextAreaFor(m => m.ParametersText, new { data_bind = "value: ParametersText", style = "height: 100px;" }));
    
    #line default
    #line hidden
    
    #line 65 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
// Closes the table; the brace that follows ends the using block and so emits `</form>`.
__output.Write("\n                </div>\n            </td>\n        </tr>\n    </table>\n\n");

    
    #line 70 "..\..\Parallel.Management\Calvanex.LocalClusterManagement.Views.Shared\Mvc\LocalClusterManagement\Update.cshtml"
          } 
    
    #line default
    #line hidden
        }
        
        /// <summary>
        /// Hands `__RenderTree` to the control as its render method, so rendering writes the form
        /// markup through that delegate.
        /// </summary>
        private void __BuildControlTree(UpdateUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, and then the
        /// render delegate is registered. The delegate has to be in place before the control
        /// renders.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
