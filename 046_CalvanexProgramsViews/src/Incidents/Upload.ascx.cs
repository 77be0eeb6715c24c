/*
 * Renders a multipart form that posts to the Upload action of the Incidents controller, together
 * with a hidden iframe written just after the form closes. The form holds a name text box, a date
 * text box, a check box, a file input and a subdivisions text box, each with its label or
 * validation message. FrameworkInitialize runs the base setup, then registers __RenderTree as the
 * render delegate, so rendering the control writes its markup straight to the output writer. Each
 * field is bound through a lambda expression tree that __RenderTree builds by hand from property
 * getters found by reflection. The input names come from those expressions, and the posted values
 * bind back to the matching model members.
 */
namespace Calvanex.Programs.Views.Incidents {
    /// <summary>
    /// A strongly typed view user control whose Model and Html helper are typed to
    /// IncidentUploadViewModel, so every field expression below starts from that type.
    /// </summary>
    public class UploadUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Programs.ViewModels.IncidentUploadViewModel> {
        /// <summary>
        /// Static, so it is shared by every instance in the app domain; the first constructed
        /// instance sets it to true and later ones leave it unchanged.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer during FrameworkInitialize; the static constructor
        /// sets it to null and nothing else here assigns it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for the AutoHandlers override; being static, a value set through any
        /// instance is seen by all of them.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the virtual path the control reports as its own location before any initialization
        /// runs.
        /// </summary>
        public UploadUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Incidents/Upload.ascx";
            // The check and assignment happen without a lock, so two instances built at the same
            // moment may both enter this branch; the result is the same true value either way.
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the static backing field instead of per-instance state, so all
        /// instances report the same value.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Gives the view direct access to the HttpApplication object for the current request
        /// through the control's HttpContext.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the request's profile is not a DefaultProfile,
        /// so using this property needs the default profile type to be configured.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control: literal HTML chunks interleaved with helper output, in
        /// document order, to the supplied writer. The parameterContainer argument is not used.
        /// Each field expression is built as m =&gt; m.Incident.X or m =&gt; m.X, where X is
        /// resolved with GetMethod on the property getter using instance, public and non-public
        /// flags and an empty parameter list. If a property is renamed, GetMethod returns null and
        /// Expression.Property throws when the control renders.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // Called before the form opens so that the validation helpers inside the form see
            // client validation as enabled for this view.
            this.Html.EnableClientValidation();
            // Opens a POST form to Incidents/Upload. The multipart enctype lets the file input's
            // content be sent with the other fields. The data-ajax-target value matches the id and
            // name of the iframe written after the form. Disposing the using block writes the
            // closing form tag, so every field must be written inside this block.
            using (global::System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Upload", "Incidents", global::System.Web.Mvc.FormMethod.Post, new System.Collections.Generic.Dictionary<string, object>() {
                        {
                            "id", "template-pdf-from"
                        },
                        {
                            "data-ajax-target", "template-pdf-fake-frame"
                        },
                        {
                            "enctype", "multipart/form-data"
                        }
                    })) {
                // One parameter expression per helper call, all typed as IncidentUploadViewModel
                // and named m. param17 is the exception: it is used by both lambdas in the last
                // row, and each of those lambdas lists it as its own parameter.
                global::System.Linq.Expressions.ParameterExpression param2 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param3 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param4 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param7 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param8 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param9 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param12 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param13 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param14 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param15 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param16 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                global::System.Linq.Expressions.ParameterExpression param17 = global::System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel), "m");
                // Opens the form table. Its first row carries the class first, and the row after
                // the file input carries the class last.
                __output.Write("<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                // Label for m.Incident.Name. The getters come from IncidentEditViewModel and
                // Advert, so the lambda body is typed by those declaring types while the lambda
                // parameter stays IncidentUploadViewModel.
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param2, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_Name", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param2})));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                // Each ValidationMessageFor output is wrapped in a calvanex-validation-error div,
                // above the input it describes. With no model state error the helper writes only
                // the empty placeholder span, or nothing.
                __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param3, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_Name", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param3})));
                __output.Write("</div>\n\t\t\t\t<div>");
                // The text box for m.Incident.Name takes its name from the expression text, giving
                // Incident.Name, so the posted value binds back to the nested property.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param4, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_Name", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param4})));
                __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                // Starts the DateTime row for Incident.PassUntil; the three helpers in this row
                // use the same getter chain with fresh parameters.
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param7, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_PassUntil", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param7})));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t    <div class=\"calvanex-validation-error\">");
                __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param8, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_PassUntil", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param8})));
                __output.Write("</div>\n\t\t\t\t<div>");
                // Besides the expression-bound value, this adds an explicit id used to address the
                // field and a value attribute. That value is today's date formatted by the current
                // culture's short date pattern; for example, on a server with culture en-US it
                // would read like 3/7/2024, and in many other cultures like 07.03.2024.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param9, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_PassUntil", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param9}), new System.Collections.Generic.Dictionary<string, object>() {
                                        {
                                            "id", "upload-pass-until"
                                        },
                                        {
                                            "value", System.DateTime.Today.ToShortDateString()
                                        }
                                    }));
                __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                // Label for the bool Incident.ForAllWolkers property, placed in the header cell of
                // a row whose data cell is styled as checkbox.
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, bool>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, bool>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param12, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_ForAllWolkers", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param12})));
                __output.Write("</th>\n            <td class=\"checkbox\">");
                // CheckBoxFor writes the visible checkbox plus a hidden input carrying false under
                // the same name. An unchecked box therefore still posts a value and binds as
                // false. The id gives scripts a fixed handle on the visible checkbox.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, bool>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(param13, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_Incident", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), typeof(Calvanex.Briefing.Domain.Entities.Advert).GetMethod("get_ForAllWolkers", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param13}), new System.Collections.Generic.Dictionary<string, object>() {
                                        {
                                            "id", "upload-for-all-workers-checkbox"
                                        }
                                    }));
                __output.Write("</td>\n        </tr>\n\t\t<tr>\n\t\t\t<th>");
                // PdfFile is read directly from IncidentUploadViewModel, not through Incident, so
                // its expression is one property deep and its input name is just PdfFile.
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(param14, typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel).GetMethod("get_PdfFile", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param14})));
                __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(param15, typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel).GetMethod("get_PdfFile", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param15})));
                __output.Write("</div>\n\t\t\t\t<div>");
                // A text box helper is used for the file field, with type set to file in the
                // attributes so the browser shows a file picker. Together with the multipart
                // enctype, the chosen file is posted under the name PdfFile and can bind to the
                // HttpPostedFileBase property.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, System.Web.HttpPostedFileBase>>(System.Linq.Expressions.Expression.Property(param16, typeof(Calvanex.Programs.ViewModels.IncidentUploadViewModel).GetMethod("get_PdfFile", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param16}), new System.Collections.Generic.Dictionary<string, object>() {
                                        {
                                            "type", "file"
                                        }
                                    }));
                // The last row's header is fixed literal text rather than a LabelFor, so changing
                // display metadata on SubdivisionsList does not affect it.
                __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\" > \n            <th>\n                <div>Подразделения</div>\n            </th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                // SubdivisionsList is a string property on the model itself, bound one level deep
                // like PdfFile; its getter is looked up on IncidentEditViewModel.
                __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>>(System.Linq.Expressions.Expression.Property(param17, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_SubdivisionsList", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param17})));
                __output.Write("</div>\n                <div>\n                    ");
                // Reuses param17 from the validation message call; each lambda declares the
                // parameter, so the two expression trees are each self-contained. The id lets
                // other code locate this text box by a fixed value.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>(this.Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Programs.ViewModels.IncidentUploadViewModel, string>>(System.Linq.Expressions.Expression.Property(param17, typeof(Calvanex.Programs.ViewModels.IncidentEditViewModel).GetMethod("get_SubdivisionsList", ((System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public) 
                                | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                                        param17}), new System.Collections.Generic.Dictionary<string, object>() {
                                        {
                                            "id", "upload-subdivisions-list"
                                        }
                                    }));
                // Closes the table; the closing form tag follows when the using block above
                // disposes the form.
                __output.Write("\n                </div>\n            </td>\n        </tr>\n\t</table>\n\n");
            }
            // Written after the form has closed, so the iframe sits outside it. It is hidden with
            // display none, and its id and name match the form's data-ajax-target value.
            __output.Write("<iframe id=\"template-pdf-fake-frame\" name=\"template-pdf-fake-frame\" style=\"display: " +
                    "none\"></iframe>");
        }
        
        /// <summary>
        /// Hooks the render method into the control passed in; with a render delegate set,
        /// rendering the control calls __RenderTree with the page's writer instead of rendering
        /// child controls.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Programs.Views.Incidents.UploadUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Runs during control setup, before rendering. The base call comes first so the
        /// framework's own initialization is complete before the string resource and render
        /// delegate are attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers the static resource object with offset 0 for this control's string
            // resources.
            this.SetStringResourcePointer(__stringResource, 0);
            // Must run here so the render delegate is in place before the control is rendered;
            // without it the control would render none of the form.
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Runs once per app domain before the first instance is built, leaving the shared string
        /// resource as null.
        /// </summary>
        static UploadUserControl() {
            __stringResource = null;
        }
    }
}
