/*
 * Renders the normative statistics as a four-row form table: normative count, total questions,
 * number of samples formed, and total questions in samples. Each row pairs a localized label and a
 * colon with one model value. FrameworkInitialize registers __RenderTree as the only render path.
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
    
    
    public class NormativeStatUserControl : 
        global::System.Web.Mvc.ViewUserControl<global::Calvanex.Normative.ViewModels.NormativeStatViewModel>
    {
        
        /// <summary>
        /// Static flag shared by every instance and set on the first construction in the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so one instance's value is seen by all.
        /// </summary>
        private static int @__autoHandlers;
        
        public NormativeStatUserControl()
        {
            base.AppRelativeVirtualPath = "~/Views/NormativeInfo/NormativeStat.ascx";
            if ((global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl.@__initialized == false))
            {
                global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl.@__initialized = true;
            }
        }
        
        [global::System.Obsolete()]
        protected override int @AutoHandlers
        {
            get
            {
                return global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl.@__autoHandlers;
            }
            set
            {
                global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl.@__autoHandlers = value;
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
        /// Casts the context profile to DefaultProfile; a profile of another type makes the cast
        /// throw.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Rows are written in a fixed order, with the "first" and "last" classes on the outer two.
        /// Adding a row in the middle needs no class, while adding one at either end means moving a
        /// class.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #pragma warning disable 1591
            @__output.Write("<table class=\"form-table\">\n\t<tr class=\"first\">\n\t\t<th>");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.NormativeCount);
            @__output.Write(":</th>\n\t\t<td>");
            // Values are passed straight to HtmlTextWriter.Write, so each one appears in its
            // default string form.
            @__output.Write(base.Model.NumberNormative);
            @__output.Write("</td>\n\t</tr>\n\t<tr>\n\t\t<th>");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.TotalNumberQuestions);
            @__output.Write(":</th>\n\t\t<td>");
            @__output.Write(base.Model.TotalNumberQuestion);
            @__output.Write("</td>\n\t</tr>\n\t<tr>\n\t\t<th>");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.NumberSamplesFormed);
            @__output.Write(":</th>\n\t\t<td>");
            // Labels and properties pair by position: NumberSelectionGenerated sits under the
            // NumberSamplesFormed label, and TotalNumberQuestionInSelection under
            // TotalNumberQuestionsSamples.
            @__output.Write(base.Model.NumberSelectionGenerated);
            @__output.Write("</td>\n\t</tr>\n\t<tr class=\"last\">\n\t\t<th>");
            @__output.Write(global::Calvanex.I18N.Calvanex.NormativeTest.TotalNumberQuestionsSamples);
            @__output.Write(":</th>\n\t\t<td>");
            @__output.Write(base.Model.TotalNumberQuestionInSelection);
            @__output.Write("</td>\n\t</tr>\n</table>\n");
            #pragma warning restore 1591
        }
        
        private void __BuildControlTree(global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initializes first, then the string resource is attached, then __RenderTree is
        /// set as the render delegate.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Normative.Views.NormativeInfo.NormativeStatUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
