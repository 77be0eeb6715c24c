/*
 * Renders a bool model as a centered jQuery UI icon: a check mark in a default-state box for true,
 * a close mark in an error-state box for false. FrameworkInitialize installs __RenderTree as the
 * control's render delegate. That method writes one of two fixed HTML fragments straight to the
 * output writer.
 */
namespace Calvanex.Views.Shared
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using Calvanex.Core.Mvc;
    
    
    public class BooleanUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<bool> {
        
        /// <summary>
        /// Static, so one flag is shared by every instance. The constructor only ever sets it to
        /// true, and nothing else in this class reads it afterwards.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        public BooleanUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Boolean.ascx";
            if ((BooleanUserControl.@__initialized == false)) {
                BooleanUserControl.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return BooleanUserControl.@__autoHandlers;
            }
            set {
                BooleanUserControl.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast throws InvalidCastException when the configured profile is of another
                // type. A null profile casts to null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            if (Model) {
                @__output.Write("<center class=\"ui-state-default\" style=\"border: 0\">\n\t\t<div class=\"ui-icon ui-icon-circle-check\"></div>\n\t</center>\n");
            }
            else {
                @__output.Write("<center class=\"ui-state-error\" style=\"border: 0\">\n\t\t<div class=\"ui-icon ui-icon-circle-close\"></div>\n\t</center>\n");
            }
        }
        
        private void @__BuildControlTree(global::Calvanex.Views.Shared.BooleanUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first. __BuildControlTree then replaces normal child
            // rendering with __RenderTree, so the output comes only from that method.
            base.FrameworkInitialize();
            this.SetStringResourcePointer(BooleanUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
