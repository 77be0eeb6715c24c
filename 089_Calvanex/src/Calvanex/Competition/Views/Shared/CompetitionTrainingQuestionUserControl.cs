/*
 * Renders a question container holding an app-root element with playerModeNumber set to 2, and
 * asks the platform for the extensions registered under the angular-svg-player js path.
 * FrameworkInitialize installs a render delegate, so the control's whole output comes from that
 * render method.
 */
namespace Calvanex.Competition.Views.Shared {
    using Calvanex.UI.Helpers;
    
    public class CompetitionTrainingQuestionUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl {
        private static bool @__initialized;

        private static object @__stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance of this control.
        /// </summary>
        private static int @__autoHandlers;

        public CompetitionTrainingQuestionUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/CompetitionTrainingQuestion.ascx";
            if ((global::Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl.@__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl.@__initialized = true;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the container and app-root markup. RenderExtensions gets the Platform and the
        /// path but not __output, so only the two string writes pass through this writer. The sync
        /// variant differs only in writing playerModeNumber 1.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<div id=\"question-container\">\n    <app-root playerModeNumber=\"2\"></app-root>\n    ");
            
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/angular-svg-player/js");
            
            __output.Write("</div>\n");
        }
        
        /// <summary>
        /// The delegate replaces default child rendering, so child controls would not render.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.CompetitionTrainingQuestionUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
