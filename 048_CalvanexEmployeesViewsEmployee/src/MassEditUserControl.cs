/*
 * Renders the employee mass-edit dialog by writing one inline script block and then the dialog's
 * HTML into the response. The script builds a knockout view model bound to the dialog and
 * publishes window.massEdit(model). That function refuses an empty selection, builds the widgets
 * on its first call, applies read-only locks and opens the dialog. The Save button gathers the
 * fields into name/value pairs and posts them to the MassEdit action, then reloads the employees
 * table on success. On the server side, FrameworkInitialize installs __RenderTree as the render
 * delegate, and flags on Model decide which company endpoint is used and which optional rows
 * appear. Three ScrollingTab helpers link picker buttons to hidden tabs, and the tabs hold the
 * VirtualScrolling lists whose ids the script reads.
 */
namespace Calvanex.Employees.Views.Employee {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using Calvanex.Core.Mvc;
    using Calvanex.Employees.ViewModels;
    using Calvanex.UI.LearningCenter.Helpers;

    /// <summary>
    /// A user control typed to EmployeeMassEditViewModel, so Model, Html and Url in the render
    /// method work against that view model. It has no markup controls of its own: all output comes
    /// from __RenderTree, which the constructor and FrameworkInitialize wire up.
    /// </summary>
    public class MassEditUserControl : CalvanexViewUserControl<Calvanex.Employees.ViewModels.EmployeeMassEditViewModel> {

        /// <summary>
        /// Static, so it is shared by every instance in the application domain. The constructor
        /// sets it on first construction, and nothing else here reads it.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 during FrameworkInitialize. It is
        /// static, so every instance hands the same reference to the base class.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Backing store for the AutoHandlers override. Because it is static, a value set through
        /// any one instance is seen by all instances.
        /// </summary>
        private static int __autoHandlers;

        /// <summary>
        /// Sets the app-relative virtual path first, so anything the base control resolves relative
        /// to the control uses the .ascx location under Views/Employee.
        /// </summary>
        public MassEditUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Employee/MassEdit.ascx";
            // The flag is flipped only when it is still false, so only the first constructed
            // instance enters this branch. Later instances leave the static value as it is.
            if ((global::Calvanex.Employees.Views.Employee.MassEditUserControl.__initialized == false)) {
                global::Calvanex.Employees.Views.Employee.MassEditUserControl.__initialized = true;
            }
        }

