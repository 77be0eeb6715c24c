/*
 * Renders the group edit form as a user control: a form posting to the Group controller's Save
 * action, with a table of fields for the group's name, description, exam settings choice, two exam
 * permission checkboxes, profile list, exam duration and exam date range. FrameworkInitialize
 * installs __RenderTree as the render delegate, so the control is written by that method rather
 * than by walking child controls. Each field is bound twice. On the server, MVC helpers receive
 * expression trees built by hand over GroupEditViewModel. On the client, Knockout data-bind
 * attributes name flat properties such as Name or ExamSettingsId.
 */
namespace Calvanex.Groups.Views.Group {
    using System.Web.Mvc.Html;
    
    /// <summary>
    /// Typed to GroupEditViewModel, so Model and the Html helpers below work against that type, and
    /// every expression tree must start from a parameter of it.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Groups.ViewModels.GroupEditViewModel> {
        
        /// <summary>
        /// Static, so it is shared by all instances of this control in the application domain; the
        /// constructor sets it to true on the first construction and it is never reset.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize with offset 0; it is static,
        /// so every instance passes the same object.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for the AutoHandlers override; being static, a value set through any one
        /// instance is seen by all of them.
        /// </summary>
        private static int __autoHandlers;
        
        public EditUserControl() {
            // The app-relative path identifies the markup this control renders, and is set before
            // any framework initialization runs.
            base.AppRelativeVirtualPath = "~/Views/Group/Edit.ascx";
            // The check-then-set has no lock, so two first constructions on different threads can
            // both see false; both just write true, so the outcome is the same.
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes go straight to the shared static field, not per-instance state.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication of the current request; it depends on Context, so it is
        /// only meaningful while a request is being processed.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts the request profile to DefaultProfile; a null profile yields null, while a profile
        /// of another type throws InvalidCastException when the property is read.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole form into __output in document order; it matches the RenderMethod
        /// signature so it can be installed as the render delegate, and it is called with the
        /// writer and this control as the container.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // Switched on before the form and any field helper run, because the helpers read this
            // setting as they write each input and decide then whether to emit client validation
            // attributes.
            Html.EnableClientValidation();
            // Disposing the form writer closes the form element, so every field below must stay
            // inside this using block or it will fall outside the posted form.
            using (Html.BeginForm("Save", "Group")) {
                // Twenty-one separate parameters, one per lambda, each named m; the parameter name
                // does not reach the field name, which MVC builds from the member chain after it,
                // so m.Group.Name gives the name Group.Name.
                System.Linq.Expressions.ParameterExpression __mParam0 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam4 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam5 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam6 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam7 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam8 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam9 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam10 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam11 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam12 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam13 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam14 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam15 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam16 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam17 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam18 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam19 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                System.Linq.Expressions.ParameterExpression __mParam20 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Groups.ViewModels.GroupEditViewModel), "m");
                // The Knockout containerless if keeps the hidden id input in the DOM only while
                // the client model's Id is truthy, so a group whose Id is 0 or empty posts no id
                // field at all.
                __output.Write("\n\n<!-- ko if: Id -->");
                // With a null value the helper takes the value for id from model state or view
                // data, while the data-bind keeps it in step with the client-side Id afterwards.
                __output.Write(Html.Hidden("id", ((object)(null)), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "data-bind",
                                "value: Id"}}));
                __output.Write("\n<!-- /ko -->\n\n<table class=\"form-table\">\n    <tr class=\"first\">\n        <th>");
                // Builds m => m.Group.Name by hand, finding each getter by reflection with public,
                // non-public and instance flags and no parameters; if a property is renamed,
                // GetMethod returns null and Expression.Property throws at render time, not at
                // compile time.
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam0, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam0})));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                // Looks up model state for the same Group.Name key, so a server-side error
                // recorded under that name after a failed Save appears in this div.
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam1, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam1})));
                __output.Write("</div>\n            ");
                // Because the input name is Group.Name, the posted value binds back into the Group
                // object of the view model, whereas the data-bind points at the flat client
                // property Name.
                __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam2, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam2}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "data-bind",
                                "value: Name"}}));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                // The description row mixes a helper-built label and validation message with a
                // textarea written by hand below, so the textarea's name must be kept identical to
                // the helper key Group.Description.
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam3, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_Description", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam3})));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam4, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_Description", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam4})));
                // The textarea is not produced by a helper, so it gets no attributes from model
                // metadata; the required rule and its message are written out literally instead,
                // and the textarea starts empty on the server side.
                __output.Write("</div>\n            <textarea name=\"Group.Description\" data-bind=\"value: Description\"\r\n                data-val=\"true\" data-val-required=\"");
                // The resource RequiredInvalid is used as the format and the description field's
                // display text as its argument, so any {0} in the format receives that text; the
                // result is HTML-encoded because it is written into a quoted attribute.
                __output.Write(System.Web.HttpUtility.HtmlEncode(string.Format(global::Calvanex.I18N.PlatformShared.RequiredInvalid, global::Calvanex.I18N.Domain.Group.Description)));
                __output.Write("\"></textarea>\n        </td>\n    </tr>\n    <tr>\n        <th>");
                // ExamSettingsId sits directly on the view model, not under Group, so this
                // expression has one property step and the key is simply ExamSettingsId.
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, int>>(System.Linq.Expressions.Expression.Property(__mParam5, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ExamSettingsId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam5})));
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, int>>(System.Linq.Expressions.Expression.Property(__mParam6, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ExamSettingsId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam6})));
                __output.Write("</div>\n            ");
                // Model.AllExamSettings supplies the options, and the anonymous data_bind member
                // becomes the data-bind attribute because MVC turns underscores in anonymous
                // attribute names into hyphens.
                __output.Write(Html.DropDownListFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, int>>(System.Linq.Expressions.Expression.Property(__mParam7, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ExamSettingsId", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam7}), Model.AllExamSettings, new {
                            data_bind = "value: ExamSettingsId",}));
                // The settings rows are wrapped in HTML comments that are sent to the browser as
                // they are.
                __output.Write("\n        </td>\n    </tr>\n\n    <!-- Настройки -->\n    <tr>\n        <th>");
                // The header text comes straight from a resource rather than from LabelFor, so no
                // label element is tied to the checkbox.
                __output.Write(global::Calvanex.I18N.Domain.Group.AllowExamPreparation);
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                // CheckBoxFor writes the checkbox plus a hidden false input with the same name, so
                // an unchecked box still posts false for Group.AllowExamPreparation; the client
                // binds the checked state, not the value.
                __output.Write(Html.CheckBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, bool>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam8, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_AllowExamPreparation", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam8}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "data-bind",
                                "checked: AllowExamPreparation"}}));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(global::Calvanex.I18N.Domain.Group.AllowExam);
                __output.Write("</th>\n        <td class=\"checkbox\">\n            ");
                // Same checkbox pattern as above, bound to Group.AllowExam on the server and to
                // the client property AllowExam.
                __output.Write(Html.CheckBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, bool>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam9, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_AllowExam", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam9}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "data-bind",
                                "checked: AllowExam"}}));
                __output.Write("\n        </td>\n    </tr>\n    <!-- /Настройки -->\n\n    <tr>\n        <th>");
                // ProfilesList is a string property of the view model itself, so the profiles
                // appear to be edited as a single text value rather than as a list of inputs.
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(__mParam10, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ProfilesList", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam10})));
                // The tooltip anchor points at #, so a click would move to the page top unless
                // client code handles it; its title text comes from a resource.
                __output.Write("<a class=\"profile-tooltip\" href=\"#\" title=\"");
                __output.Write(global::Calvanex.I18N.Domain.Profile.Tooltip);
                __output.Write("\">(?)</a></th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(__mParam11, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ProfilesList", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam11})));
                __output.Write("</div>\n            ");
                // The explicit id profiles overrides the id the helper would derive from
                // ProfilesList, which matters to any script that locates this input by id.
                __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, string>>(System.Linq.Expressions.Expression.Property(__mParam12, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_ProfilesList", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam12}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "id",
                                "profiles"},
                            {
                                "data-bind",
                                "value: ProfilesList"}}));
                __output.Write("\n        </td>\n    </tr>\n    <tr>\n        <th>");
                __output.Write(global::Calvanex.I18N.Domain.Group.DurationOfExam);
                __output.Write("</th>\n        <td>\n            <div class=\"calvanex-validation-error\">");
                // DurationOfExam is an int, so a non-numeric value posted back fails model binding
                // and the resulting error is shown here under Group.DurationOfExam.
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, int>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam13, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_DurationOfExam", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam13})));
                __output.Write("</div>\n            ");
                // TextBoxFor over an int renders the current number as text, and a fresh model
                // with 0 shows 0 in the field.
                __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, int>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam14, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_DurationOfExam", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam14}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "data-bind",
                                "value: DurationOfExam"}}));
                __output.Write("\n        </td>\n    </tr>\n    <tr class=\"last\">\n        <th>");
                // The date row is marked last and its cell is date-span; both range endpoints
                // share this single row.
                __output.Write(global::Calvanex.I18N.Domain.Group.ExamPeriod);
                __output.Write("</th>\n        <td class=\"date-span\">\n            <div class=\"calvanex-validation-error\">");
                // Both validation messages are placed before the inputs, so an error on either the
                // begin or the end date appears at the top of the cell, begin first.
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam15, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamBeginDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam15})));
                __output.Write("</div>\n            <div class=\"calvanex-validation-error\">");
                __output.Write(Html.ValidationMessageFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam16, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamEndDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam16})));
                __output.Write("</div>\n            ");
                // Each date gets its own label and text box; the labels come from metadata for
                // Group.ExamBeginDate and Group.ExamEndDate respectively.
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam17, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamBeginDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam17})));
                __output.Write("\n            ");
                // TextBoxFor turns the DateTime into text using the current culture, so the format
                // posted back must be one the model binder can parse; the period-picker class
                // groups both ends for client scripts.
                __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam18, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamBeginDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam18}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "class",
                                "period-picker"},
                            {
                                "data-bind",
                                "value: ExamBeginDate"}}));
                __output.Write("\n            ");
                __output.Write(Html.LabelFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam19, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamEndDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam19})));
                __output.Write("\n            ");
                // Mirrors the begin date input for ExamEndDate, with the same period-picker class,
                // so scripts that select by class find both ends of the range.
                __output.Write(Html.TextBoxFor(System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Groups.ViewModels.GroupEditViewModel, System.DateTime>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Property(__mParam20, typeof(global::Calvanex.Groups.ViewModels.GroupEditViewModel).GetMethod("get_Group", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), typeof(global::Calvanex.Domain.LearningCenter.Entities.Group).GetMethod("get_ExamEndDate", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            __mParam20}), new System.Collections.Generic.Dictionary<string, object>() {
                            {
                                "class",
                                "period-picker"},
                            {
                                "data-bind",
                                "value: ExamEndDate"}}));
                // This closing markup is written before the using block ends, so the table closes
                // before the form element closes.
                __output.Write("\n        </td>\n    </tr>\n</table>\n");
            }
        }
        
        /// <summary>
        /// Builds no child controls; it only installs the render delegate, so control state for
        /// this view lives in the markup written at render time.
        /// </summary>
        private void __BuildControlTree(EditUserControl __ctrl) {
            // Once a render delegate is set, rendering this control calls __RenderTree with the
            // output writer instead of rendering a child collection.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Order matters: the base class is set up first, then the string resource pointer, and the
        /// render delegate last, so the control is fully initialized before anything can render.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers the shared string resource object with offset 0 for this control.
            base.SetStringResourcePointer(__stringResource, 0);
            // Passing this makes the current instance both the builder and the control that
            // receives the render delegate.
            this.__BuildControlTree(this);
        }
    }
}
