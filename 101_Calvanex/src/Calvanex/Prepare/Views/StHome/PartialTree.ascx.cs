/*
 * Renders the course catalogue for a profile by passing the MVC Html helper and a CatalogueOptions
 * object to CatalogueHelpers.Catalogue. The options take their values from the typed
 * PartialTreeViewModel. FrameworkInitialize registers __RenderTree as the render delegate, so that
 * call happens when the control renders.
 */
#pragma warning disable 1591

namespace Calvanex.Prepare.Views.StHome {
    
    
    /// <summary>
    ///PartialTree
    ///</summary>
    public class PartialTreeUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.PartialTreeViewModel> {
        
        /// <summary>
        /// Static and shared by all instances; the first constructor call sets it to true.
        /// </summary>
        private static global::System.Boolean __initialized;
        
        private static global::System.Object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, shared across all instances.
        /// </summary>
        private static global::System.Int32 __autoHandlers;
        
        public PartialTreeUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StHome/PartialTree.ascx";
            if ((global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl.__initialized == false)) {
                global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl.__initialized = true;
            }
        }
        
        static PartialTreeUserControl() {
        }
        
        /// <summary>
        ///set the system to call the FrameworkInitialize method at the end of OnInit rather than relying on the event 
        ///handler being present
        ///</summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl.__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast, so a profile of any other type throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Nothing is written to __output here directly; the output depends on what Catalogue does
        /// with Html. Model must be non-null, because ProfileId and IsPreliminaryScormExamPassed
        /// are read from it while the options are built.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Views\StHome\PartialTree.ascx"

            global::Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue(Html, new global::Calvanex.UI.LearningCenter.Helpers.CatalogueOptions {
                // Url.Action with only an action name targets GetCourse on the current controller
                // and carries profileId and isPreliminaryScormExamPassed as route values. Profile
                // 42, for example, yields a URL that carries 42 and the flag. MaterialLink comes
                // from the named route Prepare_SelectCourse instead.
                SelectUrl = Url.Action("GetCourse", new { profileId = Model.ProfileId, isPreliminaryScormExamPassed = Model.IsPreliminaryScormExamPassed }),
                TemplateEngine = global::Calvanex.UI.Helpers.TemplateEngines.UnderscoreJs,
                InitialExpanded = true,
                ShowCheckBoxes = false,
                IsCreateMaterialsTreeViewModelAndApplyBindings = false,
                IsRenderTemplateEngine = false,
                EmptyMessage = global::Calvanex.I18N.Calvanex.Prepare.NoCoursesInProfile,
                MaterialLink = Url.RouteUrl("Prepare_SelectCourse"),
            });
        }
        
        private void __BuildControlTree(global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl __ctrl) {
            // Makes rendering call __RenderTree with the writer, in place of default child
            // rendering.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, then the render
        /// delegate is registered.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Prepare.Views.StHome.PartialTreeUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
