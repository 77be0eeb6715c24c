/*
 * Renders the form that posts a selection and a topic to CreateSelectionAndTopic on NormativeInfo,
 * with browser autocomplete turned off. The selection id travels in a hidden field tied to the
 * client's selectionId. The selection-name row shows only while createSelectionVisible is true, so
 * the same form can appear with or without that field. Rendering goes only through __RenderTree,
 * which FrameworkInitialize registers as the render delegate.
 */
namespace Calvanex.Normative.Views.NormativeInfo
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    using Calvanex.I18N;
    using Calvanex.Core.Mvc;
    using Calvanex.UI;
    using Calvanex.UI.Mvc;
    using Calvanex.Normative.ViewModels;
    
    
    public class CreateTopicDialogUserControl : 
        global::System.Web.Mvc.ViewUserControl<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic>
    {
        
        /// <summary>
        /// Shared by all instances and set by the first constructor call in the application domain.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public CreateTopicDialogUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/NormativeInfo/CreateTopicDialog.ascx";
            if ((global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl.@__initialized == false))
            {
                global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Static backing store, so a value set through any instance applies to every instance.
        /// </summary>
        [global::System.Obsolete()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile and hides the base member; a profile of
        /// another type makes the cast throw.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            // The using block writes the closing form tag on dispose, so every row written inside
            // the block falls within the form and posts with it.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(base.Html, "CreateSelectionAndTopic", "NormativeInfo", global::System.Web.Mvc.FormMethod.Post, new { autocomplete="off" })) {
                // SelectionId is a nullable int whose value follows the client's selectionId
                // observable. When the id is null the hidden field is empty, as it is when Index
                // renders this control with a new model.
                @__output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, int?>(base.Html, m => m.SelectionId, new { data_bind="value: selectionId"}));
                // The selection row carries the "first" class and is hidden whenever
                // createSelectionVisible is false.
                @__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\" data-bind=\"visible: createSelectionVisible\">\n\t\t\t<th>");
                @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.SelectionName));
                // Each field's validation message goes in a calvanex-validation-error div placed
                // above its text box.
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.SelectionName));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.SelectionName));
                // The topic row has no fixed class; the client's lastRowClass value supplies it.
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr data-bind=\"attr: { \'class\': lastRowClass }\">\n\t\t\t<th>");
                @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.TopicName));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.TopicName));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<global::Calvanex.Normative.ViewModels.NormativeInfoCreateSelectionAndTopic, string>(base.Html, m => m.TopicName));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
            #pragma warning restore 1591
        }
        
        private void __BuildControlTree(global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Calls the base first, then attaches the string resource, then sets the render delegate.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Normative.Views.NormativeInfo.CreateTopicDialogUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
