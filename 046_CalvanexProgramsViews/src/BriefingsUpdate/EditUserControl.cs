/*
 * Renders the edit form for a briefing: a table of labelled inputs for a BriefingEditViewModel,
 * two virtual-scrolling lists for attached briefings and instructions, and an inline script that
 * sends the form by AJAX. FrameworkInitialize registers __RenderTree as the render delegate, so at
 * render time the page framework calls __RenderTree, which writes markup strictly in document
 * order to the supplied HtmlTextWriter. Each input carries a data-bind attribute for a Knockout
 * view model in the browser. The script reads values from that view model, not from the form
 * fields, flattens them into indexed name/value pairs that the MVC model binder can map, and posts
 * them to the Edit action of BriefingsUpdate. The three static fields are shared by every instance
 * of the control.
 */
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.UI.LearningCenter.Helpers;

namespace Calvanex.Programs.Views.BriefingsUpdate
{
    /// <summary>
    /// View class for ~/Views/BriefingsUpdate/Edit.ascx
    /// </summary>
    public class EditUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Programs.ViewModels.BriefingEditViewModel>
    {
        /// <summary>
        /// Static, so the first constructor call anywhere in the process sets it and every later
        /// instance sees true.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize with offset 0; the shown code
        /// never assigns it.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is read by all others.
        /// </summary>
        private static int __autoHandlers;

        static EditUserControl()
        {
        }

