/*
 * Renders the registration-mode settings form for an administration page as one user control whose
 * markup and inline script are written in sequence by a single render routine. FrameworkInitialize
 * registers that routine as the render delegate, so all output comes from it in a single pass over
 * the view model. The server side turns model values into HTML inputs, hidden seed fields and
 * literals inside a script block. That script builds a Knockout view model to show and hide rows,
 * loads group, study-flow and company trees by POST, and on save copies the tree selections into
 * named hidden inputs before submitting the form.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.ModeRegistrations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    using Calvanex;
    using Calvanex.Core.Mvc;
    using Calvanex.Domain.Catalogue;
    using Calvanex.Domain;
    using Calvanex.Domain.LearningCenter.NotPersisted;
    using Calvanex.Domain.LearningCenter;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.ServerManagement.ViewModels;
    
    /// <summary>
    /// Renders the registration-mode form for a ModeRegistrationsViewModel; only the constructor,
    /// the initialization override and the render routine carry behaviour, and the rest are simple
    /// accessors.
    /// </summary>
    public class ModeRegistrationFormUserControl : CalvanexViewUserControl<ModeRegistrationsViewModel>
    {
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; the constructor
        /// sets it once and no other code here reads it.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize; no code here assigns it, so
        /// it keeps its default value.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through any instance is seen
        /// by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Fixes the control's virtual path to the ModeRegistrationForm.ascx location, so
        /// path-relative resolution for this control uses that folder.
        /// </summary>
        public ModeRegistrationFormUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/ModeRegistrations/ModeRegistrationForm.ascx";
            // The check runs on every construction, but only the first instance flips the flag;
            // later instances skip the assignment.
            if ((ModeRegistrationFormUserControl.@__initialized == false))
            {
                ModeRegistrationFormUserControl.@__initialized = true;
            }
        }

        static ModeRegistrationFormUserControl()
        {
        }

        /// <summary>
        /// Marked obsolete, which makes the compiler warn any caller that uses it; it reads and
        /// writes the shared static field and nothing else.
        /// </summary>
        [ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return ModeRegistrationFormUserControl.@__autoHandlers;
            }
            set
            {
                ModeRegistrationFormUserControl.@__autoHandlers = value;
            }
        }

        /// <summary>
        /// Casts the request's application object to HttpApplication so the markup can reach it; it
        /// relies on Context being set, which holds during a request.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// The cast is a plain reference cast, so if the configured profile is not a DefaultProfile
        /// the getter throws InvalidCastException rather than returning null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #line hidden
        /// <summary>
        /// Writes the whole control: markup, model-driven inputs and the inline script. It is the
        /// delegate registered in __BuildControlTree, so the framework calls it at render time with
        /// the response writer; parameterContainer is not used. Each literal and each value is
        /// written straight to the output in page order, so reordering writes changes the page.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            
            #line 5 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
            
            
            #line default
            #line hidden
            @__output.Write("<script type=\"text/javascript\">\n    ");
            // Skips the localization call under the invariant culture, whose Name is the empty
            // string; otherwise the culture name such as "ru-RU" is written as the argument to the
            // client localization service.
            if (!string.IsNullOrWhiteSpace(System.Globalization.CultureInfo.CurrentUICulture.Name))
            {
                @__output.Write("\n        window.calvanexLocalizationService.use('");
                @__output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
                @__output.Write("');\n    ");
            }
            @__output.Write("\n</script>\n\n");
            
            #line 9 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
 
               // Three comma-separated strings are built here and later written into hidden inputs
               // that seed the tree requests; they start empty so a null or empty list leaves the
               // input value blank.
               var groupsAll = string.Empty;
               var groupSelect = string.Empty;
               var studyFlowsAll = string.Empty;

               if (ViewData.Model.ExamGroups != null)
               {
                   // Prepends a comma before each entry and strips the first character afterwards;
                   // for ExamGroups 3, 7, 12 the string grows to ",3,7,12" and becomes "3,7,12".
                   foreach (var entity in ViewData.Model.ExamGroups)
                   {
                       groupsAll += "," + entity;
                   }
                   // The empty check guards Substring(1): an empty collection leaves the string
                   // empty, and calling Substring(1) on "" would throw.
                   if (groupsAll != string.Empty) groupsAll = groupsAll.Substring(1);
               }
               
               if (ViewData.Model.ExamStudyFlows != null)
               {
                   // Same joining as for groups; study flows 5 and 9 become ",5,9" and then "5,9".
                   foreach (var entity in ViewData.Model.ExamStudyFlows)
                   {
                       studyFlowsAll += "," + entity;
                   }
                   if (studyFlowsAll != string.Empty) studyFlowsAll = studyFlowsAll.Substring(1);
               }

               // Zero is treated as no default group, leaving groupSelect empty; a DefaultGroup of
               // 15 gives "15", which later seeds the default-group tree request.
               if (ViewData.Model.Config.DefaultGroup != 0)
                   groupSelect += ViewData.Model.Config.DefaultGroup;

               // Copied into locals so the script section can write them as JavaScript booleans
               // for the configGroupIsCheck and configStudyFlowIsCheck observables.
               var determineGroupsByExamPeriod = Model.Config.DetermineGroupsByExamPeriod;

               var determineStudyFlowsByExamPeriod = Model.Config.DetermineStudyFlowsByExamPeriod;

            
            #line default
            #line hidden
            @__output.Write("\n<div id=\"moderegistrationform\" class=\"block-before-float-button\">\n\r\n    ");
            
            #line 38 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
// Hidden inputs for the required and only-from-list flags are written ahead of the visible
// settings, bound to the same model members as the checkboxes further down in the field table.
@__output.Write(Html.HiddenFor(m => m.Config.RequiredFieldAppointment, new { @value = "value: RequiredFieldAppointment" }));

            #line default
            #line hidden
            
            #line 38 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                   
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 39 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.RequiredFieldCompany, new { @value = "value: RequiredFieldCompany" }));

            #line default
            #line hidden
            
            #line 39 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                 
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 40 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.RequiredFieldPlacement, new { @value = "value: RequiredFieldPlacement" }));

            #line default
            #line hidden
            
            #line 40 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                   
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 41 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.RequiredFieldSnils, new { @value = "value: RequiredFieldSnils" }));

            #line default
            #line hidden
            
            #line 41 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 42 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.RequiredFieldNumber, new { @value = "value: RequiredFieldNumber" }));

            #line default
            #line hidden
            
            #line 42 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 43 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
// The only-from-list flags get the same hidden-field treatment as the required flags for
// appointment, company and placement; SNILS and number have no only-from-list option anywhere in
// the form.
@__output.Write(Html.HiddenFor(m => m.Config.OnlyFromListAppointment, new {@value= "value: OnlyFromListAppointment"}));

            #line default
            #line hidden
            
            #line 43 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                     
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 44 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.OnlyFromListCompany, new {@value= "value: OnlyFromListCompany"}));

            #line default
            #line hidden
            
            #line 44 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                   
            
            #line default
            #line hidden
            @__output.Write("\r\n    ");
            
            #line 45 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(Html.HiddenFor(m => m.Config.OnlyFromListPlacement, new {@value= "value: OnlyFromListPlacement"}));

            #line default
            #line hidden
            
            #line 45 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                     
            
            #line default
            #line hidden
            // The first row's class comes from the firstRowClass computed, which adds "last" in
            // anonymous mode because the rows after it are then hidden.
            @__output.Write("\r\n    <div class=\"block\">\r\n        <table class=\"form-table\" id=\"conf" +
                    "ig-registration-type\">\r\n            <tr data-bind=\"attr: { \'class\': firstR" +
                    "owClass }\">\n                <th>");
            
            #line 48 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.RegistrationType));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>\r\n                    ");
            
            #line 50 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   // In the internet version the registration type cannot be changed: a hidden
                   // field keeps the model value and only the pre-registration caption is shown;
                   // otherwise a drop-down is bound to registrationType and calls callChangefunc
                   // on change.
                   if (!Model.InternetVersion)
                      {

            
            #line default
            #line hidden
            
            #line 52 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // The onchange handler toggles the search inputs of the exam and default-group
               // trees as the selected type changes, while the Knockout value binding drives row
               // visibility.
               @__output.Write(Html.DropDownListFor(m => m.Config.RegistrationType,
                                   Model.RegistrationTypes, new { data_bind = "value: registrationType", onchange = "callChangefunc(this.value)" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                    ");
            
            #line 53 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      }
                      else
                      {

            
            #line default
            #line hidden
            
            #line 56 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                 // Keeps the posted registration type equal to the model's value, since no
                 // editable control for it is written in this branch.
                 @__output.Write(Html.HiddenFor(m => m.Config.RegistrationType));

            
            #line default
            #line hidden
            @__output.Write("\r\n                    ");
            
            #line 57 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // The pre-registration caption is written as fixed text here rather than derived
               // from the model value.
               @__output.Write(Calvanex.I18N.Domain.RegistrationType.PreRegistration);

            
            #line default
            #line hidden
            @__output.Write("\r\n                    ");
            
            #line 58 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      }

            
            #line default
            #line hidden
            // Login type and preparation-course display rows appear only while isPreRegistration
            // is true; the hide-elements class keeps them hidden until the script removes it after
            // bindings apply.
            @__output.Write("</td>\r\n            </tr>\r\n            <tr data-bind=\"visible: isPreRegis" +
                    "tration\" class=\"hide-elements\">\r\n                <th>");
            
            #line 61 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.LoginType));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>\r\n                    ");
            
            #line 63 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // Bound to the loginType observable, which the isPassworgLoginType computed
               // compares against "Password".
               @__output.Write(Html.DropDownListFor(m => m.Config.LoginType, new Dictionary<string, object> { { "data-bind", "value: loginType" } }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr data-bind" +
                    "=\"visible: isPreRegistration, attr: { \'class\': lastRowClass }\"  class=\"hide-e" +
                    "lements\">\r\n                <th>");
            
            #line 66 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.PreparationCourseDisplayType));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>\r\n                    ");
            
            #line 68 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.DropDownListFor(m => m.Config.PreparationCourseDisplayType));

            
            #line default
            #line hidden
            // The name-based registration rows show only while fioRegistration is true, meaning
            // the type is neither pre-registration nor anonymous.
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr data-bind" +
                    "=\"visible: fioRegistration\"  class=\"hide-elements\">\r\n                <th>");
            
            #line 71 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.RequireGivenName));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">");
            
            #line 72 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                        @__output.Write(Html.CheckBoxFor(m => m.Config.RequireGivenName));

            
            #line default
            #line hidden
            // This row ends the table unless expanded registration is on:
            // isExpandedRegistrationClass returns "last" when the expanded option is off and an
            // empty class when it is on.
            @__output.Write("</td>\r\n            </tr>\r\n            <tr data-bind=\"v" +
                    "isible: fioRegistration, attr: { \'class\': isExpandedRegistrationClass }\"  cla" +
                    "ss=\"hide-elements\">\r\n                <th>");
            
            #line 75 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m=> m.RequiredRegistrationForPreparation));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 77 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // Posts the top-level RequiredRegistrationForPreparation property, while the
               // Knockout observable of the same name is seeded from
               // Config.RequiredRegistrationForPreparation.
               @__output.Write(Html.CheckBoxFor(m=>m.RequiredRegistrationForPreparation, new { data_bind = "checked: RequiredRegistrationForPreparation" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr data-bind" +
                    "=\"visible: fioRegistration\"  class=\"hide-elements\">\r\n                <th>");
            
            #line 80 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.ExpandedRegistration));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 82 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // Toggling this checkbox shows or hides the field table below and the
               // inherit-profiles row, both of which depend on isExpandedRegistration.
               @__output.Write(Html.CheckBoxFor(m => m.ExpandedRegistration, new { data_bind = "checked: isExpandedRegistration" }));

            
            #line default
            #line hidden
            // The field table appears only when name-based registration and expanded registration
            // are both on; its columns are field, display, required and only-from-list.
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n " +
                    "       <table class=\"form-table hide-elements registration-fields\" data-bin" +
                    "d=\"visible: fioRegistration() && isExpandedRegistration()\">\r\n            <tr" +
                    " class=\"first\">\n                <th>");
            
            #line 87 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.ModeRegistrations.RegistrationFields);

            #line default
            #line hidden
            @__output.Write("</th>\n                <th>");
            
            #line 88 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.ModeRegistrations.Display);

            #line default
            #line hidden
            @__output.Write("</th>\n                <th>");
            
            #line 89 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.ModeRegistrations.RequiredFill);

            #line default
            #line hidden
            @__output.Write("</th>\n                <th>");
            
            #line 90 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.ModeRegistrations.OnlySelectionFromList);

            #line default
            #line hidden
            @__output.Write("</th>\r\n            </tr>\r\n            <tr>\n                <th>");
            
            #line 92 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.VisibleAppointmentField));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 94 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // Each standard field row has a visibility checkbox; the required and
               // only-from-list checkboxes in the same row use enable bindings tied to it, so they
               // are disabled while the field is hidden.
               @__output.Write(Html.CheckBoxFor(model => model.Config.VisibleAppointmentField, new { data_bind = "checked: VisibleAppointmentField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 97 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.RequiredFieldAppointment, new { data_bind = "checked: RequiredFieldAppointment, enable: VisibleAppointmentField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 100 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.OnlyFromListAppointment, new { data_bind = "checked: OnlyFromListAppointment, enable: VisibleAppointmentField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\n           " +
                    "     <th>");
            
            #line 103 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.VisibleCompanyField));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 105 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.VisibleCompanyField, new { data_bind = "checked: VisibleCompanyField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 108 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.RequiredFieldCompany,
                                                     new { data_bind = "checked: RequiredFieldCompany, enable: VisibleCompanyField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             <div class=\"onlyFromListCompanyContainer\">\r\n                " +
                    "        ");
            
            #line 112 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   // Besides the Knockout binding, the change handler restyles the company picker
                   // button and counter, marking them disabled while only-from-list is off.
                   @__output.Write(Html.CheckBoxFor(model => model.Config.OnlyFromListCompany,
                                                            new
                                                                {
                                                                    data_bind = "checked: OnlyFromListCompany, enable: VisibleCompanyField",
                                                                    onchange = "handleOnlyFromListCompanyChange(this.checked)"
                                                                }));

            
            #line default
            #line hidden
            // The picker button opens the company dialog with all companies, while the counter
            // opens it with the showSelected flag set so the tree is asked to show only the chosen
            // companies.
            @__output.Write("\r\n                        <div class=\"companySelectContainer\">\r\n        " +
                    "                    <i onclick=\"openCompanySelectWindow(false)\" id=\"virtua" +
                    "l-scroll-company-button\">");
            
            #line 119 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.SelectCompanyField);

            #line default
            #line hidden
            @__output.Write("</i>\r\n                            <span id=\"companyCounter\" onclick=\"op" +
                    "enCompanySelectWindow(true)\"></span>\r\n                            <calvanex-inf" +
                    "o-tooltip\r\n                                tooltip-text=\"");
            
            #line 121 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.SelectCompanyTooltipText);

            #line default
            #line hidden
            @__output.Write("\">\r\n                            </calvanex-info-tooltip>\r\n                " +
                    "        </div>\r\n                    </div>\r\n                </td>\r\n       " +
                    "     </tr>\r\n            <tr>\n                <th>");
            
            #line 127 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.VisiblePlacementField));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 129 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.VisiblePlacementField, new { data_bind = "checked: VisiblePlacementField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 132 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.RequiredFieldPlacement, new { data_bind = "checked: RequiredFieldPlacement, enable: VisiblePlacementField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 135 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.OnlyFromListPlacement, new { data_bind = "checked: OnlyFromListPlacement, enable: VisiblePlacementField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\n            " +
                    "    <th>");
            
            #line 138 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.VisibleSnilsField));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 140 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.VisibleSnilsField, new { data_bind = "checked: VisibleSnilsField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 143 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.RequiredFieldSnils, new { data_bind = "checked: RequiredFieldSnils, enable: VisibleSnilsField" }));

            
            #line default
            #line hidden
            // SNILS and number rows end with an empty cell because they have no only-from-list
            // setting.
            @__output.Write("\r\n                </td>\r\n                <td></td>\r\n            </tr>\r\n    " +
                    "        <tr>\n                <th>");
            
            #line 147 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.VisibleNumberField));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">\r\n                    ");
            
            #line 149 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.VisibleNumberField, new { data_bind = "checked: VisibleNumberField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td class=\"checkbox\">\r\n       " +
                    "             ");
            
            #line 152 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.CheckBoxFor(model => model.Config.RequiredFieldNumber, new { data_bind = "checked: RequiredFieldNumber, enable: VisibleNumberField" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                </td>\r\n                <td></td>\r\n            </tr>\r\n " +
                    "           ");
            
            #line 156 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   // One row per extra employee field: Key is the label text and Value is used as
                   // the checkbox value and as the prefix of the element ids "{Value}-visible" and
                   // "{Value}-required".
                   foreach (var entity in Model.VisibleRegistrationAllFields) {

            
            #line default
            #line hidden
            @__output.Write("<tr>\n                <th>\n                    <label>");
            
            #line 158 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      @__output.Write(entity.Key); 

            #line default
            #line hidden
            @__output.Write("</label>\n                </th>\n                <td class=\"checkbox\">\n " +
                    "                   <input type=\"checkbox\" value=\"");
            
            #line 161 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                              @__output.Write(entity.Value);

            #line default
            #line hidden
            @__output.Write("\" id=");
            
            #line 161 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                               // The id is built from the field value so
                                                               // turnOnOffRequiredFieldsEmployeeAdditional can find
                                                               // the matching "-required" box by appending that
                                                               // suffix.
                                                               @__output.Write(entity.Value + "-visible"); 

            #line default
            #line hidden
            // The checked binding to an observable array adds the checkbox value to
            // VisibleEmployeeAdditionalFields when ticked and removes it when cleared; onchange
            // then disables the required box when visibility is turned off.
            @__output.Write("\r\n                        data-bind=\"checked:VisibleEmployeeAdditionalF" +
                    "ields\" \r\n                        onchange=\"turnOnOffRequiredFieldsEmployeeAd" +
                    "ditional(\'");
            
            #line 163 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                         @__output.Write(entity.Value);

            #line default
            #line hidden
            @__output.Write("\',!this.checked)\">\n                </td>\n                <td class=\"checkbo" +
                    "x\">\n                    <input type=\"checkbox\" value=\"");
            
            #line 165 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                              @__output.Write(entity.Value);

            #line default
            #line hidden
            @__output.Write("\" id=");
            
            #line 165 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                @__output.Write(entity.Value + "-required"); 

            #line default
            #line hidden
            // The required box is bound the same way to RequiredFieldsEmployeeAdditional; the
            // third cell stays empty because extra fields have no only-from-list option.
            @__output.Write("\r\n                        data-bind=\"checked:RequiredFieldsEmployeeAdd" +
                    "itional\">\r\n                </td>\r\n                <td class=\"checkbox\"" +
                    "></td>\r\n            </tr>\r\n            ");
            
            #line 169 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   }

            
            #line default
            #line hidden
            // Inherit-indirect-profiles shows only when showInheritProfiles is true, which needs
            // name-based registration and the expanded option together.
            @__output.Write("</table>\r\n\r\n        <table class=\"form-table\">\r\n            <tr data" +
                    "-bind=\"visible: showInheritProfiles\">\r\n                <th>");
            
            #line 173 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.InheritIndirectProfiles));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td class=\"checkbox\">");
            
            #line 174 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                            @__output.Write(Html.CheckBoxFor(m=>m.Config.InheritIndirectProfiles));

            
            #line default
            #line hidden
            // Both hidden inputs receive the text of the two observable arrays through value
            // bindings, so the checkbox selections in the extra-field rows post under the
            // ...CheckFields names.
            @__output.Write("</td>\r\n            </tr>\r\n        </table>\r\n\r\n        <input data-bind" +
                    "=\"value: VisibleEmployeeAdditionalFields\" name=\"VisibleEmployeeAdditionalChec" +
                    "kFields\"\r\n            type=\"hidden\">\r\n        <input data-bind=\"value: Req" +
                    "uiredFieldsEmployeeAdditional\" name=\"RequiredFieldsEmployeeAdditionalCheckFie" +
                    "lds\"\r\n            type=\"hidden\">\r\n    </div>\r\n\r\n    <h1>");
            
            #line 181 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.ProfileActivation);

            #line default
            #line hidden
            @__output.Write("</h1>\r\n\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">" +
                    "\r\n            <tr class=\"first\">\n                <th>");
            
            #line 184 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.ProfileActivationCode));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>\n");
            
            #line 185 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      // In password mode the activation code is shown as a disabled password
                      // input; disabled inputs are not submitted under the HTML rules, so the code
                      // and its message are not posted from this form in that mode.
                      if (ViewData.Model.UsePasswordModeForActivationCode) {

            
            #line default
            #line hidden
            @__output.Write("                    <input disabled type=\"password\" id=\"profile-activatio" +
                    "n-password-code\" name=\"Config.ProfileActivationCode\" data-bind=\"value: profi" +
                    "leActivationCode\">\n");
            
            #line 187 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      } else {
                        
            
            #line default
            #line hidden
            // Outside password mode the code is an editable text input bound to
            // profileActivationCode, posting as Config.ProfileActivationCode.
            @__output.Write("                    <input type=\"text\" id=\"profile-activation-code\" na" +
                    "me=\"Config.ProfileActivationCode\" data-bind=\"value: profileActivationCode\">\n" +
                    "");
            
            #line 189 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      } 

            
            #line default
            #line hidden
            @__output.Write("            </td>\r\n            </tr>\r\n            <tr>\n                <th>");
            
            #line 193 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.ProfileActivationCodeMessage));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>\r\n");
            
            #line 195 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      if (ViewData.Model.UsePasswordModeForActivationCode) {

            
            #line default
            #line hidden
            @__output.Write("                    <input disabled type=\"text\" id=\"profile-activation-" +
                    "code-message-diabled\" name=\"Config.ProfileActivationCodeMessage\" data-bind=\"v" +
                    "alue: profileActivationCodeMessage\">\r\n");
            
            #line 197 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      } else {

            
            #line default
            #line hidden
            @__output.Write("                    <input type=\"text\" id=\"profile-activation-code-mes" +
                    "sage\" name=\"Config.ProfileActivationCodeMessage\" data-bind=\"value: profileAct" +
                    "ivationCodeMessage\">                    \r\n");
            
            #line 199 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                      } 

            
            #line default
            #line hidden
            @__output.Write("            </td>\r\n            </tr>\r\n            ");
            
            #line 203 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // The auto-generation checkbox row is written only outside password mode; its css
               // binding adds "last" while auto-generation is off, since the period row after it
               // is then hidden.
               if (!ViewData.Model.UsePasswordModeForActivationCode) { 

            
            #line default
            #line hidden
            @__output.Write("<tr data-bind=\"css: { last: autoGeneratedIsCheck()==false}\">\r\n              " +
                    "      <th>");
            
            #line 204 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   @__output.Write(Html.LabelFor(m => m.IsProfileActivationCodeAutoGenerated));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                    <td class=\"checkbox\">\r\n                       " +
                    " ");
            
            #line 206 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   @__output.Write(Html.CheckBoxFor(m => m.IsProfileActivationCodeAutoGenerated,
                                            new { id = "checkbox-profile-activation-code-auto-generated", data_bind = "checked: autoGeneratedIsCheck" }));

            
            #line default
            #line hidden
            @__output.Write("\r\n                    </td>\r\n                </tr>\r\n            ");
            
            #line 209 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               } 

            
            #line default
            #line hidden
            
            #line 210 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               if (!ViewData.Model.UsePasswordModeForActivationCode) { 

            
            #line default
            #line hidden
            @__output.Write("<tr class=\"last\" style=\"display: none\" data-bind=\"visible: autoGeneratedI" +
                    "sCheck\">\r\n                    <th>");
            
            #line 213 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   @__output.Write(Html.LabelFor(m => m.ProfileActivationCodePeriod));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                    <td>\r\n                        <input ty" +
                    "pe=\"text\" id=\"profile-activation-code-timeout\" name=\"ProfileActivationCodePe" +
                    "riod\" data-bind=\"value: profileActivationCodePeriod\">\r\n                   " +
                    " </td>\r\n                </tr>\r\n            ");
            
            #line 217 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               } 

            
            #line default
            #line hidden
            @__output.Write("</table>\r\n    </div>\r\n\r\n    <h1>");
            
            #line 220 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.InterfaceLanguage);

            #line default
            #line hidden
            @__output.Write("</h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">\r\n  " +
                    "          <tr class=\"first last\">\n                <th>");
            
            #line 222 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               @__output.Write(Html.LabelFor(m => m.Config.UILocale));

            #line default
            #line hidden
            @__output.Write("</th>\r\n                <td>");
            
            #line 223 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                 // The interface language drop-down takes its options from Model.AllowedLocales
                 // and its selection from Config.UILocale.
                 @__output.Write(Html.DropDownListFor(m => m.Config.UILocale,
                                                          Model.AllowedLocales));

            
            #line default
            #line hidden
            @__output.Write("</td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <h1>");
            
            #line 227 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.DefaultGroup);

            #line default
            #line hidden
            // The default-group table carries a disabled attribute while pre-registration is
            // active, as the default group is used by the other registration types; save reads its
            // selection only outside pre-registration.
            @__output.Write("</h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table\" data" +
                    "-bind=\"attr: {disabled: isPreRegistration()}\">\r\n            <tr class=\"last\"" +
                    ">\r\n                <td>\r\n                    ");
            
            #line 230 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // The tree id "scrolling-group-default" is used later by the script to load items
               // and read the selection; checkboxes are off, and save takes only the first
               // selected node.
               Html.VirtualScrolling(new ScrollingOptions
                                                      {
                                                          Id = "scrolling-group-default",
                                                          ScrollingContainerClasses = "auth-group-tree-display",
                                                          ScrollingContainerStyle = "width: 100%",
                                                          Search = true,
                                                          Checkboxes = false,
                                                          Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                                                      });

            
            #line default
            #line hidden
            @__output.Write("            </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n\r" +
                    "\n    <h1>");
            
            #line 238 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.AccessToExam);

            #line default
            #line hidden
            // The access-type table has the remove-disabled class so save can strip its disabled
            // attribute before submitting; otherwise outside pre-registration the ExamAccessType
            // radios could be left out of the post.
            @__output.Write("</h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table remove" +
                    "-disabled\" data-bind=\"attr: {disabled: !isPreRegistration()}\">\r\n            " +
                    "<tr>\n                <th style=\"width: 1px;\" class=\"checkbox\">\r\n            " +
                    "        <input id=\"by-group\" type=\"radio\" name=\"ExamAccessType\" value=\"Group" +
                    "\" \r\n                        data-bind=\"checked: examAccessType\"/>\r\n        " +
                    "        </th>\n                <td >\r\n                    <label for=\"by-group" +
                    "\">");
            
            #line 244 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.Groups);

            #line default
            #line hidden
            @__output.Write("</label>\r\n                </td>\r\n            </tr>\r\n            <tr clas" +
                    "s=\"last\">\n                <th style=\"width: 1px;\" class=\"checkbox\">\r\n        " +
                    "            <input id=\"by-study-flow\" type=\"radio\" name=\"ExamAccessType\" value=" +
                    "\"StudyFlow\"\r\n                        data-bind=\"checked: examAccessType\"/>\r\n " +
                    "               </th>\n                <td>\r\n                    <label for=\"b" +
                    "y-study-flow\">");
            
            #line 249 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.StudyFlows);

            #line default
            #line hidden
            // The exam-period groups block shows when access is by group or registration is
            // name-based, so name-based registration always offers groups even if study flows are
            // selected.
            @__output.Write("</label>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n  " +
                    "  </div>\r\n\r\n    <div data-bind=\"visible: byGroup() || fioRegistration()\">\r\n  " +
                    "      <h1>");
            
            #line 252 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.ExamPeriodGroups);

            #line default
            #line hidden
            @__output.Write("</h1>\r\n        <div class=\"block\">\r\n            <table class=\"form-table" +
                    "\" data-bind=\"attr: {disabled: !isPreRegistration() && !fioRegistration()}\">\r\n\r" +
                    "\n                ");
            
            #line 256 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                        {
                            // The queue is only tested for emptiness: with no Groups the header
                            // row gets "first last", otherwise "first".
                            var checkboxQueue = new Queue<SelectListItem>(ViewData.Model.Groups);
                        
            
            #line default
            #line hidden
            @__output.Write("<tr class=\"");
            
            #line 257 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                        @__output.Write(checkboxQueue.Any() ? "first" : "first last");

            #line default
            #line hidden
            @__output.Write("\">\r\n                    <th class=\"bold\">\r\n                        <label st" +
                    "yle=\"font-weight: bold\" for=\"checkbox-config-group\">\r\n                     " +
                    "       ");
            
            #line 260 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                       @__output.Write(Calvanex.I18N.Domain.Config.DetermineGroupsByExamPeriod);

            #line default
            #line hidden
            @__output.Write("\r\n                        </label>\r\n                    </th>\r\n         " +
                    "           <td class=\"checkbox\">\r\n                       ");
            
            #line 269 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                  // Checking this box means groups come from the exam period, so handleGroupChange
                  // disables the exam-group tree search; the box itself is disabled unless
                  // pre-registration or name-based registration is active.
                  @__output.Write(Html.CheckBoxFor(m => m.Config.DetermineGroupsByExamPeriod, new { id = "checkbox-config-group", data_bind = "disable: !isPreRegistration() && !fioRegistration() , checked: configGroupIsCheck", onchange="handleGroupChange(this)"}));

            
            #line default
            #line hidden
            @__output.Write("\r\n                    </td>\r\n                </tr>\r\n           " +
                    "     <table class=\"form-table\" data-bind=\"attr: {disabled: disableExamGroups()" +
                    " }\">\n                        <tr class=\"last\">\r\n                         " +
                    "   <td colspan=\"2\">\r\n                            ");
            
            #line 272 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                       // Unlike the default-group tree, this one has buttons and allows several
                       // groups; save collects the id of every selected node.
                       Html.VirtualScrolling(new ScrollingOptions
                                                                      {
                                                                          Id = "scrolling-groups-exam",
                                                                          ScrollingContainerClasses = "auth-group-tree-display",
                                                                          ScrollingContainerStyle = "width: 100%",
                                                                          Search = true,
                                                                          Buttons = true,
                                                                          Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                                                                      });

            
            #line default
            #line hidden
            @__output.Write("</td>\r\n                        </tr>\r\n                    </table>\r\n     " +
                    "           ");
            
            #line 281 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                }

            
            #line default
            #line hidden
            // Study flows show only for study-flow access outside name-based registration, and the
            // table is disabled outside pre-registration.
            @__output.Write("</table>\r\n        </div>\r\n    </div>\r\n    <div data-bind=\"visible: byS" +
                    "tudyFlow() && !fioRegistration()\">\r\n        <h1>");
            
            #line 285 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
            @__output.Write(Calvanex.I18N.Calvanex.AuthSettings.ExamPeriodStudyFlows);

            #line default
            #line hidden
            @__output.Write("</h1>\r\n        <div class=\"block\">\r\n            <table class=\"form-table" +
                    "\" data-bind=\"attr: {disabled: !isPreRegistration()}\">\r\n\r\n                ");
            
            #line 289 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                        {
                            // As with groups, only emptiness of StudyFlows matters, choosing
                            // between "first" and "first last" for the header row.
                            var checkboxQueue = new Queue<SelectListItem>(ViewData.Model.StudyFlows);
                        
            
            #line default
            #line hidden
            @__output.Write("<tr class=\"");
            
            #line 290 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                        @__output.Write(checkboxQueue.Any() ? "first" : "first last");

            #line default
            #line hidden
            @__output.Write("\">\r\n                    <th class=\"bold\">\r\n                        <label st" +
                    "yle=\"font-weight: bold\" for=\"checkbox-config-study-flow\">\r\n                 " +
                    "           ");
            
            #line 293 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                       @__output.Write(Calvanex.I18N.Domain.Config.DetermineStudyFlowsByExamPeriod);

            #line default
            #line hidden
            @__output.Write("\r\n                        </label>\r\n                    </th>\r\n         " +
                    "           <td class=\"checkbox\">\r\n                       ");
            
            #line 302 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                  // Checking the box disables the study-flow tree search through
                  // handleStudyFlowChange, mirroring the group checkbox, but it is enabled only in
                  // pre-registration.
                  @__output.Write(Html.CheckBoxFor(m => m.Config.DetermineStudyFlowsByExamPeriod, new { id = "checkbox-config-study-flow", data_bind = "disable: !isPreRegistration(), checked: configStudyFlowIsCheck", onchange="handleStudyFlowChange(this)"}));

            
            #line default
            #line hidden
            @__output.Write("\r\n                    </td>\r\n                </tr>\r\n           " +
                    "     <table class=\"form-table\" data-bind=\"attr: {disabled: disableExamStudyFlo" +
                    "ws() }\">\n                        <tr class=\"last\">\r\n                         " +
                    "   <td colspan=\"2\">\r\n                            <div style=\"width: 100%\" c" +
                    "lass=\"auth-group-tree-display\">\r\n                                <virtual-s" +
                    "croll id=\"virtual-scroll-exam-study-flows\" search=\"true\" level-button=\"false\"" +
                    " buttons=\"true\" locale=\"");
            
            #line 306 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                                                                                           // The study-flow tree is written as a virtual-scroll
                                                                                                                                           // element directly, receiving the current UI culture
                                                                                                                                           // name as its locale attribute.
                                                                                                                                           @__output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);

            #line default
            #line hidden
            @__output.Write("\"></virtual-scroll>\r\n                            </div>\r\n                  " +
                    "      </td>\r\n                        </tr>\r\n                    </table>\r\n " +
                    "               ");
            
            #line 310 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                }            

            
            #line default
            #line hidden
            // The unnamed inputs hold the seed id lists for the tree requests and are not posted;
            // the "-selected" inputs have names and are filled by save, so they carry the chosen
            // ids to the server.
            @__output.Write("</table>\r\n        </div>\r\n    </div>\r\n\r\n    <input id=\"exam-groups\" hi" +
                    "dden />\r\n    <input id=\"exam-groups-selected\" hidden name=\"ExamGroupsSelecte" +
                    "d\" />\r\n    <input id=\"config-group\" hidden />\r\n    <input id=\"config-group-" +
                    "selected\" hidden name=\"ConfigGroupSelected\" />\r\n    <input id=\"exam-study-f" +
                    "lows\" hidden />\r\n    <input id=\"exam-study-flows-selected\" hidden name=\"Exa" +
                    "mStudyFlowsSelected\" />\r\n    ");
            
            #line 317 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
// Allowed companies are kept as ids joined by '#'; the dialog's choose button rewrites this value
// and the counter is computed from it.
@__output.Write(Html.Hidden("Config.AllowedCompaniesWhenRegistration", Model.Config.AllowedCompaniesWhenRegistration, new { @id = "allowed-companies" }));

            #line default
            #line hidden
            @__output.Write("\r\n\r\n    <script>\r\n        $(function () {\r\n            ");
            
            #line 320 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               // A success or error notice is queued only when SaveSuccess compares equal to true
               // or false; otherwise no message script is written.
               if (Model.SaveSuccess == true)
               { 
                   

            
            #line default
            #line hidden
            @__output.Write("\r\n                $.Calvanex.showNewSuccess(");
            
            #line 323 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                  // JavaScriptStringEncode with the second argument true escapes
                                  // the message and wraps it in double quotes, producing a valid
                                  // JavaScript string literal.
                                  @__output.Write(HttpUtility.JavaScriptStringEncode(Model.SaveMessage, true));

            #line default
            #line hidden
            @__output.Write(", null, true);\r\n            \r\n            ");
            
            #line 325 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               }
               else if (Model.SaveSuccess == false)
               {
                   
            
            #line default
            #line hidden
            @__output.Write("\r\n                $.Calvanex.showNewError(");
            
            #line 328 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                 @__output.Write(HttpUtility.JavaScriptStringEncode(Model.SaveMessage, true));

            #line default
            #line hidden
            @__output.Write(", null, true);\r\n            ");
            
            #line 329 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               }

               // On page load each extra field's required box is set disabled or enabled to match
               // whether the field appears in the visible-fields JSON.
               foreach (var entity in Model.VisibleRegistrationAllFields) {

            
            #line default
            #line hidden
            @__output.Write("\r\n            turnOnOffRequiredFieldsEmployeeAdditional(\'");
            
            #line 332 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                @__output.Write(entity.Value);

            #line default
            #line hidden
            @__output.Write("\',\r\n            !(\'");
            
            #line 333 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
          // C# writes True or False, which the script compares with 'True' and negates; for
          // example, a field value found in the JSON gives !('True' == 'True'), so the required
          // box is enabled. The test looks for the value's text inside the JSON text.
          @__output.Write(!string.IsNullOrEmpty(Model.Config.VisibleEmployeeAdditionalFieldsJSON)? Model.Config.VisibleEmployeeAdditionalFieldsJSON.Contains(entity.Value) : false);

            #line default
            #line hidden
            @__output.Write("\' == \'True\'))\r\n            ");
            
            #line 334 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
               }

            
            #line default
            #line hidden
            // The save button triggers the view model's save function through a click binding, not
            // an ordinary submit.
            @__output.Write("\n        })\r\n    </script>\r\n    \r\n    <div class=\"button-float-container" +
                    "\" style=\"z-index: 1001;\">\r\n        <button id=\"save-mode\" data-bind=\"click:" +
                    " save\">");
            
            #line 338 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
          @__output.Write(Calvanex.I18N.PlatformShared.Save);

            #line default
            #line hidden
            // The company picker is a dialog around a virtual-scroll tree; it starts closed and is
            // opened by openCompanySelectWindow.
            @__output.Write("</button>\r\n    </div>\r\n</div>\n\n\n\r\n<!-- Angular Virtual Scroll -->\r\n<div " +
                    "id=\"virtual-scroll-company-container\" class=\"angular-virtual-scroll-wrapper\">" +
                    "\r\n    <calvanex-virtual-scroll\r\n        id=\"virtual-scroll-company\"\r\n        wi" +
                    "th-disabled-selection=\"false\"\r\n        with-disabled-selection-style=\"false\"" +
                    "\r\n        use-levels=\"false\"\r\n        scroll-top-offset=\"80\">\r\n    </calvanex" +
                    "-virtual-scroll>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n    var showSe" +
                    "lected = false;\r\n    $(function () {\r\n        $(\'#virtual-scroll-company-cont" +
                    "ainer\').olimpdialog({\r\n            autoOpen: false,\r\n            title: \'");
            
            #line 353 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
              @__output.Write(Calvanex.I18N.Calvanex.Company.TitleTreeDialog);

            #line default
            #line hidden
            @__output.Write("\',\r\n            resizable: false,\r\n            modal: true,\r\n            can" +
                    "Maximize: true,\r\n            alternativeView: true,\r\n            buttons: {\r" +
                    "\n                \'");
            
            #line 357 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
              @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

            #line default
            #line hidden
            // The choose button joins the selected node ids with '#' into the allowed-companies
            // input and sets the counter; for ids 4, 8 and 15 the value becomes "4#8#15" and the
            // counter shows 3.
            @__output.Write("\': function () {\r\n                    var companyIds = $(\'#virtual-scroll" +
                    "-company\')[0].selectedNodes.map(function (el) {\r\n                        retu" +
                    "rn el.id;\r\n                    });\r\n\r\n                    $(\"#allowed-compani" +
                    "es\").val(companyIds.join(\'#\').trim());\r\n                    $(\'#companyCount" +
                    "er\').text(companyIds.length);\r\n                    $(this).olimpdialog(\'close\');" +
                    "\r\n                },\r\n                \'");
            
            #line 365 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
              @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            #line default
            #line hidden
            @__output.Write("\': {\r\n                    text: \'");
            
            #line 366 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                     @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

            #line default
            #line hidden
            // On open the dialog loads companies through getCompany and centres itself; on close
            // it clears the tree's show-selected flag. The counter is started from the hidden
            // value, and an empty value gives 0 rather than the 1 that splitting "" would produce.
            @__output.Write("\',\r\n                    id: \'cancel-button\',\r\n                    click: " +
                    "function () {\r\n                        $(this).olimpdialog(\'close\');\r\n     " +
                    "               }\r\n                }\r\n            },\r\n            onOpen: fu" +
                    "nction (event) {\r\n                var dialog = event.uiDialog[0];\r\n         " +
                    "       var spinerContainer = $(\'#virtual-scroll-company-container\');\r\n        " +
                    "        $.Calvanex.showAbsoluteSpinner(spinerContainer);                \r\n        " +
                    "        getCompany();\r\n                $.Calvanex.hideAbsoluteSpinner(spinerContai" +
                    "ner);\r\n                $(dialog).position({ my: \"center center\", at: \"center " +
                    "center\", of: window });\r\n                saveDialogTop = $(dialog).css(\'top\');" +
                    "\r\n            },\r\n            onClose: function (event) {\r\n                var c" +
                    "ompanyView = $(\"#virtual-scroll-company\")[0];\r\n                companyView.show" +
                    "SelectedFlag = false;\r\n            }\r\n        });\r\n\r\n        $(\'#companyCounte" +
                    "r\').text($(\"#allowed-companies\").val().length > 0 ? $(\"#allowed-companies\").va" +
                    "l().split(\'#\').length : 0);\r\n        $(\"#save-mode\").olimpbutton();\r\n        $(" +
                    "\"#exam-groups\").val(\"");
            
            #line 391 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
// These three writes move the comma-joined lists built at the top of the method into the seed
// inputs that the POST requests below read.
@__output.Write(groupsAll);

            #line default
            #line hidden
            @__output.Write("\");\r\n        $(\"#config-group\").val(\"");
            
            #line 392 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(groupSelect);

            #line default
            #line hidden
            @__output.Write("\");\r\n        $(\"#exam-study-flows\").val(\"");
            
            #line 393 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
@__output.Write(studyFlowsAll);

            #line default
            #line hidden
            // Each tree is filled from a POST whose data is the matching seed list, then fires
            // afterDefaultDataLoaded. The delegated handlers are attached afterwards in the same
            // function but still catch the event, as the response callbacks run later, and they
            // disable the search inputs when the exam-period checkbox is ticked or the
            // registration type is not pre-registration.
            @__output.Write("\");\r\n\r\n        var cf_params = {\r\n            data: $(\'#config-group" +
                    "\').val()\r\n        };\r\n\r\n        $.post(\'/Admin/GroupsTreeData/GetScrollExa" +
                    "mGroupsAssignedToCurrentSystemUser\', cf_params, function (json) {\r\n            " +
                    "var defaultGroups = $(\"#scrolling-group-default\")[0];\r\n            defaultGr" +
                    "oups.items = json;\r\n            $(\'#scrolling-group-default\').trigger(\'afterDe" +
                    "faultDataLoaded\');\r\n        });\r\n\r\n        var sl_params = {\r\n            dat" +
                    "a: $(\'#exam-groups\').val()\r\n        };\r\n\r\n        $.post(\'/Admin/GroupsTree" +
                    "Data/GetScrollExamGroupsAssignedToCurrentSystemUser\', sl_params, function (json" +
                    ") {\r\n            var examGroups = $(\"#scrolling-groups-exam\")[0];\r\n            " +
                    "examGroups.items = json;\r\n            $(\'#scrolling-groups-exam\').trigger(\'after" +
                    "DefaultDataLoaded\');\r\n        });\r\n\r\n        $(document).on(\'afterDefaultData" +
                    "Loaded\', \'#scrolling-groups-exam\', function () {\r\n            if ($(\'#checkbox" +
                    "-config-group\')[0].checked === true || $(\'#Config_RegistrationType\').val() != " +
                    "\"PreRegistration\") {\r\n                disableExamGroups();\r\n            }\r\n   " +
                    "     });\r\n        $(document).on(\'afterDefaultDataLoaded\', \'#scrolling-group-de" +
                    "fault\', function () {\r\n            if ($(\'#Config_RegistrationType\').val() ==" +
                    "= \"PreRegistration\") {\r\n                disableDefaultGroup();\r\n            }\r" +
                    "\n        });\r\n\r\n        var sf2_params = {\r\n            data: $(\'#exam-study-" +
                    "flows\').val()\r\n        };\r\n\r\n        $.post(\'/Admin/GroupsTreeData/GetScrollS" +
                    "tudyFlowsAssignedToCurrentSystemUser\', sf2_params, function (json) {\r\n          " +
                    "  var examStudyFlows = $(\"#virtual-scroll-exam-study-flows\")[0];\r\n            e" +
                    "xamStudyFlows.items = json;\r\n            $(\'#virtual-scroll-exam-study-flows\').tr" +
                    "igger(\'afterDefaultDataLoaded\');\r\n        });\r\n\r\n        $(document).on(\'afterD" +
                    "efaultDataLoaded\', \'#virtual-scroll-exam-study-flows\', function () {\r\n          " +
                    "  if ($(\'#checkbox-config-study-flow\')[0].checked === true || $(\'#Config_Registr" +
                    "ationType\').val() != \"PreRegistration\") {\r\n                disableExamStudyFlows" +
                    "();\r\n            }\r\n        });\r\n\r\n        var regType = (\"");
            
            #line 496 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   // The expanded name-based type is folded into "ByFullName" for the drop-down,
                   // so "ByFullNameExpanded" becomes "ByFullName" and any other value passes
                   // through unchanged; the expanded part is kept separately in
                   // isExpandedRegistration.
                   @__output.Write(Model.Config.RegistrationType);

            #line default
            #line hidden
            @__output.Write("\" === \"ByFullNameExpanded\")\r\n            ? \"ByFullName\"\r\n            : \"" +
                    "");
            
            #line 498 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
           @__output.Write(Model.Config.RegistrationType);

            #line default
            #line hidden
            // The numeric extender rounds to the given precision and clamps to the range. With
            // precision 0 and range 1 to 365, "2.6" becomes 3, "400" becomes 365, and "abc" counts
            // as 0 and is raised to 1. When the rounded value equals the current one but the raw
            // text differs, subscribers are notified so the input shows the cleaned value again;
            // result(target()) puts the starting value through the same rules.
            @__output.Write("\";\r\n\r\n        // Производит валидацию числа по указанным настройкам:\r\n  " +
                    "      // settings: {precision: number, range: {max: number, min: number}}\r\n    " +
                    "    ko.extenders.numeric = function (target, settings) {\r\n            var resu" +
                    "lt = ko.computed({\r\n                read: target,\r\n                write: functi" +
                    "on (newValue) {\r\n                    var current = target(),\r\n                    " +
                    "    roundingMultiplier = Math.pow(10, settings.precision),\r\n                  " +
                    "      newValueAsNum = isNaN(newValue) ? 0 : +newValue,\r\n                      " +
                    "  valueToWrite = Math.round(newValueAsNum * roundingMultiplier) / roundingMultip" +
                    "lier;\r\n\r\n                    if (settings.range && (valueToWrite < settings.range" +
                    ".min))\r\n                        valueToWrite = settings.range.min;\r\n\r\n             " +
                    "       if (settings.range && (valueToWrite > settings.range.max))\r\n               " +
                    "         valueToWrite = settings.range.max;\r\n\r\n                    if (valueToW" +
                    "rite !== current) {\r\n                        target(valueToWrite);\r\n              " +
                    "      } else {\r\n                        if (newValue !== current) {\r\n         " +
                    "                   target.notifySubscribers(valueToWrite);\r\n                    " +
                    "     }\r\n                    }\r\n                }\r\n            }).extend({ not" +
                    "ify: \'always\' });\r\n\r\n            result(target());\r\n\r\n            return resul" +
                    "t;\r\n        };\r\n\r\n        var viewModel = {\r\n            authType: ko.observab" +
                    "le(),\r\n            loginType: ko.observable(\'");
            
            #line 531 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                  // Login type and, further on, exam access type are written as
                                  // raw text inside quotes, while the activation code and its
                                  // message pass through JavaScriptStringEncode first.
                                  @__output.Write(Model.Config.LoginType);

            #line default
            #line hidden
            @__output.Write("\'),\r\n            currentAuthType: ko.observable(),\r\n            registra" +
                    "tionType: ko.observable(regType),\r\n            profileActivationCode: ko.obser" +
                    "vable(\'");
            
            #line 534 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                          @__output.Write(HttpUtility.JavaScriptStringEncode(Model.Config.ProfileActivationCode));

            #line default
            #line hidden
            @__output.Write("\'),\r\n            profileActivationCodeMessage: ko.observable(\'");
            
            #line 535 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                 @__output.Write(HttpUtility.JavaScriptStringEncode(Model.Config.ProfileActivationCodeMessage));

            #line default
            #line hidden
            @__output.Write("\'),\r\n            profileActivationCodePeriod: ko.observable(\'");
            
            #line 536 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                 @__output.Write(ViewData.Model.ProfileActivationCodePeriod);

            #line default
            #line hidden
            @__output.Write("\').extend({ numeric: { precision: 0, range: { max: 365, min: 1 } } }),\r\n  " +
                    "          autoGeneratedIsCheck: ko.observable(");
            
            #line 537 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                            // Booleans are written as lowercase true or false to
                                            // form JavaScript literals, either by the conditional
                                            // or by ToString().ToLower(), because C# prints True
                                            // and False.
                                            @__output.Write(!ViewData.Model.IsProfileActivationCodeAutoGenerated ? "false" : "true");

            #line default
            #line hidden
            @__output.Write("),\r\n            isExpandedRegistration: ko.observable(");
            
            #line 538 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                        @__output.Write(ViewData.Model.ExpandedRegistration.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            examAccessType: ko.observable(\'");
            
            #line 539 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                    @__output.Write(Model.Config.ExamAccessType);

            #line default
            #line hidden
            @__output.Write("\'),\r\n            VisibleAppointmentField: ko.observable(");
            
            #line 540 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                               @__output.Write(Model.Config.VisibleAppointmentField.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            VisibleSnilsField: ko.observable(");
            
            #line 541 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                          @__output.Write(Model.Config.VisibleSnilsField.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            VisibleNumberField: ko.observable(");
            
            #line 542 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                           @__output.Write(Model.Config.VisibleNumberField.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            VisibleCompanyField: ko.observable(");
            
            #line 543 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                            @__output.Write(Model.Config.VisibleCompanyField.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            VisiblePlacementField: ko.observable(");
            
            #line 544 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                              @__output.Write(Model.Config.VisiblePlacementField.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldAppointment: ko.observable(");
            
            #line 545 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                     @__output.Write(Model.Config.RequiredFieldAppointment.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldSnils: ko.observable(");
            
            #line 546 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                           @__output.Write(Model.Config.RequiredFieldSnils.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldNumber: ko.observable(");
            
            #line 547 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                            @__output.Write(Model.Config.RequiredFieldNumber.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldCompany: ko.observable(");
            
            #line 548 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                             @__output.Write(Model.Config.RequiredFieldCompany.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldPlacement: ko.observable(");
            
            #line 549 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                               @__output.Write(Model.Config.RequiredFieldPlacement.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            OnlyFromListAppointment: ko.observable(");
            
            #line 550 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                 @__output.Write(Model.Config.OnlyFromListAppointment.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            OnlyFromListCompany: ko.observable(");
            
            #line 551 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                @__output.Write(Model.Config.OnlyFromListCompany.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            OnlyFromListPlacement: ko.observable(");
            
            #line 552 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                  @__output.Write(Model.Config.OnlyFromListPlacement.ToString().ToLower());

            #line default
            #line hidden
            @__output.Write("),\r\n            configGroupIsCheck: ko.observable(");
            
            #line 553 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                            @__output.Write(!determineGroupsByExamPeriod ? "false" : "true");

            #line default
            #line hidden
            @__output.Write("),\r\n            configStudyFlowIsCheck: ko.observable(");
            
            #line 554 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                              @__output.Write(!determineStudyFlowsByExamPeriod ? "false" : "true");

            #line default
            #line hidden
            @__output.Write("),\r\n            VisibleEmployeeAdditionalFields: ko.observableArray(");
            
            #line 555 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                           // The visible and required extra-field lists are
                                                           // written as raw JSON arrays, giving the observable
                                                           // arrays that the extra-field checkboxes bind to.
                                                           @__output.Write(Model.Config.VisibleEmployeeAdditionalFieldsJSON);

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredFieldsEmployeeAdditional: ko.observableArray(");
            
            #line 556 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                                @__output.Write(Model.Config.RequiredFieldsEmployeeAdditionalJSON);

            #line default
            #line hidden
            @__output.Write("),\r\n            RequiredRegistrationForPreparation: ko.observable(");
            
            #line 557 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                                                            @__output.Write(Model.Config.RequiredRegistrationForPreparation.ToString().ToLower());

            #line default
            #line hidden
            // For pre-registration, save copies selected tree ids into the exam groups or exam
            // study flows inputs when that access mode is on and its exam-period box is unchecked,
            // then clears the default group. Otherwise it sends the first selected default group,
            // or an empty string, and clears both exam lists. It then removes disabled from the
            // remove-disabled tables and submits the mode-registrations-form element.
            @__output.Write("),\r\n            setCurrentAuthType: function (type) {\r\n                this" +
                    ".currentAuthType(type);\r\n                this.authType(type);\r\n            },\r" +
                    "\n            save: function () {\r\n                if (this.registrationType() " +
                    "=== \"PreRegistration\") {\r\n                    if (!this.configGroupIsCheck() " +
                    "&& this.byGroup()) {\r\n                        var examGroups = $(\"#scrolling-grou" +
                    "ps-exam\")[0];\r\n                        var selected = examGroups.selected;\r\n  " +
                    "                      var eGroups = [];\r\n                        for (var i = " +
                    "0; i < selected.length; i++) {\r\n                            eGroups.push(selecte" +
                    "d[i].id);\r\n                        }\r\n                        $(\"#exam-groups-sele" +
                    "cted\").val(eGroups);\r\n                        $(\"#config-group-selected\").val(" +
                    "\'\');\r\n                    }\r\n                    if (!this.configStudyFlowIsChec" +
                    "k() && this.byStudyFlow()) {\r\n                        var examStudyFlows = $(\"#vi" +
                    "rtual-scroll-exam-study-flows\")[0];\r\n                        var selectedFlows =" +
                    " examStudyFlows.selected;\r\n                        var eFlows = [];\r\n            " +
                    "            for (var i = 0; i < selectedFlows.length; i++) {\r\n                   " +
                    "         eFlows.push(selectedFlows[i].id);\r\n                        }\r\n           " +
                    "             $(\"#exam-study-flows-selected\").val(eFlows);\r\n                    }" +
                    "\r\n                    $(\"#config-group-selected\").val(\'\');\r\n                }\r" +
                    "\n                else {\r\n                    var defaultGroup = $(\"#scrolling-gr" +
                    "oup-default\")[0];\r\n                    var selected = defaultGroup.selected;\r\n" +
                    "\r\n                    if (selected && selected.length > 0) {\r\n                  " +
                    "      $(\"#config-group-selected\").val(selected[0].id);\r\n                    }\r" +
                    "\n                    else {\r\n                        $(\"#config-group-selected\"" +
                    ").val(\'\');\r\n                    }\r\n                    \r\n                    $(" +
                    "\"#exam-groups-selected\").val(\'\');\r\n                    $(\"#exam-study-flows-se" +
                    "lected\").val(\'\');\r\n                }\r\n                var form = $(\"#mode-regis" +
                    "trations-form\");\r\n                $(\'.remove-disabled\').removeAttr(\'disabled\');" +
                    "\r\n                form.submit();\r\n            }\r\n        };\r\n\r\n        handleOn" +
                    "lyFromListCompanyChange(viewModel.OnlyFromListCompany());\r\n\r\n        viewModel." +
                    "isPreRegistration = ko.computed(function () {\r\n            if (\"");
            
            #line 585 "..\..\Views\ModeRegistrations\ModeRegistrationForm.ascx"
                   // The InternetVersion flag is printed as True or False and lowercased in the
                   // script, so when it is True isPreRegistration stays true whatever the
                   // drop-down value.
                   @__output.Write(Model.InternetVersion);

            #line default
            #line hidden
            // The computed values chain together: fioRegistration is neither pre-registration nor
            // anonymous, showInheritProfiles needs fioRegistration plus expanded registration, and
            // the tree-disable flags combine pre-registration with the exam-period checkboxes.
            // Bindings apply only inside the moderegistrationform element, after which the selects
            // become comboboxes and hide-elements is removed. For the company dialog on a desktop,
            // a 1000 by 900 window gives min(990, 860) = 860 by min(890, 768) = 768, a 1400 by
            // 1100 window gives 1288 by 828, and a mobile device uses the full window.
            @__output.Write("\".toLowerCase() === \"true\")\r\n                return true;\r\n            ret" +
                    "urn this.registrationType() === \"PreRegistration\";\r\n        }, viewModel);\r\n" +
                    "\r\n        viewModel.isAnonymous = ko.computed(function () {\r\n            return" +
                    " this.registrationType() === \"Anonymous\";\r\n        }, viewModel);\r\n\r\n        v" +
                    "iewModel.firstRowClass = ko.computed(function () {\r\n            return !this.is" +
                    "Anonymous() ? \"first\" : \"first last\";\r\n        }, viewModel);\r\n\r\n        vie" +
                    "wModel.fioRegistration = ko.computed(function () {\r\n            var isAnonymous" +
                    " = this.isAnonymous();\r\n\r\n            return !this.isPreRegistration() && !isAnon" +
                    "ymous;\r\n        }, viewModel);\r\n\r\n        viewModel.showInheritProfiles = ko.com" +
                    "puted(function () {\r\n            var isExpanded = this.isExpandedRegistration();" +
                    "\r\n\r\n            return this.fioRegistration() && isExpanded;\r\n        }, viewMod" +
                    "el);\r\n\r\n        viewModel.isExpandedRegistrationClass = ko.computed(function () " +
                    "{\r\n            return this.isExpandedRegistration() ? \"\" : \"last\";\r\n        }, " +
                    "viewModel);\r\n\r\n        viewModel.currentIsIntegrated = ko.computed(function () {" +
                    "\r\n            return this.currentAuthType() === \"integrated\";\r\n        }, view" +
                    "Model);\r\n\r\n        viewModel.isPassworgLoginType = ko.computed(function () {\r\n" +
                    "            return this.loginType() === \"Password\";\r\n        }, viewModel);\r\n" +
                    "\r\n        viewModel.isExpandedAuthMethod = ko.computed(function () {\r\n         " +
                    "   return this.isPreRegistration() && this.isPassworgLoginType();\r\n        }, v" +
                    "iewModel);\r\n\r\n        viewModel.lastRowClass = ko.computed(function () {\r\n    " +
                    "        return \"last\";\r\n        }, viewModel);\r\n\r\n        viewModel.disableEx" +
                    "amGroups = ko.computed(function () {\r\n            return !this.isPreRegistration" +
                    "() || this.configGroupIsCheck();\r\n        }, viewModel);\r\n\r\n        viewModel." +
                    "disableExamStudyFlows = ko.computed(function () {\r\n            return !this.isPre" +
                    "Registration() || this.configStudyFlowIsCheck();\r\n        }, viewModel);\r\n\r\n  " +
                    "      viewModel.byGroup = ko.computed(function () {\r\n            return this.exa" +
                    "mAccessType() === \'Group\'\r\n        }, viewModel);\r\n\r\n        viewModel.byStudy" +
                    "Flow = ko.computed(function () {\r\n            return this.examAccessType() === \'" +
                    "StudyFlow\'\r\n        }, viewModel);\r\n\r\n        ko.applyBindings(viewModel, $(\"#mo" +
                    "deregistrationform\")[0]);\r\n\r\n        $(\"select\").combobox();\r\n\r\n        $(\'.h" +
                    "ide-elements\').removeClass(\'hide-elements\');\r\n\r\n        $(\'#virtual-scroll-compa" +
                    "ny-container\').on(\"dialogMaximized\", function (event, dialog) {\r\n            di" +
                    "alog.uiDialog.css({ \'top\': \'0\', \'bottom\': \'0\', \'border-radius\': \'0px\', \'width\': \'" +
                    "100vw\', position: \'fixed\' });\r\n            dialog.element.height(\'calc(100% - 122" +
                    "px)\');            \r\n        });\r\n\r\n        $(\'#virtual-scroll-company-container" +
                    "\').on(\"dialogUnmaximized\", function (event, dialog) {\r\n            dialog.uiDialo" +
                    "g.css({ \'border-radius\': \'8px\', position: \'absolute\' });\r\n        });\r\n    });\r" +
                    "\n    function handleGroupChange(checkbox) {\r\n        if (checkbox.checked === tr" +
                    "ue) {\r\n            disableExamGroups();\r\n        } else {\r\n            enableExam" +
                    "Groups();\r\n        }\r\n    }\r\n    function handleStudyFlowChange(checkbox) {\r\n     " +
                    "   if (checkbox.checked === true) {\r\n            disableExamStudyFlows();\r\n      " +
                    "  } else {\r\n            enableExamStudyFlows();\r\n        }\r\n    }\r\n    function ha" +
                    "ndleOnlyFromListCompanyChange(checked) {\r\n        if (checked === true) {\r\n     " +
                    "       $(\"#companyCounter\").removeClass(\"disabled-virtual-scroll\");\r\n            " +
                    "$(\"div #virtual-scroll-company-button\").removeClass(\"disabled-virtual-scroll\");\r\n" +
                    "        } else {\r\n            $(\"#companyCounter\").addClass(\"disabled-virtual-s" +
                    "croll\");\r\n            $(\"div #virtual-scroll-company-button\").addClass(\"disabled" +
                    "-virtual-scroll\");\r\n        }\r\n    }\r\n    function callChangefunc(val) {\r\n    " +
                    "    if (val === \"PreRegistration\") {\r\n            enableExamGroups();\r\n         " +
                    "   enableExamStudyFlows();\r\n            disableDefaultGroup();\r\n        }\r\n      " +
                    "  else {\r\n            disableExamGroups();\r\n            disableExamStudyFlows();\r" +
                    "\n            enableDefaultGroup();\r\n        }\r\n    }\r\n    function disableExamG" +
                    "roups() {\r\n        $(\"#scrolling-groups-exam input.search-input\").attr(\"disabled" +
                    "\", true);\r\n    }\r\n\r\n    function enableExamGroups() {\r\n        $(\"#scrolling-g" +
                    "roups-exam input.search-input\").attr(\"disabled\", false);\r\n    }\r\n\r\n    function d" +
                    "isableDefaultGroup() {\r\n        $(\"#scrolling-group-default input.search-input\"" +
                    ").attr(\"disabled\", true);\r\n    }\r\n\r\n    function enableDefaultGroup() {\r\n        $" +
                    "(\"#scrolling-group-default input.search-input\").attr(\"disabled\", false);\r\n    }\r\n\r\n" +
                    "    function disableExamStudyFlows() {\r\n        $(\"#virtual-scroll-exam-study-flo" +
                    "ws input.search-input\").attr(\"disabled\", true);\r\n    }\r\n\r\n    function enableExam" +
                    "StudyFlows() {\r\n        $(\"#virtual-scroll-exam-study-flows input.search-input\").a" +
                    "ttr(\"disabled\", false);\r\n    }\r\n\r\n    function turnOnOffRequiredFieldsEmployeeAddit" +
                    "ional(id,turn) {\r\n        $(\"#\" + id + \"-required\").attr(\"disabled\", turn);\r\n   " +
                    " }\r\n\r\n    function getCompany() {        \r\n        $.post(\'/Admin/GroupsTreeData/" +
                    "GetScrollComapiesAssignedToCurrentSystemUser\', function (data) {\r\n            var " +
                    "ids = $(\"#allowed-companies\").val().split(\'#\');\r\n\r\n            if (ids.length >" +
                    " 0) {\r\n                $.each(data, function (i, el) {\r\n                    if (ids" +
                    ".includes(el.id))\r\n                        el.selected = true;\r\n                });\r" +
                    "\n            }\r\n            var companyView = $(\"#virtual-scroll-company\")[0];\r\n   " +
                    "         companyView.raw = data;\r\n            companyView.showSelectedFlag = show" +
                    "Selected;\r\n        });\r\n    }\r\n\r\n    function openCompanySelectWindow(showSelect" +
                    "edFlag) {\r\n        setDialogSize();\r\n        showSelected = showSelectedFlag;\r\n " +
                    "       $(\'#virtual-scroll-company-container\').olimpdialog(\'open\');\r\n    }\r\n\r\n   " +
                    " function setDialogSize() {\r\n        var isMobile = $.Calvanex.isMobileDevice();\r\n\r\n " +
                    "       if (isMobile) {\r\n            var width = window.innerWidth;\r\n            var" +
                    " height = window.innerHeight;\r\n        }\r\n        else {\r\n            var width" +
                    " = window.innerWidth < 1328\r\n                ? Math.max(0, Math.min(window.innerW" +
                    "idth - 10, 860))\r\n                : 1288;\r\n\r\n            var height = window.inne" +
                    "rHeight <= 1024\r\n                ? Math.max(0, Math.min(window.innerHeight - 10, " +
                    "768))\r\n                : 828;\r\n        }\r\n\r\n        $(\'#virtual-scroll-compa" +
                    "ny-container\').olimpdialog(\'changeSizeOptions\', width, height);\r\n    }\r\n</scrip" +
                    "t>\r\n");
        }

        /// <summary>
        /// Registers __RenderTree as the render delegate for the given control, so rendering runs
        /// that routine instead of rendering child controls.
        /// </summary>
        private void __BuildControlTree(ModeRegistrationFormUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        #pragma warning disable 1998
        /// <summary>
        /// Runs the base initialization first, then sets the string resource pointer, and registers
        /// the render delegate last, so the control is already initialized by the framework before
        /// rendering is wired to __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(ModeRegistrationFormUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
