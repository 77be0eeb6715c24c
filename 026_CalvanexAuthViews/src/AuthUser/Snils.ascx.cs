/*
 * Renders the Snils input fragment for SnilsViewModel: a title div holding a label, then a text
 * box, then a validation-message div, all bound to the model's Snils property. The constructor
 * records the markup's virtual path. FrameworkInitialize installs __RenderTree as the render
 * delegate, and that method writes all of the HTML straight to the output writer. Each helper call
 * gets its own lambda m => m.Snils, built by hand from expression trees, from which the helper
 * takes the field name, the label text and the validation state. The private static fields are
 * shared by every instance in the application domain.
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
    /// Typed on SnilsViewModel, so Html is a helper for that model and the strongly typed helpers
    /// below accept lambdas over it.
    /// </summary>
    public class SnilsUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Auth.ViewModels.SnilsViewModel> {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Passed with offset 0 to SetStringResourcePointer in FrameworkInitialize; this class
        /// never assigns it, so the value passed is null.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is seen by all of them.
        /// </summary>
        private static int @__autoHandlers;

        public SnilsUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/Snils.ascx";
            if ((SnilsUserControl.@__initialized == false)) {
                SnilsUserControl.@__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return SnilsUserControl.@__autoHandlers;
            }
            set {
                SnilsUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; a profile object of any other type makes
        /// this cast throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            System.Linq.Expressions.ParameterExpression p1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsViewModel), "m");
            System.Linq.Expressions.ParameterExpression p2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsViewModel), "m");
            System.Linq.Expressions.ParameterExpression p3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.SnilsViewModel), "m");
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-title\">");
            // Looks up the parameterless Snils getter, public or not, and wraps it in a property
            // access so LabelFor receives m => m.Snils. If no such getter exists, GetMethod yields
            // null and Expression.Property throws ArgumentNullException after the title div's
            // opening tag is already written.
            @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Auth.ViewModels.SnilsViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsViewModel, string>>(System.Linq.Expressions.Expression.Property(p1, typeof(Calvanex.Auth.ViewModels.SnilsViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p1})));
            @__output.Write("</div>\r\n");
            // The anonymous object becomes HTML attributes: data_bind is emitted as data-bind and
            // @class as class. The binding string ties the box to a client-side Snils value and,
            // once applied, sets the element id to lowercase snils in place of the id Snils that
            // the helper derives from the expression.
            @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Auth.ViewModels.SnilsViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsViewModel, string>>(System.Linq.Expressions.Expression.Property(p2, typeof(Calvanex.Auth.ViewModels.SnilsViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p2}), new {
                    data_bind = "value: Snils, attr: { id: \'snils\' }", 
                    @class = "calvanex-auth-by-create-user-input", 
                    autofocus = "autofocus"}));
            @__output.Write("\r\n<div class=\"calvanex-validation-error-new-form\">");
            @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Auth.ViewModels.SnilsViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.SnilsViewModel, string>>(System.Linq.Expressions.Expression.Property(p3, typeof(Calvanex.Auth.ViewModels.SnilsViewModel).GetMethod("get_Snils", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p3})));
            @__output.Write("</div>\r\n   ");
        }

        private void @__BuildControlTree(Calvanex.Auth.Views.AuthUser.SnilsUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        /// <summary>
        /// Runs the base setup, then points string resources at the static field, then installs the
        /// render delegate. Without that delegate, rendering has no child controls to walk and
        /// writes no markup.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(SnilsUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
