/*
 * Renders a question container holding an app-root element with playerModeNumber set to 1,
 * followed by a request for the platform extensions registered under the angular-svg-player js
 * path. FrameworkInitialize installs a render delegate, so all output comes from that method.
 */
namespace Calvanex.Competition.Views.Shared {
    using Calvanex.UI.Helpers;
    
    public class SyncCompetitionTrainingQuestionUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl {
        private static bool @__initialized;

        private static object @__stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, shared by every instance of this control.
        /// </summary>
        private static int @__autoHandlers;

        public SyncCompetitionTrainingQuestionUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/SyncCompetitionTrainingQuestion.ascx";
            if ((global::Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl.@__initialized == false)) {
                global::Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl.@__initialized = true;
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
                return global::Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Same shape as the training-question control except for the player mode number written
        /// here. RenderExtensions is passed the Platform and the path but not __output, so only the
        /// two string writes go through this writer.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<div id=\"question-container\">\n    <app-root playerModeNumber=\"1\"></app-root>\n    ");
            
            Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(this.Platform, "/calvanex/angular-svg-player/js");
            
            __output.Write("</div>\n");
        }
        
        /// <summary>
        /// Replacing default child rendering with the delegate means child controls would not
        /// render.
        /// </summary>
        private void @__BuildControlTree(Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first, then the render delegate is installed.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Competition.Views.Shared.SyncCompetitionTrainingQuestionUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
