/*
 * Renders the exam settings edit form as HTML for an MVC view typed to ExamSettingsFormViewModel,
 * and sets up the browser-side logic that shows, hides and disables its fields. The constructor
 * and FrameworkInitialize set the markup path and register __RenderTree as the render delegate. At
 * render time all markup is therefore written straight to the output writer rather than through
 * child controls. __RenderTree writes the sections in a fixed order: hidden identity fields, the
 * responsible person, the time restriction mode, general settings, access settings, proctoring, a
 * save button and a closing script. The script builds two Knockout view models from model values
 * and binds each one to its own block, so the time-mode and photo-fixation behaviors cannot
 * resolve against each other.
 */
namespace Calvanex.Profile.Views.ExamSettings {
    
    
    /// <summary>
    ///ExamSettingsFormUserControl 的 CodeBehind 实现。
    ///</summary>
    public class ExamSettingsFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Profile.ViewModels.ExamSettingsFormViewModel> {
        
        /// <summary>
        /// Static flag shared by every instance. The constructor sets it to true the first time an
        /// instance is built, and later constructions leave it unchanged.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static holder passed with offset 0 to SetStringResourcePointer in FrameworkInitialize.
        /// Being static, the same object is used by every instance of this control.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers. Because it is static, a value set through one instance
        /// is seen by every other instance in the same application domain.
        /// </summary>
        private static int __autoHandlers;

        public ExamSettingsFormUserControl() {
            // Records the app-relative path of the markup this control represents; ASP.NET uses it
            // as the base when resolving relative paths for the control.
            this.AppRelativeVirtualPath = "~/Views/ExamSettings/ExamSettingsForm.ascx";
            // The check and the set are not locked, so concurrent constructions may both enter the
            // block; both only store true, so the result is the same.
            if ((global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl.__initialized == false)) {
                global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked Obsolete, so any compiled use produces a warning. The getter and setter read and
        /// write the static field rather than per-instance state.
        /// </summary>
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        ///强类型访问器 <see cref="P:System.Web.UI.TemplateControl.ApplicationInstance"/>。
        ///</summary>
        protected new global::System.Web.HttpApplication ApplicationInstance {
            get {
                // The `new` modifier hides the inherited member only when it is accessed through
                // this type; code holding a base-type reference still gets the base property.
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///强类型访问器 <see cref="P:System.Web.UI.TemplateControl.Profile"/>。
        ///</summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Context.Profile is typed as ProfileBase. The explicit cast throws
                // InvalidCastException when the configured profile type is not a DefaultProfile or
                // derived from it.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control in one pass, as the delegate registered in __BuildControlTree.
        /// Model and Model.ExamSettings are dereferenced first, so a null in either throws
        /// NullReferenceException before any markup is written.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // Both identity values go out as hidden inputs, so they post back without being
            // editable. This one uses the literal name "Id", while HiddenFor below derives the
            // prefixed name "ExamSettings.Name" from its expression.
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "Id", this.Model.ExamSettings.Id));
            
            #line 3 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("\n");
            
            #line 4 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.ExamSettings.Name));
            
            #line 4 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("\n\n<h1>");
            
            #line 6 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // Section headings come from the I18N resource classes and are passed straight to the
            // writer, so the resource text is inserted as-is into the h1.
            __output.Write(Calvanex.I18N.Calvanex.ExamSettings.ExamResponsable);
            
            #line 6 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\t\n        <tr class=\"first last\">\n            <th>");
            
            #line 9 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // Label, text box and validation message use the same expression, so the label's for
            // attribute, the input's id and name, and the message target all derive from
            // ExamSettings.ResponsibleForExam (id "ExamSettings_ResponsibleForExam").
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ResponsibleForExam));
            
            #line 9 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td>\n                <div>");
            
            #line 11 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamSettings.ResponsibleForExam));
            
            #line 11 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</div>\n                <div class=\"calvanex-validation-error\">");
            