        public EditUserControl()
        {
            // Ties the control to its .ascx location, so app-relative paths and lookups made
            // during rendering resolve against ~/Views/BriefingsUpdate.
            base.AppRelativeVirtualPath = "~/Views/BriefingsUpdate/Edit.ascx";
            // The flag only flips once per process; the block holds no other work, so later
            // constructions skip straight past it.
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Overrides the base property with static storage; the attribute makes any code that calls
        /// it compile with a warning.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
    
        /// <summary>
        /// Exposes the HttpApplication that owns the current request, read through the control's
        /// Context.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
    
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // A direct cast, so it throws InvalidCastException if the configured profile
                // object is not a DefaultProfile.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Render method to replace instantiated delegate over virtual Render method
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "Edit.ascx"
 // Called before BeginForm so that the form opened below emits client-side validation rules for
 // the fields rendered inside it.
 base.Html.EnableClientValidation();

            
            #line default
            #line hidden
            
            #line 10 "Edit.ascx"
     // The id briefing-edit-form is what the script below finds with jQuery; disposing the using
     // block writes the closing form tag after the table, so every input ends up inside the form.
     using (Html.BeginForm("Edit", "BriefingsUpdate", FormMethod.Post, new { id = "briefing-edit-form" }))
    {
            
            #line default
            #line hidden
            // Keeps Id in the view model; the script treats Id() == 0 as a new briefing, which
            // controls the profession row and whether ProfessionName is posted.
            __output.Write(Html.HiddenFor(m => m.Id, new {data_bind="value: Id"}));
            
            #line 13 "Edit.ascx"
                                                     
    
            
            #line default
            #line hidden
            __output.Write("\n\n\t<table class=\"form-table\">\n        <tr class=\"first\">\n\t        <th>");
            
            #line 17 "Edit.ascx"
          __output.Write(Html.LabelFor(m => m.Code));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t        <td>\n\t\t        ");
            
            #line 19 "Edit.ascx"
            // Code and Name can be edited only while IsCustomizable() is true in the browser view
            // model.
            __output.Write(Html.TextBoxFor(m => m.Code, new {data_bind="value: Code, enable: IsCustomizable()"}));
            
            #line default
            #line hidden
            __output.Write("\n\t        </td>\n        </tr>\n        <tr>\n\t\t\t<th>");
            
            #line 23 "Edit.ascx"
          __output.Write(Html.LabelFor(m => m.Name));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 25 "Edit.ascx"
                                            // Each validation message sits in its own div above
                                            // the field, so a message appears between the label
                                            // column and the input.
                                            __output.Write(Html.ValidationMessageFor(m => m.Name));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 26 "Edit.ascx"
           __output.Write(Html.TextBoxFor(m => m.Name, new {data_bind="value: Name, enable: IsCustomizable()"}));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n\t\t\t<th>");
            
            #line 29 "Edit.ascx"
          __output.Write(Html.LabelFor(m => m.AlternativeName));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 31 "Edit.ascx"
                                            __output.Write(Html.ValidationMessageFor(m => m.AlternativeName));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 32 "Edit.ascx"
           __output.Write(Html.TextBoxFor(m => m.AlternativeName, new {data_bind="value: AlternativeName"}));
            
            #line default
            #line hidden
            // Rows with visible: IsCustomizable() are only hidden, not removed, and the script
            // posts their values whether they are shown or not.
            __output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr data-bind=\"visible: IsCustomizable()\">\n            <th>\n                ");
            
            #line 36 "Edit.ascx"
           __output.Write(Calvanex.Programs.I18N.Briefings.CustomizableBriefingType);
            
            #line default
            #line hidden
            // Both radios share the name CustomizableBriefingType; the checked binding stores the
            // chosen value attribute as a string, so picking the first radio sets the view model
            // to "1" and the second to "2", and that string is what gets posted.
            __output.Write("\n            </th>\n            <td class=\"table\">\n                <table class=\"form-table\">\n                    <tr class=\"first\">\n                        <td style=\"width: 1px;\" class=\"checkbox\">\n                            <input id=\"type-period\" type=\"radio\" name=\"CustomizableBriefingType\" value=\"1\"\r\n                                data-bind=\"checked: CustomizableBriefingType\" />\n                        </td>\n                        <td>\n                            <label for=\"type-period\">");
            
            #line 45 "Edit.ascx"
                                               __output.Write(Calvanex.I18N.Briefing.CustomizableBriefingType.Period);
            
            #line default
            #line hidden
            __output.Write("</label>\n                        </td>\n                    </tr>\n                    <tr class=\"last\">\n                        <td style=\"width: 1px;\" class=\"checkbox\">\n                            <input id=\"type-schedule\" type=\"radio\" name=\"CustomizableBriefingType\" value=\"2\"\r\n                                data-bind=\"checked: CustomizableBriefingType\" />\n                        </td>\n                        <td>\n                            <label for=\"type-schedule\">");
            
            #line 54 "Edit.ascx"
                                                __output.Write(Calvanex.I18N.Briefing.CustomizableBriefingType.Schedule);
            
            #line default
            #line hidden
            __output.Write("</label>\n                        </td>\n                    </tr>\n                </table>\n            </td>\n        </tr>\n        <tr data-bind=\"visible: IsCustomizable()\">\n            <th class=\"white-space-normal\">");
            
            #line 60 "Edit.ascx"
                                      __output.Write(Html.LabelFor(m => m.AttachedBriefingsDictionary));
            
            #line default
            #line hidden
            // The validation div gets the fixed id scrolling-briefings-validation, next to the
            // list it reports on.
            __output.Write("</th>\n            <td class=\"virtual-scrolling-view\">\n                <div id=\"scrolling-briefings-validation\" class=\"calvanex-validation-error\">");
            
            #line 62 "Edit.ascx"
                                                  __output.Write(Html.ValidationMessageFor(m => m.AttachedBriefingsDictionary));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 63 "Edit.ascx"
           // Writes its markup on its own rather than through __output.Write; the Id
           // scrolling-briefings-view must match the selector the script uses to read the chosen
           // items, and Locale takes the current UI culture name, for example "en-US".
           Html.VirtualScrolling(new ScrollingOptions {
                    Id = "scrolling-briefings-view",
                    ButtonLinkId = "scrolling-briefings-btn",
                    ButtonLinkTitle = Calvanex.Programs.I18N.Briefings.ChooseBriefingsBtn,
                    ViewOnly = true,
                    ShowValues = true,
                    Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
                    Height = 300,
                    Width = 475
                });
            
            #line default
            #line hidden
            __output.Write("</td>\n        </tr>\n        <tr data-bind=\"visible: IsCustomizable()\">\n            <th class=\"white-space-normal\">");
            
            #line 74 "Edit.ascx"
                                      __output.Write(Html.LabelFor(m => m.AttachedInstructionsDictionary));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td class=\"virtual-scrolling-view\">\n                <div id=\"scrolling-instructions-validation\" class=\"calvanex-validation-error\">");
            
