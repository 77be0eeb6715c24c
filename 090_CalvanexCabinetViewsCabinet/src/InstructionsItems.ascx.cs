/*
 * Draws the cabinet's instruction list. If the model's Items has any element, a green button list
 * is shown, and each button links to ShowInstruction/Index in the root area with the item's Id and
 * the model's SessionId. Otherwise a "nothing found" heading is shown. FrameworkInitialize
 * installs __RenderTree as the one render delegate, so all output comes from that method when the
 * control renders.
 */
#pragma warning disable 1591

namespace Calvanex.Cabinet.Views.Cabinet
{
    
    
    /// <summary>
    ///InstructionsItemsUserControl 的类。
    ///</summary>
    public class InstructionsItemsUserControl : System.Web.Mvc.ViewUserControl<global::Calvanex.Cabinet.ViewModels.InstructionsItemsViewModel> {
        
        /// <summary>
        /// Static, shared by all instances; handed to SetStringResourcePointer in
        /// FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, shared by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Set true by the first constructor call; only the constructor checks it.
        /// </summary>
        private static bool @__initialized = false;
        
        public InstructionsItemsUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Cabinet/InstructionsItems.ascx";
            if ((global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl.@__initialized == false)) {
                global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl.@__initialized = true;
            }
        }
        
        #region 自动挂接的事件处理程序
        /// <summary>
        /// Reads and writes the static __autoHandlers rather than per-instance state.
        /// </summary>
        [global::System.ObsoleteAttribute("ASP.NET will remove this property in a future release.")]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl.@__autoHandlers = value;
            }
        }
        #endregion
        
        /// <summary>
        ///Control InstructionsItemsUserControl 的应用程序对象。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        ///Control InstructionsItemsUserControl 的配置文件。
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Enumerable.Any throws ArgumentNullException when Items is null, so the model must
            // supply at least an empty sequence.
            if (System.Linq.Enumerable.Any(base.Model.Items))
            {
                // area = "" points the link at the root area, not the current one. The attributes
                // request page size 4 and a single column on the list with id "instructions-list".
                Calvanex.Briefing.UI.ButtonsListExtensions.ButtonsList(base.Html, base.Model.Items, (i) => base.Url.Action("Index", "ShowInstruction", new {
                                                                                                                       area = "",
                                                                                                                       id = i.Id,
                                                                                                                       sessionId = base.Model.SessionId
                                                                                                                   }), global::Calvanex.Briefing.UI.ButtonListType.Green, new System.Collections.Generic.Dictionary<string, object> {
                                       { "id", "instructions-list" },
                                       { "data-items-per-page", 4 },
                                       { "column-count", 1 }
                                   });
            }
            else
            {
                __output.Write("<center>\n        <h1>По Вашему запросу ничего не найдено.</h1>\n    </center>\n");
            }
        }
        private void __BuildControlTree(global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(this.__RenderTree);
        }
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Cabinet.Views.Cabinet.InstructionsItemsUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