            #line 12 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.ExamSettings.ResponsibleForExam));
            
            #line 12 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\t\n\n<h1>");
            
            #line 17 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.I18N.Calvanex.ExamSettings.ExamTimeRestrictionMode);
            
            #line 17 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The Knockout attr binding replaces this row's class with examTimeRestrictionClass,
            // so it becomes "first last" whenever the limit row below is hidden and keeps last-row
            // styling on whichever row is visibly last.
            __output.Write("</h1>\n<div id=\"time-mode\" class=\"block\">\n    <table class=\"form-table\">\n        <tr data-bind=\"attr: { 'class': examTimeRestrictionClass }\">\n            <th>");
            
            #line 20 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ExamTimeRestriction));
            
            #line 20 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td>\n                ");
            
            #line 22 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // A dictionary is used for attributes here, so keys keep their hyphens as written. The
            // value binding ties the select to examTimeRestriction, and a selection change
            // re-evaluates the computeds at once. The id must match the
            // "#exam-time-restriction-combobox" selector in the script, or the combobox plugin
            // finds nothing to attach to.
            __output.Write(global::Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor(this.Html, m => m.ExamSettings.ExamTimeRestriction, new System.Collections.Generic.Dictionary<string, object> {
    {
        "data-bind", "value: examTimeRestriction"
    },
    {
        "id", "exam-time-restriction-combobox"
    },
}));
            
            #line 28 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // This row is visible only while showTimeLimit is true, which means it is hidden when
            // the selected restriction equals NoLimit.
            __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bind=\"visible: showTimeLimit\">\n            <th>");
            
