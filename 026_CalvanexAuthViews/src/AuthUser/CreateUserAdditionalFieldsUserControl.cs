using System.Web.Mvc.Html;
using Calvanex.Auth.ViewModels;

namespace Calvanex.Auth.Views.AuthUser {
    
    
    /// <summary>
    /// A view user control typed to CreateUserLongViewModel. Model and Html come from the base
    /// class, and every model flag read below shapes the markup.
    /// </summary>
    public class CreateUserAdditionalFieldsUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Auth.ViewModels.CreateUserLongViewModel> {
        
        /// <summary>
        /// Static, so it is shared by every instance. The constructor sets it to true the first
        /// time an instance is built, and it stays true for the rest of the AppDomain.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Handed to SetStringResourcePointer in FrameworkInitialize. Nothing in this class assigns
        /// it.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request, read from Context on every
        /// access.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Overrides the obsolete base property so that reads and writes go to the shared static
        /// field and not to per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile on each read. If the configured profile is of
        /// another type, the cast throws InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Sets the app-relative path that the runtime reports for this control, then flips the
        /// one-time static flag.
        /// </summary>
        public CreateUserAdditionalFieldsUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/CreateUserAdditionalFields.ascx";
            // The check makes the assignment happen only for the first instance; later
            // constructions skip it.
            if ((global::Calvanex.Auth.Views.AuthUser.CreateUserAdditionalFieldsUserControl.@__initialized == false)) {
                global::Calvanex.Auth.Views.AuthUser.CreateUserAdditionalFieldsUserControl.@__initialized = true;
            }
        }

        /// <summary>
        /// Empty static constructor, so the static fields keep their default values until an
        /// instance changes them.
        /// </summary>
        static CreateUserAdditionalFieldsUserControl() {
        }

        #line 1 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
        
        #line 5 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
        /// <summary>
        /// Writes the whole control in one pass. It emits a locale script, then the company,
        /// appointment, placement, SNILS, number and additional-property blocks, each only when its
        /// model flag allows. A closing script defines the dialog and tag helpers that the
        /// appointment markup's onclick attributes call. The parameterContainer argument is not
        /// read.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            
            #line default
            #line hidden
            // Opens a script that stores the current UI culture on window, so client-side
            // localization can pick it up once the DOM is ready.
            @__output.Write("<script type=\"text/javascript\">\n    window.__CURRENT_LOCALE__ = '");
            
            #line 9 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
           // Writes the culture name, for example en-US, directly inside the single-quoted
           // JavaScript string that the previous write opened.
           @__output.Write(System.Globalization.CultureInfo.CurrentUICulture.Name);
            
            #line default
            #line hidden
            // The use() call happens only when both the localization service object and the stored
            // locale are truthy. On a page without that service, the script does nothing.
            @__output.Write("';\n\n    document.addEventListener('DOMContentLoaded', function () {\n        i" +
                    "f (window.calvanexLocalizationService && window.__CURRENT_LOCALE__) {\n            wind" +
                    "ow.calvanexLocalizationService.use(window.__CURRENT_LOCALE__);\n        }\n    });\n<" +
                    "/script>\n\n");
            
            #line 18 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The company block is written only when VisibleCompanyField is true. When it is false, no
 // company input is posted at all.
 if (Model.VisibleCompanyField) { 
            
            #line default
            #line hidden
            // The title div holds the label, and the combobox div below holds the text input.
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    <div class=\"calvanex-" +
                    "auth-by-create-user-field-title\">");
            
            #line 20 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                               // LabelFor takes its text from the model metadata
                                               // for CompanyName, and its for attribute targets the
                                               // default field id.
                                               @__output.Write(Html.LabelFor(m => m.CompanyName));
            
            #line default
            #line hidden
            @__output.Write("</div>\n    <div class=\"calvanex-auth-by-create-user-combobox\">\n        ");
            
            #line 22 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
   // In MVC, underscores in anonymous-object property names become hyphens in the HTML attributes.
   // So data_val_companyfilled becomes data-val-companyfilled, and data_val becomes
   // data-val="true", which opts the input into unobtrusive validation under a custom
   // companyfilled rule. The explicit id company-name replaces the default id, while the name
   // stays CompanyName for model binding.
   @__output.Write(Html.TextBoxFor(m => m.CompanyName, new {
                    @data_bind = "value: CompanyName",
                    id = "company-name",
                    placeholder = Calvanex.I18N.Calvanex.Auth.SelectPlaceholder,
                    @class = "ui-autocomplete-input",
                    data_val_companyfilled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                    data_val="true"
                }));

            
            #line default
            #line hidden
            @__output.Write("\n    </div>\n\n    ");
            
