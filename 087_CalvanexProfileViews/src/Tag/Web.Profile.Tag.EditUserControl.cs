/*
 * Renders the tag edit form as a user control typed to TagEditViewModel. FrameworkInitialize calls
 * __BuildControlTree, which only installs __RenderTree as the render delegate, so the control has
 * no child controls and writes all of its markup directly while rendering. The form posts to the
 * Edit action of the Tag controller. It carries a hidden Id plus two labelled rows, Name and
 * ProfilesList. Each row has a validation message slot and a text box whose data-bind attribute
 * names the same model property.
 */
namespace Calvanex.Profile.Views.Tag {
    
    
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Profile.ViewModels.TagEditViewModel> {
        
        public EditUserControl() {
            base.AppRelativeVirtualPath = "~/Views/Tag/Edit.ascx";
            if ((global::Calvanex.Profile.Views.Tag.EditUserControl.__initialized == false)) {
                global::Calvanex.Profile.Views.Tag.EditUserControl.__initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Profile.Views.Tag.EditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Profile.Views.Tag.EditUserControl.__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Client validation is switched on before the form and its fields are written, so the
        /// field helpers inside can emit validation data for Name and ProfilesList. The using block
        /// closes the form when BeginForm's result is disposed, so every field must stay inside the
        /// block to be posted with the form.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            ((System.Web.Mvc.HtmlHelper)(base.Html)).EnableClientValidation();
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(base.Html)), "Edit", "Tag", System.Web.Mvc.FormMethod.Post, ((object)(new {
                        autocomplete = "off",
                    })))) {
                    // One parameter m is shared by every lambda below. Each lambda is built with
                    // Expression.Property from a property name, so renaming a view model property
                    // fails only at render time, with an ArgumentException. The property name also
                    // sets the posted field name; for example, m.Name posts as Name.
                    System.Linq.Expressions.ParameterExpression m = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Profile.ViewModels.TagEditViewModel), "m");
                    __output.Write("\r\n\t");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, int>> __d_expr__1 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, int>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, int>>(System.Linq.Expressions.Expression.Property(m, "Id"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    // The hidden field's attributes go in a dictionary so the key is written
                    // literally as data-bind. The text boxes below instead pass an anonymous
                    // object with data_bind, which ASP.NET MVC turns into data-bind.
                    System.Collections.Generic.Dictionary<string, object> __d_dictionary__2 = new System.Collections.Generic.Dictionary<string, object>();
                    __d_dictionary__2.Add("data-bind", "value: Id");
                    __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(base.Html, __d_expr__1, __d_dictionary__2));
                    __output.Write("\r\n\t<table class=\"form-table\">\r\n\t\t<tr class=\"first\">\r\n\t\t\t<th>");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__3 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "Name"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(base.Html, __d_expr__3));
                    __output.Write("</th>\r\n\t\t\t<td>\t\t\t\t\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                    // Each row builds a separate expression for the label, the validation message
                    // and the text box, and all three read the same property.
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__4 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "Name"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(base.Html, __d_expr__4));
                    __output.Write("</div>\r\n\t\t\t\t");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__5 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "Name"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(base.Html, __d_expr__5, new {
                                data_bind = "value: Name",
                                style = "width:100%",
                            }));
                    __output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t\t<tr class=\"last\">\r\n\t\t\t<th>");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__6 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "ProfilesList"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(base.Html, __d_expr__6));
                    __output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                    __output.Write(Calvanex.I18N.Domain.Profile.Tooltip);
                    __output.Write("\">(?)</a></th>\r\n\t\t\t<td>\t\t\t\t\r\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__7 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "ProfilesList"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(base.Html, __d_expr__7));
                    __output.Write("</div>\t\r\n\t\t\t\t\t");
                    System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>> __d_expr__8 = ((System.Linq.Expressions.Expression<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>)(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Profile.ViewModels.TagEditViewModel, string>>(System.Linq.Expressions.Expression.Property(m, "ProfilesList"), new System.Linq.Expressions.ParameterExpression[] {
                                m})));
                    // The explicit id overrides the one TextBoxFor would derive from the
                    // expression. The input's id is therefore profiles while its name stays
                    // ProfilesList, so script or CSS aimed at this box must use profiles.
                    __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(base.Html, __d_expr__8, new {
                                id = "profiles",
                                data_bind = "value: ProfilesList",
                            }));
                    __output.Write("\r\n\t\t\t</td>\r\n\t\t</tr>\r\n\t</table>\r\n");
                }
        }
        
        /// <summary>
        /// Only a render delegate is set. With no child controls, __RenderTree produces the whole
        /// output.
        /// </summary>
        private void __BuildControlTree(Calvanex.Profile.Views.Tag.EditUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        private static bool __initialized;
        
        private static object __stringResource;
        
        /// <summary>
        /// Base initialization runs first, then the string resource pointer is set. Without the
        /// following __BuildControlTree call no delegate would be installed, and the control would
        /// render nothing.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Profile.Views.Tag.EditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        
        private static int __autoHandlers;
    }
}