        /// <summary>
        /// Kept as an override of the base property, but every get and set goes to the shared
        /// static field rather than to per-instance state.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Employees.Views.Employee.MassEditUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Employees.Views.Employee.MassEditUserControl.__autoHandlers = value;
            }
        }

        /// <summary>
        /// Returns the HttpApplication of the current request's HttpContext. It is only valid while
        /// Context is set, that is, during request processing.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Casts the context profile to DefaultProfile. An explicit cast like this throws
        /// InvalidCastException if a different profile type is configured, and yields null when the
        /// profile is null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the whole control output in order: the script block first, then the dialog
        /// markup. The script wraps its work in a jQuery ready handler, so it can reach elements
        /// such as #mass-edit-dialog even though they are written after it. Server-side conditions
        /// inside choose which endpoint URL and which table rows reach the client.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            #line 7 ""
            
				#line default
				#line hidden
			#line 7 ""
			
			    // Turns on client validation for the current view context. That makes each
			    // ValidationMessageFor below emit its span even when there is no model error, and
			    // the study-flow message selector depends on that span being present.
			    Html.EnableClientValidation();
			    
				#line default
				#line hidden
			
 
            
            #line default
            #line hidden
            // Opens the script. The view model holds one observable per editable field plus flags
            // for the clear checkboxes. reset() clears the fields and the clear/selected flags,
            // but it keeps selectedEmployeesCount, readOnlyFieldMap and
            // isAppointmentRequirementEnabled, so those carry over between openings. Bindings
            // apply only inside #mass-edit-dialog. massEdit returns at once when model.items is
            // empty, so the dialog never opens with nothing selected.
            __output.Write("<script type=\"text/javascript\">\r\n    $(function () {\r\n        var modelToSend;\r\n        var dial" +
                    "og = $(\'#mass-edit-dialog\');\r\n        var studyflow = $(\'#mass-edit-studyflow-ids\');\r\n  " +
                    "      var isFirstOpen = true;\r\n        var studyflowValidationMessageSelector = \"#st" +
                    "udyFlow-validation-message>span\";\r\n\r\n        var viewModel = {\r\n            selecte" +
                    "dEmployeesCount: ko.observable(0),\r\n            profileNames: ko.observable(\'\'),\r\n    " +
                    "        studyflowIds: ko.observable(\'\'),\r\n            companyName: ko.observable(\'" +
                    "\'),\r\n            placementName: ko.observable(\'\'),\r\n            controlReason: ko" +
                    ".observable(\'\'),\r\n            uiLocale: ko.observable(\'\'),\r\n            isClearApp" +
                    "ointments: ko.observable(false),\r\n            appointmentsSelected: ko.observable(f" +
                    "alse),\r\n            readOnlyFieldMap: ko.observable(new Map()),\r\n            isAppoin" +
                    "tmentRequirementEnabled: ko.observable(false),\r\n            companiesSelected: ko.obs" +
                    "ervable(false),\r\n            isClearCompanies: ko.observable(false),\r\n\r\n            " +
                    "reset: function () {\r\n                this.profileNames(\'\');\r\n                this.study" +
                    "flowIds(\'\');\r\n                this.companyName(\'\');\r\n                this.placementNam" +
                    "e(\'\');\r\n                this.controlReason(\'\');\r\n                this.uiLocale(\'\');\r\n " +
                    "               this.isClearAppointments(false);\r\n                this.appointmentsSe" +
                    "lected(false);\r\n                this.companiesSelected(false);\r\n                this" +
                    ".isClearCompanies(false);\r\n            }\r\n        }\r\n\r\n        ko.applyBindings(vie" +
                    "wModel, $(\'#mass-edit-dialog\')[0]);\r\n\r\n        window.massEdit = function (model) {\r" +
                    "\n            if (model.items.length < 1) {\r\n                $.Calvanex.showWarning(\'");
            
            #line 43 ""
             // The localized no-selection text is written straight into the single-quoted
             // JavaScript string passed to showWarning. The literal that follows closes that
             // string and the call.
             __output.Write(Calvanex.I18N.Calvanex.Employee.NoEmployeeSelected);
            
            #line default
            #line hidden
            // Widgets are built only on the first call, and modelToSend keeps the model of the
            // latest call. Later calls empty the group and job views and reset the view model instead.
            // Read-only rules come from the current model.selectedIds. A field is locked when any
            // one selected employee has it read-only. With three employees, of which one has
            // isReadOnlyCompany, the company box, the clear-companies checkbox and the company
            // picker are disabled for all three. Every selected id needs an entry in
            // readOnlyFieldMap, because get() returning undefined makes the property read throw.
            // When the map is empty the whole block is skipped, and the controls keep their
            // current state. The clear-jobs checkbox stays disabled while
            // isAppointmentRequirementEnabled is true, even when jobs are editable. For the reason
            // and locale comboboxes, the inner calvanex-combobox-input is toggled as well as the
            // widget option.
            __output.Write("\');\r\n                return;\r\n            }\r\n            modelToSend = model;\r\n            if (isFirstOpen) {\r\n        " +
                    "        initMassEditControls();\r\n              " +
                    "  isFirstOpen = false;\r\n            } else {\r\n                var employeeGroupsV" +
                    "iew = $(\"#scrolling-group-view-mass-edit\")[0];\r\n                employeeGroupsView.it" +
                    "ems = [];\r\n\r\n                var employeeAppointmentsView = $(\"#scrolling-appoint" +
                    "ments-view-mass-edit\")[0];\r\n                employeeAppointmentsView.items = [];\r\n\r" +
                    "\n                viewModel.reset();\r\n            }\r\n\r\n            if (viewModel.readO" +
                    "nlyFieldMap().size > 0) {\r\n                var allowedEmployeesFieldsMap = viewModel." +
                    "readOnlyFieldMap();\r\n                var isReadOnlyCompany = model.selectedIds.some" +
                    "(function (e) { return allowedEmployeesFieldsMap.get(e).isReadOnlyCompany });\r\n       " +
                    "         var isReadOnlyPlacement = model.selectedIds.some(function (e) { return allo" +
                    "wedEmployeesFieldsMap.get(e).isReadOnlyPlacement });\r\n                var isReadOnly" +
                    "UILocale = model.selectedIds.some(function (e) { return allowedEmployeesFieldsMap.get" +
                    "(e).isReadOnlyUILocale });\r\n                var isReadOnlyProfession = model.selected" +
                    "Ids.some(function (e) { return allowedEmployeesFieldsMap.get(e).isReadOnlyProfession " +
                    "});\r\n                var isReadOnlyGroup = model.selectedIds.some(function (e) { ret" +
                    "urn allowedEmployeesFieldsMap.get(e).isReadOnlyGroup });\r\n                var isReadO" +
                    "nlyStudyFlows = model.selectedIds.some(function (e) { return allowedEmployeesFieldsMa" +
                    "p.get(e).isReadOnlyStudyFlow });\r\n                var isAppointmentRequirementEnabled " +
                    "= viewModel.isAppointmentRequirementEnabled();\r\n                var isReadOnlyKnowledgeC" +
                    "ontrolReason =\r\n                    model.selectedIds.some(function (e) {\r\n               " +
                    "         return allowedEmployeesFieldsMap.get(e).isReadOnlyKnowledgeControlReason\r\n    " +
                    "                });\r\n\r\n                $(\'#mass-edit-studyflow-ids\').multiselect(\'optio" +
                    "n\', \'disabled\', isReadOnlyStudyFlows);\r\n                $(\'#mass-edit-company-name\')." +
                    "combobox(\'option\', \'disabled\', isReadOnlyCompany);\r\n                $(\'#mass-edit-plac" +
                    "ement-name\').combobox(\'option\', \'disabled\', isReadOnlyPlacement);\r\n\r\n              " +
                    "  if (isReadOnlyGroup) {\r\n                    $(\'#scrolling-group-mass-edit-btn\').attr(" +
                    "\'disabled\', \'disabled\');\r\n                } else {\r\n                    $(\'#scrolli" +
                    "ng-group-mass-edit-btn\').removeAttr(\'disabled\');\r\n                }\r\n\r\n               " +
                    " if (isReadOnlyProfession) {\r\n                    $(\'#scrolling-appointments-mass-edi" +
                    "t-btn\').attr(\'disabled\', \'disabled\');\r\n                    $(\'#IsClearAppointments\')" +
                    ".attr(\'disabled\', \'disabled\');\r\n                } else {\r\n                    $(\'#scro" +
                    "lling-appointments-mass-edit-btn\').removeAttr(\'disabled\');\r\n\r\n                    i" +
                    "f (isAppointmentRequirementEnabled) {\r\n                        $(\'#IsClearAppointme" +
                    "nts\').attr(\'disabled\', \'disabled\');\r\n                    } else {\r\n                 " +
                    "       $(\'#IsClearAppointments\').removeAttr(\'disabled\');\r\n                    }\r\n  " +
                    "              }\r\n\r\n                var $massEditControlReason = $(\'#mass-edit-cont" +
                    "rol-reason\');\r\n\r\n                if (!!$massEditControlReason) {\r\n                " +
                    "    $massEditControlReason.combobox(\'option\', \'disabled\', isReadOnlyKnowledgeContro" +
                    "lReason);\r\n\r\n                    if (!isReadOnlyKnowledgeControlReason) {\r\n                " +
                    "        $massEditControlReason.next(\'table.calvanex-combobox\').find(\'input.calvanex-combob" +
                    "ox-input\').removeAttr(\'disabled\');\r\n                    } else {\r\n                  " +
                    "      $massEditControlReason.next(\'table.calvanex-combobox\').find(\'input.calvanex-combobox" +
                    "-input\').attr(\'disabled\', \'disabled\');\r\n                    }\r\n                }\r\n\r\n" +
                    "                var $massEditUiLocale = $(\"#mass-edit-ui-locale\");\r\n\r\n                if" +
                    " (!!$massEditUiLocale) {\r\n                    $massEditUiLocale.combobox(\'option\', \'di" +
                    "sabled\', isReadOnlyUILocale);\r\n\r\n                    if (!isReadOnlyUILocale) {\r\n      " +
                    "                  $massEditUiLocale.next(\'table.calvanex-combobox\').find(\'input.calvanex-com" +
                    "bobox-input\').removeAttr(\'disabled\');\r\n                    } else {\r\n                " +
                    "        $massEditUiLocale.next(\'table.calvanex-combobox\').find(\'input.calvanex-combobox-inp" +
                    "ut\').attr(\'disabled\', \'disabled\');\r\n                    }\r\n                }\r\n\r\n " +
                    "               if (isReadOnlyCompany) {\r\n                    $(\'#IsClearCompanies\').a" +
                    "ttr(\'disabled\', \'disabled\');\r\n                    $(\'#scrolling-companies-mass-edit-" +
                    "btn\').attr(\'disabled\', \'disabled\');\r\n                } else {\r\n                    $(" +
                    "\'#IsClearCompanies\').removeAttr(\'disabled\');\r\n                    $(\'#scrolling-com" +
                    "panies-mass-edit-btn\').removeAttr(\'disabled\');\r\n                }\r\n            }\r\n\r" +
                    "\n            dialog.olimpdialog(\'open\');\r\n        }\r\n\r\n        function initMassEditCon" +
                    "trols() {\r\n            $(\'#mass-edit-group-name\').combobox({\r\n                sourc" +
                    "e: function (request, response) {\r\n                    $.post(\'");
            
            #line 134 ""
             // The group combobox source posts { filter: request.term } to this action and hands
             // the autocomplete response callback directly to $.post. Whatever the action returns
             // is therefore used as the suggestion list without any mapping.
             __output.Write(Url.Action("GetGroups"));
            
            #line default
            #line hidden
            __output.Write("\', { filter: request.term }, response);\r\n                }\r\n            });\r\n\r\n " +
                    "           $(\'#mass-edit-company-name\').combobox({\r\n                source: function (" +
                    "request, response) {\r\n                    ");
            
            #line 140 ""
             // Evaluated on the server at render time, so only one of the two $.post calls below
             // is written into the page. For example, with IsCompanyRequirement true, the company
             // box queries GetCompaniesWithoutSweepValue on every keystroke request, and the other
             // endpoint never appears in the output.
             if (Model.IsCompanyRequirement) {
            
            #line default
            #line hidden
            __output.Write("\r\n                        $.post(\'");
            
            #line 141 ""
                 // Used when the company requirement is on: suggestions come from the variant
                 // without the sweep value.
                 __output.Write(Url.Action("GetCompaniesWithoutSweepValue"));
            
            #line default
            #line hidden
            __output.Write("\', { filter: request.term }, response);\r\n                    ");
            
            #line 142 ""
             } else {
            
            #line default
            #line hidden
            __output.Write("\r\n                        $.post(\'");
            
            #line 143 ""
                 // Used when the company requirement is off: suggestions come from the variant
                 // with the sweep value.
                 __output.Write(Url.Action("GetCompaniesWithSweepValue"));
            
            #line default
            #line hidden
            __output.Write("\', { filter: request.term }, response);\r\n                    ");
            
            #line 144 ""
             }
            
            #line default
            #line hidden
            // Closes the company source function, then starts the placement combobox. Unlike the
            // company box, placement has no server-side branch.
            __output.Write("\r\n                }\r\n            });\r\n\r\n            $(\'#mass-edit-placement-name\').c" +
                    "ombobox({\r\n                source: function (request, response) {\r\n                   " +
                    " $.post(\'");
            
            #line 151 ""
             // Placement suggestions always come from the with-sweep-value action, whatever
             // IsCompanyRequirement holds.
             __output.Write(Url.Action("GetPlacementsWithSweepValue"));
            
            #line default
            #line hidden
            // Profile names use a multiselect backed by a lookup URL. createOnEnter is false, so
            // pressing Enter does not turn free text into an entry.
            __output.Write("\', { filter: request.term }, response);\r\n                }\r\n            });\r\n\r\n  " +
                    "          $(\'#mass-edit-profile-names\').multiselect({\r\n                url: \'");
            
            #line 155 ""
             // Lookup endpoint for profile names. The multiselect joins picked values with '#',
             // which getProfileNames later reads back through .val().
             __output.Write(Url.Action("LookupProfile"));
            
            #line default
            #line hidden
            __output.Write("\',\r\n                createOnEnter: false,\r\n                separator: \'#\',\r\n   " +
                    "             additionValue: \'");
            
            #line 158 ""
             // Localized text for the multiselect's addition entry, written inside a single-quoted
             // JavaScript string.
             __output.Write(Calvanex.I18N.Calvanex.Employee.ClearEllipsis);
            
            #line default
            #line hidden
            __output.Write("\'\r\n            });\r\n\r\n            $(\'#mass-edit-studyflow-ids\').multiselect({\r\n     " +
                    "           url: \'");
            
            #line 162 ""
             // Lookup endpoint for study-flow ids. This multiselect uses ';' as its separator,
             // unlike the '#' used for profile names, so the two values reach the server in
             // different formats.
             __output.Write(Url.Action("LookupStudyFlowIds"));
            
            #line default
            #line hidden
            __output.Write("\',\r\n                createOnEnter: false,\r\n                separator: \';\',\r\n " +
                    "               additionValue: \'");
            
            #line 165 ""
             // The same localized addition text is reused for the study-flow multiselect.
             __output.Write(Calvanex.I18N.Calvanex.Employee.ClearEllipsis);
            
            #line default
            #line hidden
            // The reason and locale comboboxes get no source, so they work over their own select
            // options. getCompanies joins the picked company names with '#^#': ['North', 'South']
            // gives 'North#^#South', and no picks give ''. The changeSelected listeners keep
            // appointmentsSelected and companiesSelected in step with the view lists, and the
            // enable bindings on the clear checkboxes use them. Only the study-flow field has a
            // validation message path. The unbind before bind leaves at most one
            // multiselect-selected handler, and that handler clears the message when a value is
            // picked.
            __output.Write("\'\r\n            });\r\n\r\n            $(\'#mass-edit-control-reason\').combobox();\r\n    " +
                    "        $(\'#mass-edit-ui-locale\').combobox();\r\n        }\r\n\r\n        function getProfile" +
                    "Names() {\r\n            return $(\'#mass-edit-profile-names\').val();\r\n        }\r\n\r\n      " +
                    "  function getStudyFlowIds() {\r\n            return $(\'#mass-edit-studyflow-ids\').val()" +
                    ";\r\n        }\r\n\r\n        function getCompanies() {\r\n            var companySelected " +
                    "= $(\'#scrolling-companies-mass-edit\')[0].selected;\r\n            var companies = [];" +
                    "\r\n            for (var i = 0; i < companySelected.length; i++) {\r\n                comp" +
                    "anies.push(companySelected[i].name);\r\n            }\r\n            return companies.joi" +
                    "n(\'#^#\');\r\n        }\r\n\r\n        var employeeAppointments = $(\'#scrolling-appointment" +
                    "s-view-mass-edit\')[0];\r\n        employeeAppointments.addEventListener(\'changeSelected" +
                    "\', function (e) {\r\n            viewModel.appointmentsSelected(employeeAppointments.it" +
                    "ems.length > 0);\r\n        });\r\n\r\n        $(\'#IsClearAppointments\').change(function () " +
                    "{\r\n            viewModel.isClearAppointments(this.checked);\r\n        });\r\n\r\n        var" +
                    " employeeCompanies = $(\'#scrolling-companies-view-mass-edit\')[0];\r\n        employeeCom" +
                    "panies.addEventListener(\'changeSelected\', function (e) {\r\n            viewModel.compan" +
                    "iesSelected(employeeCompanies.items.length > 0);\r\n        });\r\n\r\n        $(\'#IsClear" +
                    "Companies\').change(function () {\r\n            viewModel.isClearCompanies(this.checked)" +
                    ";\r\n        });\r\n\r\n        function showValidateMessage(validationMessageSelector, mess" +
                    "age) {\r\n            $(validationMessageSelector).text(message);\r\n        }\r\n\r\n        f" +
                    "unction clearValidateMessages() {\r\n            $(studyflowValidationMessageSelector).t" +
                    "ext(\"\");\r\n        }\r\n\r\n        function showValidationMessages(field, errorMessage) {" +
                    "\r\n            if (!field)\r\n                return;\r\n\r\n            if (field === \'mass-" +
                    "edit-studyflow-ids\')\r\n                showValidateMessage(studyflowValidationMessageSel" +
                    "ector, errorMessage);\r\n        }\r\n\r\n        $(\'#mass-edit-studyflow-ids\').unbind(\"mult" +
                    "iselect-selected\").bind(\"multiselect-selected\", function (ev, elem) {\r\n            $(studyf" +
                    "lowValidationMessageSelector).text(\"\");\r\n        });\r\n\r\n        $(\'#mass-edit-dialog\'" +
                    ").olimpdialog({\r\n            autoOpen: false,\r\n            width: 620,\r\n            title: " +
                    "\'");
            
            #line 265 ""
             // Localized dialog title. The options set around it fix the dialog at 620 by 510,
             // modal, not resizable and not draggable, and autoOpen false means it opens only when
             // massEdit calls it.
             __output.Write(Calvanex.I18N.Calvanex.Employee.MassEditTitle);
            
            #line default
            #line hidden
            // Every time the dialog opens, onOpen empties the group and job views and both sides
            // of the company picker, then shows the count of modelToSend.selectedIds, or '-' when
            // that array is missing. onClose clicks the back container, clears both multiselects
            // and empties the study-flow message. As a result, values typed in those fields never
            // carry over to the next opening.
            __output.Write("\',\r\n            resizable: false,\r\n            height: 510,\r\n            modal:" +
                    " true,\r\n            draggable: false,\r\n            onOpen: function () {\r\n            " +
                    "    $(\'#calvanex-dialog-title-mass-edit-dialog\').html(this.title);\r\n                \r\n   " +
                    "             var employeeGroupsView = $(\"#scrolling-group-view-mass-edit\")[0];\r\n       " +
                    "         employeeGroupsView.items = [];\r\n\r\n                var employeeAppointmentsV" +
                    "iew = $(\"#scrolling-appointments-view-mass-edit\")[0];\r\n                employeeAppoint" +
                    "mentsView.items = [];\r\n\r\n                $(\"#scrolling-companies-view-mass-edit\")[0].it" +
                    "ems = [];\r\n                $(\'#scrolling-companies-mass-edit\')[0].items = []\r\n\r\n    " +
                    "            viewModel.selectedEmployeesCount(modelToSend.selectedIds ? modelToSend.se" +
                    "lectedIds.length : \'-\');\r\n            },\r\n            onClose: function () {\r\n       " +
                    "         $(\'#mass-edit-dialog div.back-container\').trigger(\'click\');\r\n                " +
                    "$(\'#mass-edit-profile-names\').multiselect(\'clear\');\r\n                $(\'#mass-edit-st" +
                    "udyflow-ids\').multiselect(\'clear\');\r\n                clearValidateMessages();\r\n      " +
                    "      },\r\n            buttons: {\r\n                \'");
            
            #line 289 ""
             // The localized Save label becomes a property name of the buttons object, so the
             // label text is also the key under which the handler is registered.
             __output.Write(Calvanex.I18N.Calvanex.Employee.SaveButton);
            
            #line default
            #line hidden
            // Save copies the multiselect values into the view model and then builds the payload.
            // Only the first selected group id is sent. Each job id has its first two characters,
            // the length of 'a#', cut off, and the results are joined with '#'. For example,
            // 'a#12' and 'a#7' build '12#7#', and the trailing '#' is then removed to give '12#7'.
            // Each selected employee id is pushed as its own EmployeeIds pair, so $.param repeats
            // that key once per employee.
            __output.Write("\': function () {\r\n                    viewModel.profileNames(getProfileNames()" +
                    ");\r\n                    viewModel.studyflowIds(getStudyFlowIds());\r\n\r\n               " +
                    "     var employeeGroups = $(\"#scrolling-group-mass-edit\")[0];\r\n                    va" +
                    "r groupSelected = employeeGroups.selected;\r\n\r\n                    var groupId = \"\";\r" +
                    "\n                    if (groupSelected.length > 0) {\r\n                        groupId" +
                    " = groupSelected[0].id;\r\n                    }\r\n\r\n                    var employe" +
                    "eAppointments = $(\"#scrolling-appointments-mass-edit\")[0];\r\n                    var" +
                    " appointmentSelected = employeeAppointments.selected;\r\n\r\n                    var a" +
                    "ppointment = \"\";\r\n                    for (var i = 0; i < appointmentSelected.length;" +
                    " i++) {\r\n                        var item = appointmentSelected[i];\r\n                   " +
                    "     appointment += item.id.substring(\"a#\".length, item.id.length) + \"#\";\r\n           " +
                    "         }\r\n\r\n                    if (appointment.length > 0)\r\n                        a" +
                    "ppointment = appointment.substring(0, appointment.length - 1);\r\n\r\n                   " +
                    " var data = [\r\n                        { name: \'GroupId\', value: groupId },\r\n           " +
                    "             { name: \'ProfileNames\', value: viewModel.profileNames() },\r\n             " +
                    "           { name: \'AppointmentIds\', value: appointment },\r\n                        { nam" +
                    "e: \'StudyFlowIds\', value: viewModel.studyflowIds() },\r\n                        { name" +
                    ": \'CompanyName\', value: viewModel.companyName() },\r\n                        { name: " +
                    "\'PlacementName\', value: viewModel.placementName() },\r\n                        { name: \'" +
                    "ControlReason\', value: viewModel.controlReason() },\r\n                        { name: " +
                    "\'UILocale\', value: viewModel.uiLocale() },\r\n                        { name: \'IsClearAppoi" +
                    "ntments\', value: viewModel.isClearAppointments() },\r\n                        { name: " +
                    "\'CompanyNames\', value: getCompanies() },\r\n                        { name: \'IsClearCompan" +
                    "ies\', value: viewModel.isClearCompanies() }\r\n                    ];\r\n\r\n                  " +
                    "  if (modelToSend.selectedIds.length)\r\n                        modelToSend.selectedIds" +
                    ".forEach(function (x) { data.push({ name: \'EmployeeIds\', value: x }) });\r\n\r\n            " +
                    "        $.post(\'");
            
            #line 332 ""
             // Target of the save post. The payload is sent form-encoded through $.param rather
             // than as JSON.
             __output.Write(Url.Action("MassEdit"));
            
            #line default
            #line hidden
            // A response with Data.status equal to 'success' reloads the employees table and
            // empties the caller's selectedIds and selectedObj through removeAll. It then clears
            // both multiselects, closes the dialog and shows the returned message. Without Data,
            // an errorMessage is routed by field name, and only 'mass-edit-studyflow-ids' has a
            // place to show it.
            __output.Write("\', $.param(data), function (res) {\r\n                        if (res.Data) {\r\n   " +
                    "                         var data = res.Data;\r\n                            if (data.s" +
                    "tatus === \"success\") {\r\n                                var table = $(\'#employees-ta" +
                    "ble\').data(\'viewModel\');\r\n                                table.reload();\r\n                " +
                    "                modelToSend.model.selectedIds.removeAll();\r\n                          " +
                    "      modelToSend.model.selectedObj.removeAll();\r\n                                $(" +
                    "\'#mass-edit-profile-names\').multiselect(\'clear\');\r\n                                $(\'" +
                    "#mass-edit-studyflow-ids\').multiselect(\'clear\');\r\n                                $(\'#" +
                    "mass-edit-dialog\').olimpdialog(\'close\');\r\n                                $.Calvanex.sh" +
                    "owSuccess(data.message);\r\n                            }\r\n                        }" +
                    "\r\n                        else if (res.status.errorMessage) {\r\n                      " +
                    "      showValidationMessages(res.status.field, res.status.errorMessage);\r\n          " +
                    "              }\r\n                    });\r\n                },\r\n                \'");
            
            #line 355 ""
             // The localized Cancel label comes from the shared platform resources rather than the
             // employee ones.
             __output.Write(Calvanex.I18N.PlatformShared.Cancel);
            
            #line default
            #line hidden
            // The function expression given to close is called immediately because of the trailing
            // (). The multiselects are therefore cleared before close runs, and close receives
            // that call's undefined result as its second argument.
            __output.Write("\': function () {\r\n                    $(this).olimpdialog(\'close\', function () " +
                    "{\r\n                        $(\'#mass-edit-profile-names\').multiselect(\'clear\');\r\n     " +
                    "                   $(\'#mass-edit-studyflow-ids\').multiselect(\'clear\');\r\n             " +
                    "       }());\r\n                }\r\n            }\r\n        });\r\n\r\n        ");
            
            #line 367 ""
         // Wires the group picker. Clicking scrolling-group-mass-edit-btn inside mass-edit-dialog
         // shows group-tree-tab-mass-edit, whose list scrolling-group-mass-edit loads from
         // PostUrl. The chosen items feed scrolling-group-view-mass-edit. Each id here must match
         // an element written in the markup below, or the tab has nothing to attach to.
         Html.ScrollingTab(new ScrollingTabOptions
        {
            ButtonLinkId = "scrolling-group-mass-edit-btn",
            PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser",
            DialogId = "mass-edit-dialog",
            TabId = "group-tree-tab-mass-edit",
            ScrollingId = "scrolling-group-mass-edit",
            ScrollingViewId = "scrolling-group-view-mass-edit",
            SelectWhenOpen = true
        });
        
            
            #line default
            #line hidden
            
            #line 376 ""
         // The same wiring for jobs, using the endpoint that includes appointments. The view list
         // named here is the one whose changeSelected event drives appointmentsSelected.
         Html.ScrollingTab(new ScrollingTabOptions
        {
            ButtonLinkId = "scrolling-appointments-mass-edit-btn",
            PostUrl = "/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUserWithApp" +
                    "ointments",
            DialogId = "mass-edit-dialog",
            TabId = "appointment-tree-tab-mass-edit",
            ScrollingId = "scrolling-appointments-mass-edit",
            ScrollingViewId = "scrolling-appointments-view-mass-edit",
            SelectWhenOpen = true
        });
        
            
            #line default
            #line hidden
            
            #line 386 ""
         // The same wiring for companies. The view list named here raises the changeSelected event
         // that sets companiesSelected, and Save reads the picker's selected array through
         // getCompanies.
         Html.ScrollingTab(new ScrollingTabOptions
        {
            ButtonLinkId = "scrolling-companies-mass-edit-btn",
            PostUrl = "/Admin/GroupsTreeData/GetScrollComapiesAssignedToCurrentSystemUser",
            DialogId = "mass-edit-dialog",
            TabId = "companies-tree-tab-mass-edit",
            ScrollingId = "scrolling-companies-mass-edit",
            ScrollingViewId = "scrolling-companies-view-mass-edit",
            SelectWhenOpen = true
        });
        
            
            #line default
            #line hidden
            // Ends the script and starts the dialog, which is hidden until opened. The back
            // container starts hidden with d-none. The main tab holds the form, and the picker
            // tabs follow it.
            __output.Write("\r\n    });\r\n</script>\r\n\r\n<div id=\"mass-edit-dialog\" class=\"without-padding hide-el" +
                    "ements\">\r\n    <div class=\"tabs-navigator\">\r\n        <div class=\"back-container d-none" +
                    "\">\r\n            <div class=\"back-div icon icon-back icon-back-align\"></div>\r\n       " +
                    " </div>\r\n        <div class=\"tab-container\">\r\n            <div id=\"main-tab\" class=\"" +
                    "tab main-tab\">\r\n                <table class=\"form-table\">\r\n                    <tr cl" +
                    "ass=\"first\">\r\n                        <th>");
            
            #line 402 ""
             // Row label for the selected-employee count. The span after it is bound to
             // selectedEmployeesCount, which onOpen fills in.
             __output.Write(Calvanex.I18N.Calvanex.Employee.CountSelectedEmployees);
            
            #line default
            #line hidden
            __output.Write(":</th>\r\n                        <td><span data-bind=\"text: selectedEmployeesCou" +
                    "nt\"></span></td>\r\n                    </tr>\r\n                    <tr>\r\n               " +
                    "         <th>");
            
            #line 406 ""
             // Label for the group row. The value beside it is a read-only list, not an input.
             __output.Write(Calvanex.I18N.Domain.Employee.Group);
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            ");
            
            #line 408 ""
                   // A view-only list filled by the group picker tab. Its button id matches the
                   // one given to the group ScrollingTab, and the localized title labels that
                   // link.
                   Html.VirtualScrolling(new ScrollingOptions
                  {
                      Id = "scrolling-group-view-mass-edit",
                      ButtonLinkId = "scrolling-group-mass-edit-btn",
                      ButtonLinkTitle = Calvanex.I18N.Calvanex.Employee.GroupSelect,
                      ViewOnly = true,
                      Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                  });
            
            #line default
            #line hidden
            __output.Write("</td>\r\n                    </tr>\r\n                    <tr>\r\n                   " +
                    "     <th>");
            
            #line 419 ""
             // Label for ProfileNames, rendered from the view model's metadata.
             __output.Write(Html.LabelFor(m => m.ProfileNames));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            <div>\r\n       " +
                    "                         ");
            
            #line 422 ""
                       // A plain text box whose id the script turns into the profile-name
                       // multiselect, which is the only way its value is read on Save.
                       __output.Write(Html.TextBoxFor(m => m.ProfileNames, new { id = "mass-edit-profile-names" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"ol" +
                    "imp-validation-error\">");
            
            #line 424 ""
                                             // Validation placeholder for profile names. Client
                                             // validation is enabled, so a span is written even
                                             // when there is no error.
                                             __output.Write(Html.ValidationMessageFor(m => m.ProfileNames));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n               " +
                    "     <tr>\r\n                        <th>");
            
            #line 427 ""
             // Label for the single company name field.
             __output.Write(Html.LabelFor(m => m.CompanyName));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            <div>\r\n       " +
                    "                         ");
            
            #line 430 ""
                       // The id lets the script attach the company combobox, and the knockout
                       // value binding writes the chosen text into companyName. MVC turns the
                       // underscore in data_bind into the data-bind attribute.
                       __output.Write(Html.TextBoxFor(m => m.CompanyName, new { id = "mass-edit-company-name", @data_bind = "value: companyName" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"ol" +
                    "imp-validation-error\">");
            
            #line 432 ""
                                             // Validation placeholder for the company name.
                                             __output.Write(Html.ValidationMessageFor(m => m.CompanyName));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n               " +
                    "     <tr>\r\n                        <th>");
            
            #line 435 ""
             // Label for CompanyNames, the list of companies edited through the picker.
             __output.Write(Html.LabelFor(m => m.CompanyNames));
            
            #line default
            #line hidden
            // The picker link is disabled, and shows a default cursor, while isClearCompanies is
            // checked. Clearing companies therefore blocks choosing new ones.
            __output.Write("</th>\r\n                        <td>\r\n                            <div class=\"tw" +
                    "ocolums\">\r\n                               <a id=\"scrolling-companies-mass-edit-btn\" " +
                    "class=\"action icon icon-pencil-active\" style=\"font-size: inherit; margin-bottom: 5px;" +
                    "\" data-bind=\"attr: {disabled: isClearCompanies()}, style: {cursor: isClearCompanies()" +
                    " ? \'default\' : \'pointer\' }\"> \r\n                                    <span style=\"marg" +
                    "in-left: 20px; white-space: nowrap;\">");
            
            #line 438 ""
                                                                             __output.Write(Calvanex.I18N.Calvanex.Employee.CompanySelection);
            
            #line default
            #line hidden
            __output.Write("</span>\r\n                                </a>\r\n                            </div>\r\n " +
                    "                           <div class=\"checkbox twocolums\">\r\n                         " +
                    "       ");
            
            #line 442 ""
                       // The clear-companies checkbox is enabled only while no company is picked.
                       // Picking one disables it, and checking it disables the picker link, so the
                       // two options block each other. The read-only rule in massEdit can also set
                       // a disabled attribute on the checkbox directly.
                       __output.Write(Html.CheckBoxFor(m => m.IsClearCompanies, new { style = "width: 30%;", data_bind = "checked: isClearCompanies, enable: !companiesSelected()" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                                ");
            
            #line 443 ""
                           // Label for the clear-companies checkbox.
                           __output.Write(Html.LabelFor(m => m.IsClearCompanies));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"com" +
                    "panies-mass-edit-modal\">\r\n                                ");
            
            #line 446 ""
                           // View-only list of the chosen companies. Its changeSelected event sets
                           // companiesSelected, and onOpen empties it on every opening.
                           Html.VirtualScrolling(new ScrollingOptions
                          {
                              Id = "scrolling-companies-view-mass-edit",
                              ViewOnly = true,
                              Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                          });
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n                 " +
                    "   <tr>\r\n                        <th>");
            
            #line 453 ""
             // Label for the placement field.
             __output.Write(Html.LabelFor(m => m.PlacementName));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            <div>\r\n       " +
                    "                         ");
            
            #line 456 ""
                       // Combobox host for the placement, with its text bound to placementName
                       // through the data-bind attribute.
                       __output.Write(Html.TextBoxFor(m => m.PlacementName, new { id = "mass-edit-placement-name", @data_bind = "value: placementName" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"ol" +
                    "imp-validation-error\">");
            
            #line 458 ""
                                             // Validation placeholder for the placement.
                                             __output.Write(Html.ValidationMessageFor(m => m.PlacementName));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n               " +
                    "     <tr>\r\n                        <th>");
            
            #line 461 ""
             // Label for the jobs row. Save sends the picked jobs as AppointmentIds.
             __output.Write(Html.LabelFor(m => m.AppointmentIds));
            
            #line default
            #line hidden
            // Mirrors the companies link: the job picker is blocked while isClearAppointments is
            // true.
            __output.Write("</th>\r\n                        <td>\r\n                            <div class=\"tw" +
                    "ocolums\">\r\n                               <a id=\"scrolling-appointments-mass-edit-" +
                    "btn\" class=\"action icon icon-pencil-active\" style=\"font-size: inherit; margin-botto" +
                    "m: 5px;\" data-bind=\"attr: {disabled: isClearAppointments()}, style: {cursor: isC" +
                    "learAppointments() ? \'default\' : \'pointer\' }\"> \r\n                                 " +
                    "   <span style=\"margin-left: 20px; white-space: nowrap;\">");
            
            #line 464 ""
                                                                             __output.Write(Calvanex.I18N.Calvanex.Employee.JobSelection);
            
            #line default
            #line hidden
            __output.Write("</span>\r\n                                </a>\r\n                            </div>" +
                    "\r\n                            <div class=\"checkbox twocolums\">\r\n                   " +
                    "             ");
            
            #line 468 ""
                           // Enabled only while no jobs are picked, so it and the picker link
                           // block each other. The read-only rule in massEdit can also disable it
                           // directly, for example when isAppointmentRequirementEnabled is true.
                           __output.Write(Html.CheckBoxFor(m => m.IsClearAppointments, new { style = "width: 30%;", data_bind = "checked: isClearAppointments, enable: !appointmentsSelected()" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                                ");
            
            #line 469 ""
                           // Label for the clear-jobs checkbox.
                           __output.Write(Html.LabelFor(m => m.IsClearAppointments));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"ap" +
                    "pointments-mass-edit-modal\">\r\n                                ");
            
            #line 472 ""
                           // View-only list of the picked jobs. Its changeSelected event sets
                           // appointmentsSelected.
                           Html.VirtualScrolling(new ScrollingOptions
                          {
                              Id = "scrolling-appointments-view-mass-edit",
                              ViewOnly = true,
                              Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                          });
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n                 " +
                    "   ");
            
            #line 479 ""
             // The study-flow row is written only when this flag is true. Without it there is no
             // mass-edit-studyflow-ids element and no studyFlow-validation-message div for the
             // script to find.
             if (Model.StudyFlowsInEmployeePage) {
            
            #line default
            #line hidden
            __output.Write("<tr>\r\n                        <th>");
            
            #line 481 ""
                         // Label for the study-flow row.
                         __output.Write(Html.LabelFor(m => m.StudyFlowIds));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            <div>\r\n       " +
                    "                         ");
            
            #line 484 ""
                       // Host element for the study-flow multiselect, with values separated by
                       // ';'.
                       __output.Write(Html.TextBoxFor(m => m.StudyFlowIds , new { id = "mass-edit-studyflow-ids" }));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div id=\"stud" +
                    "yFlow-validation-message\" class=\"calvanex-validation-error\">");
            
            #line 486 ""
                                                                                        // This div's id plus the span written by
                                                                                        // ValidationMessageFor make up the
                                                                                        // '#studyFlow-validation-message>span' selector.
                                                                                        // Server errors for this field are written there,
                                                                                        // and picking a value empties it.
                                                                                        __output.Write(Html.ValidationMessageFor(m => m.StudyFlowIds));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n               " +
                    "     ");
            
            #line 488 ""
             }
            
            #line default
            #line hidden
            
            #line 489 ""
             // The reason row is written only when this flag is true. The script still looks up
             // #mass-edit-control-reason on every massEdit call.
             if (Model.KnowledgeControlReasonInEmployeePage) {
            
            #line default
            #line hidden
            __output.Write("<tr>\r\n                        <th>");
            
            #line 491 ""
                         // Label for the control reason.
                         __output.Write(Html.LabelFor(m => m.ControlReason));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            <div>\r\n       " +
                    "                     ");
            
            #line 494 ""
                       // The option label WithoutChanges becomes the first, empty-valued option,
                       // so leaving it chosen sends an empty ControlReason. A dictionary is used
                       // here because its 'data-bind' key is passed as written, with no underscore
                       // conversion.
                       __output.Write(Html.DropDownListFor(m => m.ControlReason, Model.ControlReasonSelection, Calvanex.I18N.Calvanex.Employee.WithoutChanges, new Dictionary<string, object> {{"id", "mass-edit-control-reason"}, {"data-bind", "value: controlReason"}}));
            
            #line default
            #line hidden
            __output.Write("\r\n                            </div>\r\n                            <div class=\"ol" +
                    "imp-validation-error\">");
            
            #line 496 ""
                                             // Validation placeholder for the control reason.
                                             __output.Write(Html.ValidationMessageFor(m => m.ControlReason));
            
            #line default
            #line hidden
            __output.Write("</div>\r\n                        </td>\r\n                    </tr>\r\n               " +
                    "     ");
            
            #line 498 ""
             }
            
            #line default
            #line hidden
            // The locale row is always written and marked as the table's last row.
            __output.Write("<tr class=\"last\">\r\n                        <th>");
            
            #line 499 ""
             // Label for the interface locale.
             __output.Write(Html.LabelFor(m => m.UILocale));
            
            #line default
            #line hidden
            __output.Write("</th>\r\n                        <td>\r\n                            ");
            
            #line 501 ""
                       // UILocaleList is cast to IEnumerable<SelectListItem>, and the cast throws
                       // at render time if the list is of another type. As with the reason list,
                       // the WithoutChanges option means no change.
                       __output.Write(Html.DropDownListFor(m => m.UILocale, (IEnumerable<SelectListItem>)Model.UILocaleList, Calvanex.I18N.Calvanex.Employee.WithoutChanges, new { id = "mass-edit-ui-locale", @data_bind = "value: uiLocale" }));
            
            #line default
            #line hidden
            // Closes the form and starts the hidden group tab. Its id matches the TabId given to
            // the group ScrollingTab.
            __output.Write("\r\n                        </td>\r\n                    </tr>\r\n                </tabl" +
                    "e>\r\n            </div>\r\n            <div id=\"group-tree-tab-mass-edit\" class=\"tab no" +
                    "t-main-tab\" style=\"display: none\">\r\n                <div class=\"tab-view\">\r\n         " +
                    "           <div class=\"tab-content\">\r\n                        <h1>");
            
            #line 509 ""
                       // Heading of the group tab.
                       __output.Write(Calvanex.I18N.Calvanex.Group.SelectGroup);
            
            #line default
            #line hidden
            __output.Write("</h1>\r\n                        ");
            
            #line 510 ""
                   // Checkboxes are off here, and Save reads only selected[0], so a single group
                   // is assigned. The list has a fixed height of 270 and a search box.
                   Html.VirtualScrolling(new ScrollingOptions
                  {
                      Id = "scrolling-group-mass-edit",
                      Search = true,
                      Checkboxes = false,
                      FixedHeight = true,
                      Height = 270,
                      Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                  });
            
            #line default
            #line hidden
            // Confirm and cancel buttons have no ids, only the confirm-button and cancel-button
            // classes, which tell them apart.
            __output.Write("</div>\r\n                    <div class=\"tab-footer\">\r\n                        " +
                    "<div class=\"tab-buttons\">\r\n                            <button type=\"button\" class=" +
                    "\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\r\n               " +
                    "                 <span class=\"calvanex-button-text\">");
            
            #line 522 ""
                                             // Localized label for the confirm button of the group
                                             // tab.
                                             __output.Write(Calvanex.I18N.Domain.Group.Select);
            
            #line default
            #line hidden
            __output.Write("</span>\r\n                            </button>\r\n                            <butt" +
                    "on type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"fa" +
                    "lse\">\r\n                                <span class=\"calvanex-button-text\">");
            
            #line 525 ""
                                                       // Localized label for the cancel button of the group
                                                       // tab.
                                                       __output.Write(Calvanex.I18N.Domain.Group.Cancel);
            
            #line default
            #line hidden
            // Closes the group tab and opens the hidden job tab, whose id matches the jobs
            // ScrollingTab.
            __output.Write("</span>\r\n                            </button>\r\n                        </div>" +
                    "\r\n                    </div>\r\n                </div>\r\n            </div>\r\n           " +
                    " <div id=\"appointment-tree-tab-mass-edit\" class=\"tab not-main-tab\" style=\"display: n" +
                    "one\">\r\n                <div class=\"tab-view\">\r\n                    <div class=\"tab-" +
                    "content\">\r\n                        <h1>");
            
            #line 534 ""
                       // Heading of the job tab.
                       __output.Write(Calvanex.I18N.Calvanex.Group.SelectAppointment);
            
            #line default
            #line hidden
            __output.Write("</h1>\r\n                        ");
            
            #line 535 ""
                   // The job list sets no Checkboxes option, and Save loops over every selected
                   // item, so several jobs can be sent together.
                   Html.VirtualScrolling(new ScrollingOptions
                  {
                      Id = "scrolling-appointments-mass-edit",
                      Search = true,
                      Height = 270,
                      Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                  });
            
            #line default
            #line hidden
            // Footer buttons for the job tab.
            __output.Write("</div>\r\n                    <div class=\"tab-footer\">\r\n                        " +
                    "<div class=\"tab-buttons\">\r\n                            <button type=\"button\" class=" +
                    "\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\r\n               " +
                    "                 <span class=\"calvanex-button-text\">");
            
            #line 546 ""
                                             // Localized label for the confirm button of the job
                                             // tab.
                                             __output.Write(Calvanex.I18N.Domain.Group.Select);
            
            #line default
            #line hidden
            __output.Write("</span>\r\n                            </button>\r\n                            <butt" +
                    "on type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"fa" +
                    "lse\">\r\n                                <span class=\"calvanex-button-text\">");
            
            #line 549 ""
                                                       // Localized label for the cancel button of the job
                                                       // tab.
                                                       __output.Write(Calvanex.I18N.Domain.Group.Cancel);
            
            #line default
            #line hidden
            // Closes the job tab and opens the hidden company tab, whose id matches the companies
            // ScrollingTab.
            __output.Write("</span>\r\n                            </button>\r\n                        </div>" +
                    "\r\n                    </div>\r\n                </div>\r\n            </div>\r\n           " +
                    " <div id=\"companies-tree-tab-mass-edit\" class=\"tab not-main-tab\" style=\"display: none" +
                    "\">\r\n                <div class=\"tab-view\">\r\n                    <div class=\"tab-conte" +
                    "nt\">\r\n                        <h1>");
            
            #line 558 ""
                       // Heading of the company tab, which reuses the company-selection text shown
                       // on the picker link.
                       __output.Write(Calvanex.I18N.Calvanex.Employee.CompanySelection);
            
            #line default
            #line hidden
            __output.Write("</h1>\r\n                        ");
            
            #line 559 ""
                   // The company list turns off LevelButton and keeps a fixed height of 270.
                   // getCompanies sends the names of its selected items, not their ids.
                   Html.VirtualScrolling(new ScrollingOptions
                  {
                      Id = "scrolling-companies-mass-edit",
                      Search = true,
                      Height = 270,
                      FixedHeight = true,
                      LevelButton  = false,
                      Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                  });
            
            #line default
            #line hidden
            // Footer buttons for the company tab.
            __output.Write("</div>\r\n                    <div class=\"tab-footer\">\r\n                        " +
                    "<div class=\"tab-buttons\">\r\n                            <button type=\"button\" class=" +
                    "\"calvanex-button confirm-button\" role=\"button\" aria-disabled=\"false\">\r\n               " +
                    "                 <span class=\"calvanex-button-text\">");
            
            #line 571 ""
                                             // Localized label for the confirm button of the
                                             // company tab.
                                             __output.Write(Calvanex.I18N.Domain.Group.Select);
            
            #line default
            #line hidden
            __output.Write("</span>\r\n                            </button>\r\n                            <butt" +
                    "on type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"fa" +
                    "lse\">\r\n                                <span class=\"calvanex-button-text\">");
            
            #line 574 ""
                                                       // Localized label for the cancel button of the
                                                       // company tab.
                                                       __output.Write(Calvanex.I18N.Domain.Group.Cancel);
            
            #line default
            #line hidden
            // Closes the company tab, the tab container, the navigator and the dialog itself.
            __output.Write("</span>\r\n                            </button>\r\n                        </div>" +
                    "\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </" +
                    "div>\r\n    </div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Adds no child controls. It only installs __RenderTree as the render delegate, so that
        /// method writes all of the output and receives this control as its container.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Employees.Views.Employee.MassEditUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Order matters: the base setup runs first, then the string resource pointer is set, and
        /// only then is the render delegate installed, so it is in place before the render phase
        /// calls it.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers the shared static resource reference with the base control at offset 0,
            // before the render delegate is set.
            base.SetStringResourcePointer(global::Calvanex.Employees.Views.Employee.MassEditUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