            #line 31 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // ExamTimeLimit and QuestionTimeLimit are read from the view model itself, not from
            // ExamSettings, so their inputs post under the top-level names "ExamTimeLimit" and
            // "QuestionTimeLimit".
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamTimeLimit));
            
            #line 31 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // Both inner boxes start with an inline display:none, so neither shows before Knockout
            // binds. After binding, exactly one is visible: this exam-wide box while
            // showQuestionLimit is false.
            __output.Write("</th>\n            <td>\n                <div style=\"display: none\" data-bind=\"visible: !showQuestionLimit()\">\n                    <div>");
            
            #line 33 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamTimeLimit));
            
            #line 33 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</div>\n                    <div class=\"calvanex-validation-error\">");
            
            #line 34 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.ExamTimeLimit));
            
            #line 34 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // This per-question box is the counterpart, shown only while showQuestionLimit is
            // true. Elements hidden with display:none still take part in submission, so both limit
            // values post whichever box is visible.
            __output.Write("</div>\n                </div>\n                \n                <div style=\"display: none\" data-bind=\"visible: showQuestionLimit\">\n                    <div>");
            
            #line 38 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.QuestionTimeLimit));
            
            #line 38 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</div>\n                    <div class=\"calvanex-validation-error\">");
            
            #line 39 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.QuestionTimeLimit));
            
            #line 39 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</div>\n                </div>\n            </td>\n        </tr>\n    </table>\n</div>\t\t\t\n    \n<h1>");
            
            #line 44 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.I18N.Calvanex.ExamSettings.ExamSettingsHeader);
            
            #line 44 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The general settings section has plain checkboxes with no Knockout bindings, so
            // their state is whatever the model supplied.
            __output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\t\n        <tr class=\"first\">\n            <th>");
            
            #line 47 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.AllowNavigateQuestions));
            
            #line 47 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td class=\"checkbox\">");
            
            #line 48 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // CheckBoxFor writes the checkbox plus a hidden input carrying "false" under the same
            // name. An unchecked box therefore still posts a value and binds to false.
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.AllowNavigateQuestions));
            
            #line 48 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            
            #line 50 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.RandomAnswersOrder));
            
            #line 50 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td class=\"checkbox\">");
            
            #line 51 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.RandomAnswersOrder));
            
            #line 51 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</td>\n        </tr>\n    </table>\n</div>\n\n<h1>");
            
            #line 55 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.I18N.Calvanex.ExamSettings.ExamAccessSettings);
            
            #line 55 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
            
            #line 58 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // Access settings follow the same label-and-checkbox pattern; first and last row
            // classes mark the table edges for styling.
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.IsSimultaneousExamAndPreparationAllowed));
            
            #line 58 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td class=\"checkbox\">");
            
            #line 59 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.IsSimultaneousExamAndPreparationAllowed));
            
            #line 59 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            
            #line 61 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.BlockExamFromDifferentWorkplaces));
            
            #line 61 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td class=\"checkbox\">");
            
            #line 62 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.BlockExamFromDifferentWorkplaces));
            
            #line 62 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</td>\n        </tr>\n    </table>\n</div>\n\n<h1>");
            
            #line 66 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.I18N.Domain.ExamSettings.ProctoringBlockTitle);
            
            #line 66 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The id is the Knockout binding scope for photoFixationViewModel. The proctoring rows
            // and the photo-fixation row must stay inside this div, or their disable and checked
            // bindings are never applied.
            __output.Write("</h1>\n<div id=\"proctoring-block\" class=\"block\">\n    <table class=\"form-table\">\n        ");
            
            #line 68 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // When AllowProctoring is false, the five proctoring rows are left out entirely and
            // only the photo-fixation row renders. No row then carries class "first", and the
            // table's single row is marked "last".
            if (Model.AllowProctoring) {
                
                #line 68 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("<tr class=\"first\">\n            <th>");
                
                #line 69 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.EnableProctoring));
                
                #line 69 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</th>\n            <td class=\"checkbox\">");
                
                #line 70 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                // MVC turns underscores in anonymous attribute objects into hyphens, so data_bind
                // is written as "data-bind". Each of the five proctoring controls binds disable to
                // photoFixationEnabled, so ticking photo fixation greys them all out.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.EnableProctoring, new {
                    data_bind = "disable: photoFixationEnabled",
                }));
                
                #line 73 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 76 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ProctoringSystemUrl));
                
                #line 76 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</th>\n            <td>\n                <div>");
                
                #line 78 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                // Browsers do not submit disabled controls, so while photo fixation is ticked this
                // URL and the other proctoring text fields are missing from the posted form.
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamSettings.ProctoringSystemUrl, new {
                    data_bind = "disable: photoFixationEnabled",
                }));
                
                #line 80 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 83 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ProctoringResultApiUrl));
                
                #line 83 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</th>\n            <td>\n                <div>");
                
                #line 85 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamSettings.ProctoringResultApiUrl, new {
                    data_bind = "disable: photoFixationEnabled",
                }));
                
                #line 87 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 90 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ProctoringTags));
                
                #line 90 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</th>\n            <td>\n                <div>");
                
                #line 92 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamSettings.ProctoringTags, new {
                    data_bind = "disable: photoFixationEnabled",
                }));
                
                #line 94 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 97 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ProctoringTemplate));
                
                #line 97 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</th>\n            <td>\n                <div>");
                
                #line 99 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                __output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.ExamSettings.ProctoringTemplate, new {
                    data_bind = "disable: photoFixationEnabled",
                }));
                
                #line 101 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("</div>\n            </td>\n        </tr>\n        ");
                
                #line 104 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
                __output.Write("");
                
                #line 105 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            }
            
            #line 105 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The photo-fixation row sits outside the AllowProctoring condition, so it is rendered
            // for every model.
            __output.Write("<tr class=\"last\">\n            <th>");
            
            #line 106 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.ExamSettings.ExamPhotoFixation));
            
            #line 106 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("</th>\n            <td class=\"checkbox\">");
            
            #line 107 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // The checked binding links this checkbox both ways to photoFixationEnabled. Toggling
            // it immediately enables or disables the proctoring controls bound above.
            __output.Write(global::System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.ExamSettings.ExamPhotoFixation, new {
                data_bind = "checked: photoFixationEnabled",
            }));
            
            #line 110 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The emitted markup contains no form element, so this submit button and the inputs
            // above only post when the control is rendered inside one.
            __output.Write("</td>\n        </tr>\n    </table>\n</div>\n\n\n<button type=\"submit\">");
            
            #line 114 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.I18N.PlatformShared.Save);
            
            #line 114 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The script body runs on DOM ready through jQuery's $(function), after every element
            // written above exists.
            __output.Write("</button>\n\n<script type=\"text/javascript\">\n    $(function () {\n        var examTimeViewModel = {\n            examTimeRestriction: ko.observable(\"");
            
            #line 119 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // The restriction value is written through its ToString text inside a double-quoted
            // JavaScript string. The comparisons below work only when that text, the texts of
            // NoLimit and TimeForQuestion, and the dropdown's option values all use the same
            // spelling.
            __output.Write(this.Model.ExamSettings.ExamTimeRestriction);
            
            #line 119 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("\")\n        };\n        examTimeViewModel.showTimeLimit = ko.computed(function () {\n            return this.examTimeRestriction() != \"");
            
            #line 122 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // Trace: if the selected text equals TimeForQuestion's text, showTimeLimit is true (it
            // differs from NoLimit) and showQuestionLimit is true. The row is shown with the
            // per-question box, and the mode row's class is "first". If it equals NoLimit, the
            // limit row hides and the mode row becomes "first last". Any other value shows the
            // exam-wide box.
            __output.Write(Calvanex.Domain.LearningCenter.NotPersisted.ExamTimeLimit.NoLimit);
            
            #line 122 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("\";\n        }, examTimeViewModel);\n        examTimeViewModel.showQuestionLimit = ko.computed(function() {\n            return this.examTimeRestriction() == \'");
            
            #line 125 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            __output.Write(Calvanex.Domain.LearningCenter.NotPersisted.ExamTimeLimit.TimeForQuestion);
            
            #line 125 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The [0] passes the raw DOM node of #time-mode to applyBindings, limiting this model
            // to that subtree so the data-bind attributes in the proctoring block are not resolved
            // against it.
            __output.Write("\';\n        }, examTimeViewModel);\n        examTimeViewModel.examTimeRestrictionClass = ko.computed(function () {\n            return this.showTimeLimit() ? \"first\" : \"first last\";\n        }, examTimeViewModel);\n        ko.applyBindings(examTimeViewModel, $(\"#time-mode\")[0]);\n\n        var photoFixationViewModel = {\n            photoFixationEnabled: ko.observable(\'");
            
            #line 131 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            __output.Write("");
            // CheckBoxFor above requires a bool expression, so this writes "True" or "False". The
            // script compares that text with 'True', so the observable starts as a real JavaScript
            // true or false.
            __output.Write(this.Model.ExamSettings.ExamPhotoFixation);
            
            #line 131 "~/../Calvanex.Web.Publisher/Views/ExamSettings/ExamSettingsForm.ascx"
            // The button and combobox plugins are applied after both applyBindings calls. The
            // "button" selector matches every button on the page, not only this form's save
            // button.
            __output.Write("\' === \'True\' ? true : false)\n        };\n\n        ko.applyBindings(photoFixationViewModel, $(\"#proctoring-block\")[0]); \n\n\n        $(\"button\").olimpbutton();\n        $(\"#exam-time-restriction-combobox\").combobox();\n    });\n</script>\n\n\n");
        }
        
        private void __BuildControlTree(global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl __ctrl) {
            // SetRenderMethodDelegate makes rendering call __RenderTree in place of rendering
            // child controls. No child controls are added, so all output comes from that method.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Runs during control initialization. Base initialization comes first, then the string
        /// resource pointer, then the render delegate, which must be in place before rendering
        /// starts.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Profile.Views.ExamSettings.ExamSettingsFormUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
        static ExamSettingsFormUserControl() {
        }
    }
}