            #line 76 "Edit.ascx"
                                                    __output.Write(Html.ValidationMessageFor(m => m.AttachedInstructionsDictionary));
            
            #line default
            #line hidden
            __output.Write("</div>\n                ");
            
            #line 77 "Edit.ascx"
           // Same options as the briefings list except for the ids and button title; the script
           // reads this list through scrolling-instructions-view, so renaming the Id requires
           // changing the script too.
           Html.VirtualScrolling(new ScrollingOptions {
                    Id = "scrolling-instructions-view",
                    ButtonLinkId = "scrolling-instructions-btn",
                    ButtonLinkTitle = Calvanex.Programs.I18N.Briefings.ChooseInstructionsBtn,
                    ViewOnly = true,
                    ShowValues = true,
                    Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
                    Height = 300,
                    Width = 475
                });
            
            #line default
            #line hidden
            __output.Write("</td>\n        </tr>\n        <tr data-bind=\"visible: IsCustomizable()\">\n\t\t\t<th>");
            
            #line 87 "Edit.ascx"
          __output.Write(Html.LabelFor(m => m.QuestionsInTicket));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 89 "Edit.ascx"
                                            __output.Write(Html.ValidationMessageFor(m => m.QuestionsInTicket));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 90 "Edit.ascx"
           __output.Write(Html.TextBoxFor(m => m.QuestionsInTicket, new {data_bind="value: QuestionsInTicket"}));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr data-bind=\"visible: IsCustomizable()\">\n\t\t\t<th>");
            
            #line 93 "Edit.ascx"
          __output.Write(Html.LabelFor(m => m.MaxErrors));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 95 "Edit.ascx"
                                            __output.Write(Html.ValidationMessageFor(m => m.MaxErrors));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 96 "Edit.ascx"
           __output.Write(Html.TextBoxFor(m => m.MaxErrors, new {data_bind="value: MaxErrors"}));
            
