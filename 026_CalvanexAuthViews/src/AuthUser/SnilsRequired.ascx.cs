/*
 * Renders the required-Snils input fragment for SnilsRequiredViewModel: a title div with the
 * label, a div wrapping the text box, and a validation-message div, each bound to the model's
 * Snils property. The layout and bindings match the Snils control except for that extra wrapper
 * around the input. The constructor records the virtual path, and FrameworkInitialize installs
 * __RenderTree as the render delegate that writes all the HTML. The static fields are shared by
 * all instances of this control.
 */
namespace Calvanex.Auth.Views.AuthUser {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Calvanex.Auth.ViewModels;
    
    
    /// <summary>
    /// Typed on SnilsRequiredViewModel, so the helper lambdas resolve get_Snils on that type rather
    /// than on SnilsViewModel.
    /// </summary>
    public class SnilsRequiredUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.SnilsRequiredViewModel> {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Given with offset 0 to SetStringResourcePointer; this class never assigns it, so null is
        /// what gets passed.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static backing field for AutoHandlers, so every instance reads and writes the same
        /// value.
        /// </summary>
        private static int @__autoHandlers;

        public SnilsRequiredUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/SnilsRequired.ascx";
            if ((SnilsRequiredUserControl.@__initialized == false)) {
                SnilsRequiredUserControl.@__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return SnilsRequiredUserControl.@__autoHandlers;
            }
            set {
                SnilsRequiredUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; any other profile type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            System.Linq.Expressions.ParameterExpression p1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel), "m");
            System.Linq.Expressions.ParameterExpression p2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel), "m");
            System.Linq.Expressions.ParameterExpression p3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel), "m");
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-title\">");
            // The getter lookup includes non-public members and requires zero parameters. A
            // missing getter makes GetMethod return null, and Expression.Property then throws
            // ArgumentNullException after the title div's opening tag has already been written.
            @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>>(System.Linq.Expressions.Expression.Property(p1, typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p1})));
            // Closes the title div and opens the wrapper around the input; this wrapper is the
            // only markup difference from the Snils control.
            @__output.Write("</div>\r\n<div>\r\n    ");
            // data_bind is written as the data-bind attribute and @class as class. When the
            // binding is applied on the client it sets the element id to lowercase snils, while
            // the id the helper derives from the expression is Snils.
            @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>>(System.Linq.Expressions.Expression.Property(p2, typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p2}), new {
                    data_bind = "value: Snils, attr: { id: \'snils\' }", 
                    @class = "calvanex-auth-by-create-user-input", 
                    autofocus = "autofocus"}));
            @__output.Write("\r\n</div>\r\n<div class=\"calvanex-validation-error-new-form\">");
            @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsRequiredViewModel, string>>(System.Linq.Expressions.Expression.Property(p3, typeof(Calvanex.Auth.ViewModels.SnilsRequiredViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p3})));
            @__output.Write("</div>\r\n");
        }

        private void @__BuildControlTree(Calvanex.Auth.Views.AuthUser.SnilsRequiredUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// Order matters: base setup first, then the string-resource pointer, then the render
        /// delegate. Without the delegate the control would render no markup.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SnilsRequiredUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
