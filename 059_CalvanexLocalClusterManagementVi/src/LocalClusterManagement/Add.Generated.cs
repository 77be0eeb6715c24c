/*
 * Renders the form for adding a local cluster node. It is a table of labelled inputs for a
 * NodeViewModel's Name, ReadableName, Port, ProxyPort, Quota and ParametersText, posted to the Add
 * action of the LocalClusterManagement controller. FrameworkInitialize passes __RenderTree to
 * SetRenderMethodDelegate, so that one method writes all the markup at render time. Each field
 * follows the same pattern of label, validation-message slot and input, with knockout data-bind
 * attributes that tie the values to a client-side view model. Client validation is switched on
 * before the form opens, and both port inputs carry extra unobtrusive-validation attributes whose
 * message reports a busy port.
 */
namespace Calvanex.LocalClusterManagement.Views.LocalClusterManagement
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;

    #line 4 "..\..\Views\LocalClusterManagement\Add.ascx"
    using Calvanex.LocalClusterManagement.ViewModels;
    
    #line default
    #line hidden
    using CalvanexCoreResources = Calvanex.I18N.Calvanex.LocalClusterManagement;
    using Calvanex.I18N;
    
    /// <summary>
    /// The Model is typed as NodeViewModel, so each m =&gt; m.X lambda below is resolved against
    /// that type for the field name, label text and validation metadata.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class AddUserControl : System.Web.Mvc.ViewUserControl<Calvanex.LocalClusterManagement.ViewModels.NodeViewModel>
    {
        static AddUserControl()
        {
        }
        /// <summary>
        /// This flag is static, so it is shared by every instance of the control. The constructor
        /// sets it on the first construction, and no shown code reads it afterwards.
        /// </summary>
        private static System.Boolean __initialized;

        private static System.Object __stringResource;


        /// <summary>
        /// The value is kept in the static __autoHandlers field, so setting it on one instance
        /// changes what every instance returns.
        /// </summary>
        [System.Obsolete()]
        protected override System.Int32 AutoHandlers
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
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // This is a direct cast, so it throws InvalidCastException when the configured
                // profile is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        
        private static System.Int32 __autoHandlers;

        // Control Tree Construction
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            #line 2 "..\..\Views\LocalClusterManagement\Add.ascx"
   
    // This runs before any field helper, so the ValidationMessageFor and TextBoxFor calls below
    // emit client-side validation data for the model's rules.
    Html.EnableClientValidation(); 

            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\LocalClusterManagement\Add.ascx"
   // Disposing the MvcForm writes the closing form tag. That happens at the brace that ends this
   // block near the bottom of the method, after the table has been written.
   using (Html.BeginForm("Add", "LocalClusterManagement", FormMethod.Post, new { autocomplete = "off" })) 
	{
            
            #line default
            #line hidden
            // The hidden Id is always posted as an empty string, so the Add action receives no
            // existing node id.
            __output.Write("    <input type=\"hidden\" name=\"Id\" value=\"\"/>\r\n\r\n    <table class=\"form-table\"" +
                    ">\r\n        <tr class=\"first\">\r\n            <th>");
            
            #line 16 "..\..\Views\LocalClusterManagement\Add.ascx"
            __output.Write(Html.LabelFor(m => m.Name));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-err" +
                    "or\">");
            
            #line 18 "..\..\Views\LocalClusterManagement\Add.ascx"
                            __output.Write(Html.ValidationMessageFor(m => m.Name));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                ");
            
            #line 19 "..\..\Views\LocalClusterManagement\Add.ascx"
           // "value: Name" binds the input to the client view model's Name, and knockout updates
           // that value when the user edits the box.
           __output.Write(Html.TextBoxFor(m => m.Name, new Dictionary<string, object>{{ "data-bind", "value: Name" }}));
            
            #line default
            #line hidden
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>");
            
            #line 22 "..\..\Views\LocalClusterManagement\Add.ascx"
            __output.Write(Html.LabelFor(m => m.ReadableName));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-err" +
                    "or\">");
            
            #line 24 "..\..\Views\LocalClusterManagement\Add.ascx"
                            __output.Write(Html.ValidationMessageFor(m => m.ReadableName));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                ");
            
            #line 25 "..\..\Views\LocalClusterManagement\Add.ascx"
           __output.Write(Html.TextBoxFor(m => m.ReadableName, new Dictionary<string, object>{{ "data-bind", "value: ReadableName" }}));
            
            #line default
            #line hidden
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>");
            
            #line 28 "..\..\Views\LocalClusterManagement\Add.ascx"
            __output.Write(Html.LabelFor(m => m.Port));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-err" +
                    "or\">");
            
            #line 30 "..\..\Views\LocalClusterManagement\Add.ascx"
                            __output.Write(Html.ValidationMessageFor(m => m.Port));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                ");
            
            #line 31 "..\..\Views\LocalClusterManagement\Add.ascx"
           // With data-val set to true, unobtrusive validation reads a rule named by the attribute
           // suffix, "isvalidportswitchablevalidator", and uses the attribute's value, the
           // busy-port resource string, as its error message.
           __output.Write(Html.TextBoxFor(m => m.Port, new Dictionary<string, object>{{ "data-bind", "value: Port" }, { "data-val", "true" }, { "data-val-isvalidportswitchablevalidator", CalvanexCoreResources.NodeValidatorNodePortIsBusy }}));
            
            #line default
            #line hidden
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>");
            
            #line 34 "..\..\Views\LocalClusterManagement\Add.ascx"
            __output.Write(Html.LabelFor(m => m.ProxyPort));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-err" +
                    "or\">");
            
            #line 36 "..\..\Views\LocalClusterManagement\Add.ascx"
                            __output.Write(Html.ValidationMessageFor(m => m.ProxyPort));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                ");
            
            #line 37 "..\..\Views\LocalClusterManagement\Add.ascx"
           // ko.utils.unwrapObservable reads ProxyPort whether it is a knockout observable or a
           // plain value. The rule name here is the proxy-port variant, but the message is the
           // same busy-port string used for Port.
           __output.Write(Html.TextBoxFor(m => m.ProxyPort, new Dictionary<string, object>{{ "data-bind", "value: ko.utils.unwrapObservable($data.ProxyPort)" }, { "data-val", "true" }, { "data-val-isvalidproxyportswitchablevalidator", CalvanexCoreResources.NodeValidatorNodePortIsBusy }}));
            
            #line default
            #line hidden
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>");
            
            #line 40 "..\..\Views\LocalClusterManagement\Add.ascx"
            __output.Write(Html.LabelFor(m => m.Quota));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n            <td>\r\n                <div class=\"calvanex-validation-err" +
                    "or\">");
            
            #line 42 "..\..\Views\LocalClusterManagement\Add.ascx"
                            __output.Write(Html.ValidationMessageFor(m => m.Quota));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                ");
            
            #line 43 "..\..\Views\LocalClusterManagement\Add.ascx"
           // Quota gets only the plain value binding and the model's own validation, with none of
           // the extra port-check attributes.
           __output.Write(Html.TextBoxFor(m => m.Quota, new Dictionary<string, object>{{ "data-bind", "value: Quota" }}));
            
            #line default
            #line hidden
            __output.Write("\r\n            </td>\r\n        </tr>\r\n        <tr class=\"last\">\r\n            <t" +
                    "h>\r\n                ");
            
            #line 48 "..\..\Views\LocalClusterManagement\Add.ascx"
           __output.Write(Html.LabelFor(m => m.ParametersText));
            
            #line default
            #line hidden
            // The link text switches between the Hide and Show resource strings according to
            // ParametersTextVisible(). Clicking it calls toggleParametersText with $data as this,
            // and the div below uses the same flag to show or hide the text area.
            __output.Write("\r\n                (<a href=\"#\" data-bind=\"\r\n                    text: $data.Par" +
                    "ametersTextVisible() ? \'");
            
            #line 50 "..\..\Views\LocalClusterManagement\Add.ascx"
                                                                    __output.Write(PlatformShared.Hide);
            
            #line default
            #line hidden
            __output.Write("\' : \'");
            
            #line 50 "..\..\Views\LocalClusterManagement\Add.ascx"
                                                                                          __output.Write(PlatformShared.Show);
            
            #line default
            #line hidden
            __output.Write("\', \r\n                    click: toggleParametersText.bind($data)\">\r\n       " +
                    "         </a>)\r\n            </th>\r\n            <td>\r\n                <div da" +
                    "ta-bind=\"visible: ParametersTextVisible\">\r\n                    <div class=\"" +
                    "calvanex-validation-error\">");
            
            #line 54 "..\..\Views\LocalClusterManagement\Add.ascx"
                                          // The validation message sits inside the toggled div, so
                                          // errors for ParametersText are not visible while that
                                          // section is collapsed.
                                          __output.Write(Html.ValidationMessageFor(m => m.ParametersText));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                    ");
            
            #line 55 "..\..\Views\LocalClusterManagement\Add.ascx"
               // This call takes an anonymous object rather than a dictionary, and the helper
               // turns underscores in property names into hyphens, so data_bind becomes the
               // data-bind attribute.
               __output.Write(Html.TextAreaFor(m => m.ParametersText, new { data_bind = "value: ParametersText", style = "height: 100px;" }));
            
            #line default
            #line hidden
            // The closing brace after this write ends the using block, and that is where the form
            // tag is closed.
            __output.Write("\r\n                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r" +
                    "\n\r\n");
            
            #line 61 "..\..\Views\LocalClusterManagement\Add.ascx"
}
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Registering __RenderTree as the render callback makes rendering this control write that
        /// markup directly.
        /// </summary>
        private void __BuildControlTree(Calvanex.LocalClusterManagement.Views.LocalClusterManagement.AddUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The steps run in a fixed order: base initialization, then the string resource pointer,
        /// then the render delegate. The delegate is therefore in place before the control is
        /// rendered.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
        
        public AddUserControl()
        {
            // This ties the control to the Add.ascx view path, relative to the application root.
            this.AppRelativeVirtualPath = "~/Views/LocalClusterManagement/Add.ascx";
            // The check makes the first construction in the app domain set the shared flag, and
            // later constructions skip it.
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }
    }
}
#pragma warning restore 1591