            #line default
            #line hidden
            // The if binding keeps the profession row in the DOM only for a new briefing (Id() ==
            // 0), and css marks it last when UniqueId is empty, because the UniqueId row after it
            // is then hidden.
            __output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr data-bind=\"if: Id()==0, css: { last: !UniqueId() }, visible: IsCustomizable()\">\n            <th>");
            
            #line 99 "Edit.ascx"
           __output.Write(Calvanex.Programs.I18N.Briefings.Profession);
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n            ");
            
            #line 101 "Edit.ascx"
       // Only posted for new briefings, matching the if: Id()==0 binding on the row above.
       __output.Write(Html.TextBoxFor(m => m.ProfessionName, new { @class="profession-name", data_bind="value: ProfessionName"}));
            
            #line default
            #line hidden
            __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\" data-bind=\"visible: UniqueId\">\n            <th>");
            
            #line 104 "Edit.ascx"
           __output.Write(Html.LabelFor(m => m.UniqueId));
            
            #line default
            #line hidden
            __output.Write("</th>\n            <td>\n\t            ");
            
            #line 106 "Edit.ascx"
           // Shown only when UniqueId has a value and never editable; the script does not include
           // UniqueId in the posted data.
           __output.Write(Html.TextBoxFor(m => m.UniqueId, new {data_bind="value: UniqueId, enable: false"}));
            
            #line default
            #line hidden
            __output.Write("\n            </td>\n        </tr>\n\t</table>\n");
            
            #line 109 "Edit.ascx"
                                                                           }
            
            #line default
            #line hidden
            // onSubmit stops the normal form submit and runs jQuery validation; if validation
            // fails it returns false and nothing is posted. It then gets the Knockout view model
            // bound to the form element and builds a list of name/value pairs. Items from each
            // scrolling list become indexed entries starting at 0, for example item id 7 at index
            // 0 gives AttachedBriefingsDictionary[0].Key=7 and
            // AttachedBriefingsDictionary[0].Value.January=months[0] through December=months[11].
            // An empty or missing items list adds no entries. The parent of the event target is
            // disabled while the request is running.
            __output.Write("<script type=\"text/javascript\">\n    function onSubmit(e) {\n        e.preventDefault();\n        \n        var form = $(\'#briefing-edit-form\');\n        form.validate();\n        if (!form.valid()) {\n            return false;\n        }\n\n        var vm = ko.dataFor(form[0]);\n        var data = [\n            { name: \'Id\', value: vm.Id() },\n            { name: \'Name\', value: vm.Name() },\n            { name: \'AlternativeName\', value: vm.AlternativeName() },\n            { name: \'CustomizableBriefingType\', value: vm.CustomizableBriefingType() },\n            { name: \'QuestionsInTicket\', value: vm.QuestionsInTicket() },\n            { name: \'MaxErrors\', value: vm.MaxErrors() },\n            { name: \'Code\', value: vm.Code() }\n        ];\n\n        var isNew = vm.Id() == 0;\n\n        if (isNew)\n            data.push({ name: \'ProfessionName\', value: vm.ProfessionName() });\n\n\n        var briefingsItems = $(\"#scrolling-briefings-view\")[0].items;\n        if (briefingsItems && briefingsItems.length > 0) {\n            for (var i = 0; i < briefingsItems.length; i++) {\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Key\', value: briefingsItems[i].id });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.January\', value: briefingsItems[i].months[0] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.February\', value: briefingsItems[i].months[1] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.March\', value: briefingsItems[i].months[2] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.April\', value: briefingsItems[i].months[3] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.May\', value: briefingsItems[i].months[4] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.June\', value: briefingsItems[i].months[5] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.July\', value: briefingsItems[i].months[6] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.August\', value: briefingsItems[i].months[7] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.September\', value: briefingsItems[i].months[8] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.October\', value: briefingsItems[i].months[9] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.November\', value: briefingsItems[i].months[10] });\n                data.push({ name: \'AttachedBriefingsDictionary[\' + i + \'].Value.December\', value: briefingsItems[i].months[11] });\n            }\n        }\n\n        var instructionsItems = $(\"#scrolling-instructions-view\")[0].items;\n        if (instructionsItems && instructionsItems.length > 0) {\n            for (var i = 0; i < instructionsItems.length; i++) {\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Key\', value: instructionsItems[i].id });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.January\', value: instructionsItems[i].months[0] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.February\', value: instructionsItems[i].months[1] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.March\', value: instructionsItems[i].months[2] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.April\', value: instructionsItems[i].months[3] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.May\', value: instructionsItems[i].months[4] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.June\', value: instructionsItems[i].months[5] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.July\', value: instructionsItems[i].months[6] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.August\', value: instructionsItems[i].months[7] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.September\', value: instructionsItems[i].months[8] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.October\', value: instructionsItems[i].months[9] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.November\', value: instructionsItems[i].months[10] });\n                data.push({ name: \'AttachedInstructionsDictionary[\' + i + \'].Value.December\', value: instructionsItems[i].months[11] });\n            }\n        }\n\n        $(e.target).parent().prop(\"disabled\", true).addClass(\"ui-olimpbutton-disabled\").addClass(\"ui-state-disabled\");\n\n        $.post(\'");
            
            #line 195 "Edit.ascx"
           // Url.Action resolves the route at render time, so the script posts to the same Edit
           // action that BeginForm targets, and follows any change in routing.
           __output.Write(Url.Action("Edit", "BriefingsUpdate"));
            
            #line default
            #line hidden
            // The pairs are serialized with $.param. A truthy response reloads the view model
            // stored on #briefings and closes #edit-dialog, while a falsy one leaves the dialog
            // open for correction. The always handler re-enables the button after both success and
            // failure.
            __output.Write("\', $.param(data), function (res) {\n            var table = $(\'#briefings\').data(\'viewModel\');\n\n            if (res) {\n                table.reload();\n                $(\"#edit-dialog\").olimpdialog(\'close\');\n            }\n        }).always(function () {\n            $(e.target).parent().prop(\"disabled\", false).removeClass(\"ui-olimpbutton-disabled\").removeClass(\"ui-state-disabled\");\n        });\n    }\n</script>");
        }

        /// <summary>
        /// Rendering goes through the delegate rather than through child controls, so __RenderTree
        /// alone decides the markup.
        /// </summary>
        private void __BuildControlTree(Calvanex.Programs.Views.BriefingsUpdate.EditUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Order matters: the base initialization runs first, then the string resource pointer is
        /// set, and only then is the render delegate installed on this instance.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