            #line 30 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The error container is written only when the field is required or restricted to list values.
 // When both flags are false, no validation message is shown for the company, even if ModelState
 // holds an error.
 if (Model.RequiredFieldCompany || Model.InvalidOnlyFromListCompany) { 
            
            #line default
            #line hidden
            @__output.Write("<div id=\"company-error-label\" class=\"calvanex-validation-error-new-form\">\n        ");
            
            #line 31 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
   // Writes the server-side ModelState message for CompanyName, or the empty placeholder span that
   // client validation fills in.
   @__output.Write(Html.ValidationMessageFor(m => m.CompanyName)); 
            
            #line default
            #line hidden
            @__output.Write("\n    </div>\n    ");
            
            #line 33 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            @__output.Write("</div>\n\n");
            
            #line 35 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The appointment block covers the label, the counter circle, the selected-tag list, the hidden
 // input and the dialog host. All of it appears only when VisibleAppointmentField is true.
 if (Model.VisibleAppointmentField) { 
            
            #line default
            #line hidden
            // Both the add icon and the label open the picker with false, meaning the full tree.
            // The tabindex="0" on the label lets it take keyboard focus, so the Enter handler
            // bound in the closing script can open the dialog.
            @__output.Write("<div id=\"appointment-name-field-container\" class=\"calvanex-auth-by-create-user-fi" +
                    "eld-container\">\n    <div class=\"employee-appointment\">\n        <div id=\"appointm" +
                    "ent-select\" class=\"tags-adding-icon\">\n            <i class=\"add-icon\" onclick=\"openA" +
                    "ppointmentSelectWindow(false)\"></i>\n            <div id=\"appointment-select-label" +
                    "\" class=\"calvanex-auth-by-create-user-field-title\" tabindex=\"0\" onclick=\"openAppointm" +
                    "entSelectWindow(false)\">");
            
            #line 45 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                                                                                                                                   // The label text comes from the metadata of
                                                                                                                                                   // AppointmentNames, the same name the hidden input
                                                                                                                                                   // posts under.
                                                                                                                                                   @__output.Write(Html.LabelFor(m => m.AppointmentNames));
            
            #line default
            #line hidden
            // The counter circle opens the picker with true, so the tree shows only the selected
            // appointments.
            @__output.Write("</div>\n            <div class=\"circle-blue\" id=\"appointment-count-m\" onclic" +
                    "k=\"openAppointmentSelectWindow(true)\"></div>\n        </div>\n\n        ");
            
            #line 49 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
     // Same rule as for the company: the message container exists only when the appointment field
     // is required or limited to list values.
     if (Model.RequiredFieldAppointment || Model.InvalidOnlyFromListAppointment) { 
            
            #line default
            #line hidden
            // The error div's id lets the closing script locate it.
            @__output.Write("<div id=\"appointment-error-label\" class=\"calvanex-validation-error-new-form\">\n     " +
                    "           ");
            
            #line 50 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
           // Writes the server-side validation message for AppointmentNames.
           @__output.Write(Html.ValidationMessageFor(m => m.AppointmentNames)); 
            
            #line default
            #line hidden
            @__output.Write("\n            </div>\n        ");
            
            #line 52 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
        }
            
            #line default
            #line hidden
            // The appointments-view div is filled by renderTags in the browser. The hidden input
            // that follows is what actually posts AppointmentNames: updateAppointmentHiddenValue
            // writes the selected names joined by '#'. Its tabindex="-1" keeps it out of keyboard
            // order, and data-val plus data-val-appointmentfilled put it under the
            // appointmentfilled client rule.
            @__output.Write("<div id=\"appointments-view\" class=\"employee-appointments-selected\"></div>\n " +
                    "   </div>\n\n    <input type=\"hidden\" \r\n       id=\"appointment-hidden-name\" \r\n      " +
                    " name=\"AppointmentNames\" \r\n       value=\"\" \r\n       data-val=\"true\" \r\n       tabin" +
                    "dex=\"-1\"\r\n       data-val-appointmentfilled=\"");
            
            #line 62 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                                       // Writes the localized required-field text as the
                                                       // attribute value that the appointmentfilled rule
                                                       // shows.
                                                       @__output.Write(Calvanex.I18N.Calvanex.Auth.FieldIsRequired);
            
            #line default
            #line hidden
            // The virtual-scroll element sits inside a container that the closing script turns
            // into a modal dialog. Its creation-mode and external-create attributes are filled
            // from the model just below.
            @__output.Write("\" />\n</div>\n\n<!-- Angular Virtual Scroll -->\n<div id=\"virtual-scroll-employe" +
                    "e-appointment-container\" class=\"angular-virtual-scroll-wrapper\">\n    <calvanex-virtual" +
                    "-scroll\r\n        id=\"virtual-scroll-employee-appointment\"\r\n        creation-mode=\"");
            
            #line 67 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
  // Inverts the list-only flag: OnlyFromListAppointment = true gives creation-mode="false", and
  // false gives "true", which lets new entries be created from the search text.
  @__output.Write(Model.OnlyFromListAppointment ? "false" : "true"); 
            
            #line default
            #line hidden
            @__output.Write("\"\r\n        external-create=\"");
            
            #line 68 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                    // external-create follows the same inversion as creation-mode, so the two
                    // attributes always hold the same value.
                    @__output.Write(Model.OnlyFromListAppointment ? "false" : "true"); 
            
            #line default
            #line hidden
            // Fixed options for the virtual scroll: selection and its styling are never disabled,
            // and the scroll-top-offset is 80.
            @__output.Write("\"\r\n        with-disabled-selection=\"false\"\r\n        with-disabled-selection" +
                    "-style=\"false\"\r\n        scroll-top-offset=\"80\">\n    </calvanex-virtual-scroll>\n</" +
                    "div>\n\n");
            
            #line 75 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 76 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The placement block mirrors the company block, with PlacementName, the id placement-name and
 // the client rule placementfilled.
 if (Model.VisiblePlacementField) { 
            
            #line default
            #line hidden
            // Title div for the placement field; it holds the label for PlacementName.
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    <div class=\"calvanex" +
                    "-auth-by-create-user-field-title\">");
            
            #line 78 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                               // The label text comes from the model metadata for
                                               // PlacementName.
                                               @__output.Write(Html.LabelFor(m => m.PlacementName));
            
            #line default
            #line hidden
            @__output.Write("</div>\n    <div class=\"calvanex-auth-by-create-user-combobox\">\n        ");
            
            #line 80 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
   // Underscored property names again turn into hyphenated attributes: data-bind, data-val and
   // data-val-placementfilled. The id is overridden while the posted name stays PlacementName.
   @__output.Write(Html.TextBoxFor(m => m.PlacementName, new {
                    @data_bind = "value: PlacementName",
                    id = "placement-name",
                    placeholder = Calvanex.I18N.Calvanex.Auth.SelectPlaceholder,
                    @class = "ui-autocomplete-input",
                    data_val_placementfilled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                    data_val="true"
                }));

            
            #line default
            #line hidden
            @__output.Write("\n    </div>\n    ");
            
            #line 88 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The placement error container appears only when the field is required or restricted to list
 // values.
 if (Model.RequiredFieldPlacement || Model.InvalidOnlyFromListPlacement) { 
            
            #line default
            #line hidden
            @__output.Write("<div id=\"placement-error-label\" class=\"calvanex-validation-error-new-form\">\n     " +
                    "       ");
            
            #line 89 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
           // Writes the server-side validation message for PlacementName.
           @__output.Write(Html.ValidationMessageFor(m => m.PlacementName)); 
            
            #line default
            #line hidden
            @__output.Write("\n        </div>\n    ");
            
            #line 91 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
    }
            
            #line default
            #line hidden
            @__output.Write("</div>\n");
            
            #line 92 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 93 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The SNILS field's markup comes entirely from partial views. This control only chooses which
 // partial to use and wraps it in a container.
 if (Model.VisibleSnilsField) { 
            
            #line default
            #line hidden
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    ");
            
            #line 94 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The required flag picks between two partial views rather than adding a validation attribute
 // here.
 if (Model.RequiredFieldSnils) { 
            
            #line default
            #line hidden
            
            #line 95 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
    // Copies the current Snils value into a fresh SnilsRequiredViewModel, so the partial sees no
    // other model fields. RenderPartial writes straight to the response during rendering.
    Html.RenderPartial("SnilsRequired", new SnilsRequiredViewModel { Snils = Model.Snils });
            
            #line default
            #line hidden
            
            #line 96 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 } else { 
            
            #line default
            #line hidden
            
            #line 97 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
    // Non-required variant: the same Snils value, passed through SnilsViewModel to the Snils
    // partial.
    Html.RenderPartial("Snils", new SnilsViewModel { Snils = Model.Snils });
            
            #line default
            #line hidden
            
            #line 98 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 } 
            
            #line default
            #line hidden
            @__output.Write("</div>\n");
            
            #line 100 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 101 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // The number field follows the same pattern as SNILS: a visibility check, then a partial chosen
 // by the required flag.
 if (Model.VisibleNumberField) { 
            
            #line default
            #line hidden
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    ");
            
            #line 102 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Chooses NumberRequired when RequiredFieldNumber is true, otherwise Number.
 if (Model.RequiredFieldNumber) { 
            
            #line default
            #line hidden
            
            #line 103 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
    // Passes only the Number value to the required-number partial.
    Html.RenderPartial("NumberRequired", new NumberRequiredViewModel { Number = Model.Number });
            
            #line default
            #line hidden
            
            #line 104 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 } else { 
            
            #line default
            #line hidden
            
            #line 105 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
    // Non-required variant, using NumberViewModel and the Number partial.
    Html.RenderPartial("Number", new NumberViewModel { Number = Model.Number });
            
            #line default
            #line hidden
            
            #line 106 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 } 
            
            #line default
            #line hidden
            @__output.Write("</div>\n");
            
            #line 108 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 109 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // With a null map, no additional-property blocks are rendered. An empty map also renders none,
 // because the loop body never runs.
 if (Model.EmployeeAdditionalPropertiesMap != null) { 
            
            #line default
            #line hidden
            
            #line 110 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
     // Each entry gives one block. The key is the visible title, and the value names which of the
     // five fixed model properties the input binds to.
     foreach (var field in Model.EmployeeAdditionalPropertiesMap)
    { 
            
            #line default
            #line hidden
            @__output.Write("<div class=\"calvanex-auth-by-create-user-field-container\">\n    <div class=\"calvanex" +
                    "-auth-by-create-user-field-title\">");
            
            #line 112 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                               // The key is HTML-encoded before it is written, so
                                               // markup inside a property title shows up as text.
                                               @__output.Write(Html.Encode(field.Key));
            
            #line default
            #line hidden
            @__output.Write("</div>\n\n    ");
            
            #line 114 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Only the values AdditionalProperty_0 through AdditionalProperty_4 produce an input. Any other
 // value still gets its title div and the required-message check, but no input, since the switch
 // has no default branch.
 switch (field.Value)
        {
            
            #line default
            #line hidden
            
            #line 115 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Each case binds to its own property. The id is suffixed with -name and the title is the map
 // key, so hovering shows the property's caption.
 case "AdditionalProperty_0": 
            
            #line default
            #line hidden
            @__output.Write("<div>");
            
            #line 116 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            // Renders the data-val-additionalproperty0filled rule with the localized required
            // text, and posts under the name AdditionalProperty_0.
            @__output.Write(Html.TextBoxFor(m => m.AdditionalProperty_0, new {
                        data_bind="value: AdditionalProperty_0",
                        id="AdditionalProperty_0-name",
                        @class="calvanex-auth-by-create-user-input",
                        title=field.Key,
                        data_val_additionalproperty0filled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                        data_val="true"
                    })); 
            
            #line default
            #line hidden
            @__output.Write("\n            </div>\n                ");
            
            #line 123 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            break; 
            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Same shape as the case above, for AdditionalProperty_1 and its additionalproperty1filled rule.
 case "AdditionalProperty_1": 
            
            #line default
            #line hidden
            @__output.Write("<div>");
            
            #line 125 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            @__output.Write(Html.TextBoxFor(m => m.AdditionalProperty_1, new {
                        data_bind="value: AdditionalProperty_1",
                        id="AdditionalProperty_1-name",
                        @class="calvanex-auth-by-create-user-input",
                        title=field.Key,
                        data_val_additionalproperty1filled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                        data_val="true"
                    })); 
            
            #line default
            #line hidden
            @__output.Write("\n                </div>\n                ");
            
            #line 132 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            break; 
            
            #line default
            #line hidden
            
            #line 133 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Same shape as the case above, for AdditionalProperty_2.
 case "AdditionalProperty_2": 
            
            #line default
            #line hidden
            @__output.Write("<div>");
            
            #line 134 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            @__output.Write(Html.TextBoxFor(m => m.AdditionalProperty_2, new {
                        data_bind="value: AdditionalProperty_2",
                        id="AdditionalProperty_2-name",
                        @class="calvanex-auth-by-create-user-input",
                        title=field.Key,
                        data_val_additionalproperty2filled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                        data_val="true"
                    })); 
            
            #line default
            #line hidden
            @__output.Write("\n                </div>\n                ");
            
            #line 141 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            break; 
            
            #line default
            #line hidden
            
            #line 142 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Same shape as the case above, for AdditionalProperty_3.
 case "AdditionalProperty_3": 
            
            #line default
            #line hidden
            @__output.Write("<div>");
            
            #line 143 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            @__output.Write(Html.TextBoxFor(m => m.AdditionalProperty_3, new {
                        data_bind="value: AdditionalProperty_3",
                        id="AdditionalProperty_3-name",
                        @class="calvanex-auth-by-create-user-input",
                        title=field.Key,
                        data_val_additionalproperty3filled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                        data_val="true"
                    })); 
            
