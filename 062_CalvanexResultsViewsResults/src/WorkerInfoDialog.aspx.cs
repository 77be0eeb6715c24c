/*
 * Renders a worker info dialog as an HTML fragment: a heading, then a four-row table whose header
 * cells carry localized labels for the view model's BirthYear, Number, PrimaryProfession and
 * SubdivisionName, while the heading and every data cell are written empty with ids matching those
 * property names. FrameworkInitialize registers __RenderTree as the render delegate, so the markup
 * is written straight to the output writer at render time. The static fields are shared by every
 * instance of the control.
 */
#pragma warning disable 1591

using System.Web.Mvc.Html;

namespace Calvanex.Results.Views.Results {
    
    
    /// <summary>
    ///WorkerInfoDialogUserControl 
    ///</summary>
    public class WorkerInfoDialogUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Results.ViewModels.WorkerInfoDialogViewModel> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Static, so a value set through AutoHandlers on one instance is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the app-relative virtual path, which the base template control uses to identify
        /// this view.
        /// </summary>
        public WorkerInfoDialogUserControl() {
            ((global::System.Web.UI.TemplateControl)(this)).AppRelativeVirtualPath = "~/Views/Results/WorkerInfoDialog.ascx";
            if ((global::Calvanex.Results.Views.Results.WorkerInfoDialogUserControl.__initialized == false)) {
                global::Calvanex.Results.Views.Results.WorkerInfoDialogUserControl.__initialized = true;
            }
        }
        
        #region Autohandler support
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Results.Views.Results.WorkerInfoDialogUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Results.Views.Results.WorkerInfoDialogUserControl.__autoHandlers = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Reads through Context, so it is only meaningful while a request is being handled.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the request's profile is some other
        /// profile type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #region Control tree
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            System.Linq.Expressions.ParameterExpression __mE1 = 
                    global::System.Linq.Expressions.Expression.Parameter(
                        typeof(Calvanex.Results.ViewModels.WorkerInfoDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression __mE2 = 
                    global::System.Linq.Expressions.Expression.Parameter(
                        typeof(Calvanex.Results.ViewModels.WorkerInfoDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression __mE3 = 
                    global::System.Linq.Expressions.Expression.Parameter(
                        typeof(Calvanex.Results.ViewModels.WorkerInfoDialogViewModel), "m");
            global::System.Linq.Expressions.ParameterExpression __mE4 = 
                    global::System.Linq.Expressions.Expression.Parameter(
                        typeof(Calvanex.Results.ViewModels.WorkerInfoDialogViewModel), "m");
            // The h1 and td elements are written with no content; only their ids, such as FullName
            // and BirthYear, identify them.
            __output.Write("<h1 id=\"FullName\"></h1>\r\n\r\n<table class=\"form-table\">\r\n    <tr class=\"first\">\r\n        <th>");
             // LabelFor takes the label target from the m.BirthYear expression and the visible
             // text from the I18N Workers resource.
             __output.Write(this.Html.LabelFor(m => m.BirthYear, Calvanex.Results.I18N.Workers.BirthYear)); 
            __output.Write("</th>\r\n        <td id=\"BirthYear\"></td>\r\n    </tr>\r\n    <tr>\r\n        <th>");
             __output.Write(this.Html.LabelFor(m => m.Number, Calvanex.Results.I18N.Workers.Number)); 
            __output.Write("</th>\r\n        <td id=\"Number\"></td>\r\n    </tr>\r\n    <tr>\r\n        <th>");
             __output.Write(this.Html.LabelFor(m => m.PrimaryProfession, Calvanex.Results.I18N.Workers.PrimaryProfession)); 
            // The "first" and "last" row classes mark the table's ends, so adding or removing a
            // row means moving these classes.
            __output.Write("</th>\r\n        <td id=\"PrimaryProfession\"></td>\r\n    </tr>\r\n    <tr class=\"last\">\r\n        <th>");
             __output.Write(this.Html.LabelFor(m => m.SubdivisionName, Calvanex.Results.I18N.Workers.Subdivision)); 
            __output.Write("</th>\r\n        <td id=\"SubdivisionName\"></td>\r\n    </tr>\r\n</table>\r\n\r\n\r\n");
        }
        
        private void __BuildControlTree(WorkerInfoDialogUserControl __ctrl) {
            // After this call, rendering the control invokes __RenderTree with the response's
            // HtmlTextWriter instead of rendering child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set, then the render
        /// delegate is attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Results.Views.Results.WorkerInfoDialogUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        #endregion
    }
}

#pragma warning restore 1591
