/*
 * Draws the participant list for a cabinet session by handing the model's Logins to
 * CollapsibleSessionParticipants. A blank line follows it. FrameworkInitialize installs
 * __RenderTree as the single render delegate, so that method produces all output. The master's
 * sidebar footer requests a ParticipantsList child action on Cabinet for non-anonymous users.
 */
#pragma warning disable 1591

namespace Calvanex.Cabinet.Views.Cabinet
{
    
    
    /// <summary>
    ///ParticipantsListUserControl 的类。
    ///</summary>
    public class ParticipantsListUserControl : System.Web.Mvc.ViewUserControl<global::Calvanex.Cabinet.ViewModels.ParticipantsListViewModel> {
        
        /// <summary>
        /// Static, shared by all instances; passed to SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, shared across instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Set true on the first constructor call; only the constructor checks it.
        /// </summary>
        private static bool @__initialized = false;
        
        public ParticipantsListUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Cabinet/ParticipantsList.ascx";
            if ((global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl.@__initialized == false)) {
                global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl.@__initialized = true;
            }
        }
        
        #region 自动挂接的事件处理程序
        /// <summary>
        /// Reads and writes the static __autoHandlers, so the value is shared, not kept per
        /// control.
        /// </summary>
        [global::System.ObsoleteAttribute("ASP.NET will remove this property in a future release.")]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl.@__autoHandlers = value;
            }
        }
        #endregion
        
        /// <summary>
        ///Control ParticipantsListUserControl 的应用程序对象。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Control ParticipantsListUserControl 的配置文件。
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // The whole list, including its collapsing behaviour, comes from the helper; this view
            // adds only the trailing newlines.
            Calvanex.Briefing.UI.CollapsibleSessionParticipantsExtensions.CollapsibleSessionParticipants(base.Html, base.Model.Logins);
            __output.Write("\n\n");
        }
        private void __BuildControlTree(global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.__RenderTree);
        }
        /// <summary>
        /// Calls base first, then attaches the string resource, then installs the render delegate.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Cabinet.Views.Cabinet.ParticipantsListUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