            #line default
            #line hidden
            @__output.Write("\n                </div>\n                ");
            
            #line 150 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            break; 
            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Same shape as the case above, for AdditionalProperty_4, the last of the five properties the
 // switch handles.
 case "AdditionalProperty_4": 
            
            #line default
            #line hidden
            @__output.Write("<div>");
            
            #line 152 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            @__output.Write(Html.TextBoxFor(m => m.AdditionalProperty_4, new {
                        data_bind="value: AdditionalProperty_4",
                        id="AdditionalProperty_4-name",
                        @class="calvanex-auth-by-create-user-input",
                        title=field.Key,
                        data_val_additionalproperty4filled = Calvanex.I18N.Calvanex.Auth.FieldIsRequired,
                        data_val="true"
                    })); 
            
            #line default
            #line hidden
            @__output.Write("\n                </div>\n                ");
            
            #line 159 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
            break; 
            
            #line default
            #line hidden
            
            #line 160 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 } 
            
            #line default
            #line hidden
            
            #line 161 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
 // Writes a message placeholder only when the property name appears in
 // RequiredFieldsEmployeeAdditional. For example, if the list holds AdditionalProperty_2, the
 // entry mapped to AdditionalProperty_2 gets one and the others do not. The null check stops
 // Contains from being called on a missing list.
 if (Model.RequiredFieldsEmployeeAdditional != null && Model.RequiredFieldsEmployeeAdditional.Contains(field.Value))
    { 
            
            #line default
            #line hidden
            // The span starts with the field-validation-valid class and
            // data-valmsg-replace="true", so unobtrusive validation swaps its text when the
            // matching input fails or passes.
            @__output.Write("<div class=\"calvanex-validation-error-new-form\">\n            <span class=\"fie" +
                    "ld-validation-valid\" data-valmsg-for=\"");
            
            #line 163 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                                                                                    // data-valmsg-for must equal the input's name
                                                                                    // attribute, which is the property name itself, so
                                                                                    // the value is attribute-encoded and written
                                                                                    // unchanged.
                                                                                    @__output.Write(Html.AttributeEncode(field.Value));
            
            #line default
            #line hidden
            @__output.Write("\" data-valmsg-replace=\"true\"></span>\n        </div>\n    ");
            
            #line 165 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            @__output.Write("</div>\n");
            
            #line 166 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            
            #line 167 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
}
            
            #line default
            #line hidden
            // The closing script runs on document ready. It turns the virtual-scroll container
            // into a modal dialog with autoOpen false, so the dialog opens only through
            // openDialogWindow.
            @__output.Write("<script type=\"text/javascript\">\n" +
                    "    $(function () {\n" +
                    "        var saveDialogTop = '';\n" +
                    "\n" +
                    "        $('#virtual-scroll-employee-appointment-container').olimpdialog({\n" +
                    "            autoOpen: false,\n" +
                    "            title: '");
            
            #line 172 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                      // Writes the localized dialog title inside a single-quoted JavaScript
                      // string.
                      @__output.Write(Calvanex.I18N.Calvanex.Appointment.TitleTreeDialog);
            
            #line default
            #line hidden
            // The dialog can be maximized. The two localized button labels written next become
            // object keys in the buttons map.
            @__output.Write("',\n" +
                    "            resizable: false,\n" +
                    "            modal: true,\n" +
                    "            canMaximize: true,\n" +
                    "            alternativeView: true,\n" +
                    "            buttons: {\n" +
                    "                '");
            
            #line 177 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                       // The Choose label is the key of the handler that commits the selection.
                       @__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);
            
            #line default
            #line hidden
            // Choose first runs clickHandler, which copies the tree selection into the hidden
            // input, tags and counter, and only then closes the dialog, so onClose never clears
            // the view before the selection is read.
            @__output.Write("': function () {\n" +
                    "                    clickHandler();\n" +
                    "\n" +
                    "                    $(this).olimpdialog('close');\n" +
                    "                },\n" +
                    "                '");
            
            #line 182 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                       @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // Cancel uses the object form so the button can carry the fixed id cancel-button, both
            // as its key and as its visible text.
            @__output.Write("': {\n                    text: '");
            
            #line 183 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                       // Writes the localized Cancel label again, this time as the button's text
                       // property.
                       @__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);
            
            #line default
            #line hidden
            // On open, the dialog reads #showOnlySelected, reloads the tree, centers itself and
            // saves its top position for restoring after unmaximize. Shift+Tab in the search box
            // moves focus to the title-bar close button. Any createItemRequest handler stored on
            // the element is removed before a new one is added, so reopening never stacks
            // handlers. On close, focus returns to the label and the view's raw data and flag are
            // reset. When maximized, the content is sized to calc(100% - 115px) and the scroll is
            // made 115 pixels shorter still. getAppointments collects the tag ids already shown,
            // indexes the posted tree by id, and adds a synthetic noItemId root when any tag id
            // contains it.
            @__output.Write("',\n" +
                    "                    id: 'cancel-button',\n" +
                    "                    click: function () {\n" +
                    "                        $(this).olimpdialog('close');\n" +
                    "                    }\n" +
                    "                }\n" +
                    "            },\n" +
                    "            onOpen: function (event) {\n" +
                    "                var dialog = event.uiDialog[0];\n" +
                    "                var showOnlySelected = $('#showOnlySelected').val();\n" +
                    "                getAppointments(showOnlySelected);\n" +
                    "                $(dialog).position({ my: \"center center\", at: \"center center\", of: window });\n" +
                    "                saveDialogTop = $(dialog).css('top');\n" +
                    "\n" +
                    "                $('#virtual-scroll-employee-appointment .search-input').on('keydown', function (e) {\n" +
                    "                    if (e.shiftKey && e.keyCode === $.ui.keyCode.TAB) {\n" +
                    "                        var btnTitlebarWndClose = $(\".calvanex-dialog-titlebar-close\")[0];\n" +
                    "                        if (btnTitlebarWndClose)\n" +
                    "                            btnTitlebarWndClose.focus();\n" +
                    "                        e.preventDefault();\n" +
                    "                    }\n" +
                    "                });\n" +
                    "\n" +
                    "                const virtualScroll = document.getElementById('virtual-scroll-employee-appointment');\n" +
                    "                if (virtualScroll.createItemRequestHandler)\n" +
                    "                    virtualScroll.removeEventListener('createItemRequest', virtualScroll.createItemRequestHandler);\n" +
                    "                virtualScroll.createItemRequestHandler = (event) => {\n" +
                    "                    virtualScroll.externalCreateItemFromSearch(event.detail?.name);\n" +
                    "                };\n" +
                    "                virtualScroll.addEventListener('createItemRequest', virtualScroll.createItemRequestHandler);\n" +
                    "            },\n" +
                    "            onClose: function () {\n" +
                    "                var appointment_label = $('#appointment-select-label');\n" +
                    "                if (appointment_label)\n" +
                    "                    appointment_label.focus();\n" +
                    "\n" +
                    "                employeeAppointmentView = $(\"#virtual-scroll-employee-appointment\")[0];\n" +
                    "                if (employeeAppointmentView) {\n" +
                    "                    employeeAppointmentView.showSelectedFlag = false;\n" +
                    "                    employeeAppointmentView.raw = [];\n" +
                    "                }\n" +
                    "            }\n" +
                    "        });\n" +
                    "\n" +
                    "        $('#virtual-scroll-employee-appointment-container').on(\"dialogMaximized\", function (event, dialog) {\n" +
                    "            dialog.uiDialog.css({\n" +
                    "                'top': '0',\n" +
                    "                'bottom': '0',\n" +
                    "                'border-radius': '0'\n" +
                    "            });\n" +
                    "            dialog.element.height('calc(100% - 115px)');\n" +
                    "            $('#virtual-scroll-employee-appointment')[0].height = dialog.element.height()-115;\n" +
                    "        });\n" +
                    "\n" +
                    "        $('#virtual-scroll-employee-appointment-container').on(\"dialogUnmaximized\", function (event, dialog) {\n" +
                    "            setDialogSize();\n" +
                    "            dialog.element.css('min-height', '');\n" +
                    "            dialog.uiDialog.css({\n" +
                    "                'top': saveDialogTop,\n" +
                    "                'bottom': '',\n" +
                    "                'border-radius': ''\n" +
                    "            });\n" +
                    "        });\n" +
                    "\n" +
                    "        $('#appointment-select-label').on(\"keydown\", function (event) {\n" +
                    "            if (event.keyCode == $.ui.keyCode.ENTER) {\n" +
                    "                openAppointmentSelectWindow(false);\n" +
                    "                return;\n" +
                    "            }\n" +
                    "        });\n" +
                    "    });\n" +
                    "\n" +
                    "    function openAppointmentSelectWindow(showOnlySelected) {\n" +
                    "        $('.field-validation-valid[data-valmsg-for=\"AppointmentNames\"]').text(\"\");\n" +
                    "\n" +
                    "        $('#showOnlySelected').val(showOnlySelected);\n" +
                    "        openDialogWindow();\n" +
                    "    }\n" +
                    "\n" +
                    "    function getAppointments(showOnlySelected) {\n" +
                    "        //посмотреть метод для создания пользователя с должностями\n" +
                    "        $.post('/Admin/GroupsTreeData/GetAppointmentTree', function (data) {\n" +
                    "            var appointmentIds = [];\n" +
                    "            $('#appointments-view .tag-text').each(function () {\n" +
                    "                appointmentIds.push($(this).data().itemId);\n" +
                    "            });\n" +
                    "\n" +
                    "            var employeeAppointmentView = $(\"#virtual-scroll-employee-appointment\")[0];\n" +
                    "            if (!employeeAppointmentView)\n" +
                    "                return;\n" +
                    "\n" +
                    "            if (appointmentIds.length > 0) {\n" +
                    "                var defaultId = 'noItemId';\n" +
                    "\n" +
                    "                var dataMap = {};\n" +
                    "                for (var i = 0; i < data.length; i++) {\n" +
                    "                    dataMap[data[i].id] = data[i];\n" +
                    "                }\n" +
                    "\n" +
                    "                var needsDefaultItem = false;\n" +
                    "                for (var j = 0; j < appointmentIds.length; j++) {\n" +
                    "                    if (appointmentIds[j].indexOf(defaultId) >= 0) {\n" +
                    "                        needsDefaultItem = true;\n" +
                    "                        break;\n" +
                    "                    }\n" +
                    "                }\n" +
                    "\n" +
                    "                if (needsDefaultItem && !dataMap[defaultId]) {\n" +
                    "                    var defaultItem = {\n" +
                    "                        id: defaultId,\n" +
                    "                        name: '");
            
            #line 287 "..\..\Views\AuthUser\CreateUserAdditionalFields.ascx"
                          // Writes the localized empty-group name as the synthetic root's title.
                          // The root has enabled set to false, so it cannot be selected itself.
                          @__output.Write(Calvanex.I18N.Calvanex.Group.EmptyGroup);
            
            #line default
            #line hidden
            // Tag ids containing noItemId are rebuilt as level-one children of that root, with
            // names taken from the id: noItemId_Senior_Engineer becomes Senior_Engineer, then
            // Senior Engineer. Other ids that exist in the tree are marked selected. clickHandler
            // runs only from Choose and always returns true, which openMobileDialogWindow relies
            // on. openMobileDialogWindow swaps the form for a tab and unbinds earlier button
            // clicks before binding new ones. setDialogSize on desktop: a 1200-pixel width gives
            // min(1190, 860) = 860, 700 gives 690, and 1400 gives 1288; a 900-pixel height gives
            // 768 and 600 gives 590. renderTags uses let for tagId, so each close handler removes
            // its own id. renderCircle(-1) decrements the shown count, so "3" becomes 2.
            // getSelectedAppointments keeps only ids containing a# or noItemId_, which drops the
            // noItemId root. The hidden value joins names with '#', so Engineer and Manager give
            // Engineer#Manager.
            @__output.Write("',\n" +
                    "                        parent: \"\",\n" +
                    "                        level: 0,\n" +
                    "                        enabled: false,\n" +
                    "                        expanded: true,\n" +
                    "                        children: [],\n" +
                    "                        height: 40\n" +
                    "                    };\n" +
                    "                    data.push(defaultItem);\n" +
                    "                    dataMap[defaultId] = defaultItem;\n" +
                    "                }\n" +
                    "\n" +
                    "                for (var j = 0; j < appointmentIds.length; j++) {\n" +
                    "                    var currentId = appointmentIds[j];\n" +
                    "                    var isDefaultChild = currentId.indexOf(defaultId) >= 0;\n" +
                    "\n" +
                    "                    if (isDefaultChild) {\n" +
                    "                        var newAppointment = {\n" +
                    "                            children: [],\n" +
                    "                            enabled: true,\n" +
                    "                            expanded: false,\n" +
                    "                            height: 40,\n" +
                    "                            id: currentId,\n" +
                    "                            level: 1,\n" +
                    "                            name: currentId.replace('noItemId_', '').replace(/_/g, ' '),\n" +
                    "                            parent: defaultId,\n" +
                    "                            selected: true\n" +
                    "                        };\n" +
                    "\n" +
                    "                        data.push(newAppointment);\n" +
                    "                        dataMap[currentId] = newAppointment;\n" +
                    "\n" +
                    "                        if (dataMap[defaultId])\n" +
                    "                            dataMap[defaultId].children.push(newAppointment);\n" +
                    "                    } else {\n" +
                    "                        if (dataMap[currentId])\n" +
                    "                            dataMap[currentId].selected = true;\n" +
                    "                    }\n" +
                    "                }\n" +
                    "            }\n" +
                    "\n" +
                    "            employeeAppointmentView.raw = data;\n" +
                    "            employeeAppointmentView.showSelectedFlag = showOnlySelected;\n" +
                    "        });\n" +
                    "    }\n" +
                    "\n" +
                    "    function clickHandler() {\n" +
                    "\n" +
                    "        var items = getSelectedAppointments();\n" +
                    "\n" +
                    "        updateAppointmentHiddenValue(items);\n" +
                    "        $('#appointment-hidden-name').valid();\n" +
                    "\n" +
                    "        renderTags('#appointments-view', items, true);\n" +
                    "        renderCircle(items.length);\n" +
                    "\n" +
                    "        if (items.length > 0)\n" +
                    "            setMessage($('#appointments-view'), '');\n" +
                    "\n" +
                    "        return true;\n" +
                    "    }\n" +
                    "\n" +
                    "    function openMobileDialogWindow(tabSelector, loadFunc, clickHandler) {\n" +
                    "        var mainHeader = $('.virtual-scrolling-back').text();\n" +
                    "        loadFunc();\n" +
                    "        $('#calvanex-header-simple').hide();\n" +
                    "        $('#create-user-form').hide();\n" +
                    "        $('.login-button-container-m').addClass('d-none');\n" +
                    "        $('#calvanex-header-simple').hide();\n" +
                    "        $(tabSelector).show();\n" +
                    "        $(tabSelector + ' button').removeClass('d-none');\n" +
                    "        $(tabSelector + ' button.cancel-button, ' + tabSelector + ' button.confirm-button').off('click');\n" +
                    "        $('.background-m').addClass('no-background');\n" +
                    "\n" +
                    "        $(tabSelector + ' button.cancel-button, .virtual-scrolling-back').on('click', function () {\n" +
                    "            $('#calvanex-header-simple').show();\n" +
                    "            $('#create-user-form').show();\n" +
                    "            $('.login-button-container-m').removeClass('d-none');\n" +
                    "            $('#calvanex-header-simple').show();\n" +
                    "            $('.background-m').removeClass('no-background');\n" +
                    "            $(tabSelector).hide();\n" +
                    "        });\n" +
                    "\n" +
                    "        $(tabSelector + ' button.confirm-button').on('click', function () {\n" +
                    "            if (clickHandler()) {\n" +
                    "                $('#calvanex-header-simple').show();\n" +
                    "                $('#create-user-form').show();\n" +
                    "                $('.login-button-container-m').removeClass('d-none');\n" +
                    "                $('.login-button-container-m').removeClass('d-calvanex-dialog-title-user-dialognone');\n" +
                    "                $('#calvanex-header-simple').show();\n" +
                    "                $('.background-m').removeClass('no-background');\n" +
                    "                $(tabSelector).hide();\n" +
                    "            }\n" +
                    "        });\n" +
                    "    }\n" +
                    "\n" +
                    "\n" +
                    "    function openDialogWindow() {\n" +
                    "        setDialogSize();\n" +
                    "        $('#virtual-scroll-employee-appointment-container').olimpdialog('open');\n" +
                    "    }\n" +
                    "\n" +
                    "    function setDialogSize() {\n" +
                    "        var isMobile = $.Calvanex.isMobileDevice();\n" +
                    "\n" +
                    "        if (isMobile) {\n" +
                    "            var width = window.innerWidth;\n" +
                    "            var height = window.innerHeight;\n" +
                    "        }\n" +
                    "        else {\n" +
                    "            var width = window.innerWidth < 1328\n" +
                    "                ? Math.max(0, Math.min(window.innerWidth - 10, 860))\n" +
                    "                : 1288;\n" +
                    "\n" +
                    "            var height = window.innerHeight <= 1024\n" +
                    "                ? Math.max(0, Math.min(window.innerHeight - 10, 768))\n" +
                    "                    : 828;\n" +
                    "        }\n" +
                    "\n" +
                    "        $('#virtual-scroll-employee-appointment-container').olimpdialog('changeSizeOptions', width, height);\n" +
                    "    }\n" +
                    "\n" +
                    "    function changeWindowHeader(isMainTab, mainHeader) {\n" +
                    "        var selector = $('.virtual-scrolling-back');\n" +
                    "        var newHeader;\n" +
                    "        var content = $(selector);\n" +
                    "        content.empty();\n" +
                    "        if (isMainTab) {\n" +
                    "            newHeader = $('<span></span>').text(mainHeader);\n" +
                    "            content.append(newHeader);\n" +
                    "            $('.virtual-scrolling-back').css('margin-left', '0px');\n" +
                    "        }\n" +
                    "        else {\n" +
                    "            var svgIcon = $('<i class=\"arrow-icon\"></i>');\n" +
                    "            content.append(svgIcon);\n" +
                    "            newHeader = $('<span class=\"back-header\">' + $.i18n.t('Return') + '</span>');\n" +
                    "            content.append(newHeader);\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    function renderTags(selector, items, withDelete) {\n" +
                    "        var content = $(selector);\n" +
                    "        content.empty();\n" +
                    "        var tagsList = $(\"<ul class='tags-list'></ul>\");\n" +
                    "\n" +
                    "        content.append(tagsList);\n" +
                    "\n" +
                    "        content.off('item-removed').on('item-removed', function () {\n" +
                    "            if (selector == '#appointments-view') {\n" +
                    "                setMessage($('#appointments-view'), '');\n" +
                    "            }\n" +
                    "        });\n" +
                    "\n" +
                    "        for (var i = 0; i < items.length; i++) {\n" +
                    "\n" +
                    "            var tagName = items[i].name;\n" +
                    "            let tagId = items[i].id;\n" +
                    "            var li = $('<li tabindex=\"0\" class=\"appointment-item-tag\"></li>');\n" +
                    "            li.append($('<div class=\"tag-text\"></div>').attr('data-item-id', items[i].id).text(tagName));\n" +
                    "\n" +
                    "            if (withDelete) {\n" +
                    "                var tagCloseIcon = $('<div class=\"tag-close-icon\"></div>');\n" +
                    "\n" +
                    "                tagCloseIcon.on('click', function (e) {\n" +
                    "                    $(this).parent().remove();\n" +
                    "                    $(selector).trigger('item-removed');\n" +
                    "                    unselectAppointmentFromTree(tagId);\n" +
                    "                    syncHiddenWithDom(selector);\n" +
                    "                    $('#appointment-hidden-name').valid();\n" +
                    "                    renderCircle(-1);\n" +
                    "                });\n" +
                    "\n" +
                    "                li.on('keydown', function (e) {\n" +
                    "                    if (e.keyCode == $.ui.keyCode.ENTER) {\n" +
                    "                        $(this).remove();\n" +
                    "                        $(selector).trigger('item-removed');\n" +
                    "                        $('#appointment-select-label')[0].focus();\n" +
                    "                        unselectAppointmentFromTree(tagId);\n" +
                    "                        syncHiddenWithDom(selector);\n" +
                    "                        $('#appointment-hidden-name').valid();\n" +
                    "                        renderCircle(-1);\n" +
                    "                    }\n" +
                    "                });\n" +
                    "\n" +
                    "                var svgIcon = '<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"18\" height=\"18\" viewBox=\"0 0 32 32\"><path d=\"M0 0h32v32H0z\" style=\"fill:none\"/><path data-name=\"Vector\" d=\"M12.867 0 0 12.867M12.867 12.867 0 0\" transform=\"translate(9.567 9.567)\"style=\"stroke:#ffffff;stroke-linecap:round;stroke-linejoin:round;stroke-width:2px;fill:none\"/></svg>';\n" +
                    "                tagCloseIcon.append(svgIcon);\n" +
                    "\n" +
                    "                li.append(tagCloseIcon);\n" +
                    "            }\n" +
                    "            tagsList.append(li);\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    function renderCircle(count) {\n" +
                    "        var appointmentCount = $(\"#appointment-count-m\");\n" +
                    "\n" +
                    "        if (count >= 0) {\n" +
                    "            appointmentCount.text(count);\n" +
                    "        } else {\n" +
                    "            var decrementedValue = appointmentCount.text() - 1;\n" +
                    "            appointmentCount.text(decrementedValue);\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    function getSelectedAppointments() {\n" +
                    "        var branches;\n" +
                    "\n" +
                    "        branches = $('#virtual-scroll-employee-appointment')[0].selectedNodes;\n" +
                    "\n" +
                    "        var items = [];\n" +
                    "        if (branches && branches.length > 0) {\n" +
                    "            for (var i = 0; i < branches.length; i++) {\n" +
                    "                if (branches[i].id.indexOf('a#') >= 0 || branches[i].id.indexOf('noItemId_') >= 0) {\n" +
                    "                    items.push({ id: branches[i].id,  name: branches[i].name });\n" +
                    "                }\n" +
                    "            }\n" +
                    "        }\n" +
                    "\n" +
                    "        return items;\n" +
                    "    }\n" +
                    "\n" +
                    "    function unselectAppointmentFromTree(appointmentId) {\n" +
                    "        var virtualScroll = $('#virtual-scroll-employee-appointment')[0];\n" +
                    "        if (!virtualScroll || !virtualScroll.selectedNodes) return;\n" +
                    "\n" +
                    "        for (var i = 0; i < virtualScroll.selectedNodes.length; i++) {\n" +
                    "            if (virtualScroll.selectedNodes[i].id === appointmentId) {\n" +
                    "                virtualScroll.selectedNodes[i].selected = false;\n" +
                    "                virtualScroll.selectedNodes.splice(i, 1);\n" +
                    "                break;\n" +
                    "            }\n" +
                    "        }\n" +
                    "    }\n" +
                    "\n" +
                    "    function updateAppointmentHiddenValue(selectedAppointments) {\n" +
                    "        $('#appointment-hidden-name').val(selectedAppointments.map(item => item.name).join('#')).trigger('change');\n" +
                    "    }\n" +
                    "\n" +
                    "    function syncHiddenWithDom(selector) {\n" +
                    "        var remainingItems = [];\n" +
                    "        $(selector + ' .tag-text').each(function () {\n" +
                    "            remainingItems.push({\n" +
                    "                id: $(this).data().itemId,\n" +
                    "                name: $(this).text()\n" +
                    "            });\n" +
                    "        });\n" +
                    "        updateAppointmentHiddenValue(remainingItems);\n" +
                    "    }\n" +
                    "</script>");
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Registers __RenderTree as this control's render delegate, so rendering writes the markup
        /// above instead of walking a child-control tree.
        /// </summary>
        private void @__BuildControlTree(CreateUserAdditionalFieldsUserControl @__ctrl) {
            // The delegate is bound to this instance, so Model and Html inside __RenderTree refer
            // to this control even when @__ctrl is passed in.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// The runtime calls this during construction and setup, before rendering. The steps inside
        /// must keep their order.
        /// </summary>
        protected override void FrameworkInitialize() {
            // The base initialization runs first, before the string resource and the render
            // delegate are set up.
            base.FrameworkInitialize();
            // Points the control at the shared string resource, using offset 0.
            this.SetStringResourcePointer(@__stringResource, 0);
            // Registers the render delegate last, after base setup, so the render path is in place
            // before any rendering occurs.
            this.@__BuildControlTree(this);
        }
    }
}
