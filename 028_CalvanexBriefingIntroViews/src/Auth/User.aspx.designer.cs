using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.Briefing.Intro.Views.Auth {
    public partial class UserPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Briefing.Intro.ViewModels.CreateUserViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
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
        
        private void __BuildControlTree(UserPage __ctrl) {
            #line 2 "..\..\Auth\User.aspx"
            this.MasterPageFile = "/Views/Shared/BriefingIntroUser.master";
            
            #line default
            #line hidden
            this.InitializeCulture();
            
            #line 3 "..\..\Auth\User.aspx"
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_4));
            
            #line default
            #line hidden
            
            #line 3 "..\..\Auth\User.aspx"
            __ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\t\n\n"));
            
            #line default
            #line hidden
            
            #line 129 "..\..\Auth\User.aspx"
            this.AddContentTemplate("Calvanex_BriefingIntroUser_AfterBody", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_5));
            
            #line default
            #line hidden
            
            #line 129 "..\..\Auth\User.aspx"
            __ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            
            #line default
            #line hidden
            
            #line 135 "..\..\Auth\User.aspx"
            this.AddContentTemplate("Calvanex_BriefingIntroUser_Js", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_6));
            
            #line default
            #line hidden
        }
        
        private void __Render__bctrl_4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    \n    ");

    Html.EnableClientValidation();

    
            __output.Write("<div id=\"briefing-intro-auth-container\" class=\"briefing-intro-container\">\n        ");

            using (Html.BeginForm("User", "Auth", FormMethod.Post, new {id="user-auth-form", autocomplete="off"}))
            {
            
            __output.Write("<h1>");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.RegistrationTitle);

            __output.Write("</h1>\n            <div class=\"tip\" id=\"tip\"></div>\n            \n            <div class=\"calvanex-form\">\n\n                <div class=\"calvanex-form-row\">\n                    <label class=\"calvanex-label\">\n                        ");

                                                        __output.Write(Html.LabelFor(m => m.FullName));

                        __output.Write("\n                    </label>\n                    <div class=\"calvanex-input calvanex-input-icon calvanex-input-icon-edit\">\n                        ");

                                                        __output.Write(Html.TextBoxFor(m => m.FullName, new {id="full-name", autofocus="autofocus", @class="custom-validate-field"}));

                                  
            
            __output.Write("\n                        <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.FullName));

            __output.Write("</div>\n                    </div>\n                </div>\n\n                <div class=\"calvanex-form-row\">\n                    <label class=\"calvanex-label\">\n                        ");

                                                        __output.Write(Html.LabelFor(m => m.BirthDate));

                        __output.Write("\n                    </label>\n                    <div class=\"calvanex-input calvanex-input-icon calvanex-datepicker-alternative\">\n                        ");

                        __output.Write(Html.TextBoxFor(m => m.BirthDate, new Dictionary<string, object> {{"id", "birth-date"},
                                                                            {"data-kb-allow", "numbers,system.erase-*,system.navigate-*,'.'"}})
                                      );

                          
            
            __output.Write("\n                        <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.BirthDate));

            __output.Write("</div>\n                    </div>\n                </div>\n\n                ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Company).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.CompanyName));

                            __output.Write("\n                        </label>\n                        <div>\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.CompanyName, new {id="company-name", @class="custom-validate-field"}));

                                                            
            
            __output.Write("\n                        </div>\n                         <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.CompanyName));

            __output.Write("</div>\n                    </div>\n                ");
 } 
            
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Subdivision).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.SubdivisionName));

                            __output.Write("\n                        </label>\n                        <div>\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.SubdivisionName, new {id="subdivision-name", @class="custom-validate-field"}));

                                                            
            
            __output.Write("\n                        </div>\n                        <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.SubdivisionName));

            __output.Write("</div>\n                    </div>\n                ");
 } 
            
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Placement).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.PlacementName));

                            __output.Write("\n                        </label>\n                        <div>\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.PlacementName, new {id="placement-name", @class="custom-validate-field"}));

                                                            
            
            __output.Write("\n                        </div>\n                        <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.PlacementName));

            __output.Write("</div>\n                    </div>\n                ");
 } 
            
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Appointment).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.AppointmentName));

                            __output.Write("\n                        </label>\n                        <div>\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.AppointmentName, new {id="appointment-name", @class="custom-validate-field"}));

                                                            
            
            __output.Write("\n                        </div>\n                        <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.AppointmentName));

            __output.Write("</div>\n                    </div>\n                ");
 } 
            
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Number).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.Number));

                            __output.Write("\n                        </label>\n                        <div class=\"calvanex-input calvanex-input-icon calvanex-input-icon-edit\">\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.Number, new {@class="custom-validate-field"}));

                                                            
                                                            
            
            __output.Write("\n                            <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.Number));

            __output.Write("</div>\n                        </div>\n                    </div>\n                ");
 } 
            
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).NotDisplay) { 
            
            __output.Write("<div class=\"calvanex-form-row\">\n                        <label class=\"calvanex-label\">\n                            ");

                                                            __output.Write(Html.LabelFor(m => m.HireDate));

                            __output.Write("\n                        </label>\n                        <div class=\"calvanex-input calvanex-input-icon calvanex-datepicker-alternative\">\n                            ");

                                                            __output.Write(Html.TextBoxFor(m => m.HireDate, new Dictionary<string, object> {{"id", "hire-date"},
                                                                                                                                            {"data-kb-allow", "numbers,system.erase-*,system.navigate-*,'.'"}})
                                                                          );

                              
            
            __output.Write("\n                            <div class=\"calvanex-validation-error\">");

            __output.Write(Html.ValidationMessageFor(m => m.HireDate));

            __output.Write("</div>\n                        </div>\n                    </div>\n                ");
 } 
            
            __output.Write("</div>\n            <div id=\"auth-submit\" class=\"btn calvanex-button-alternative\">");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.Continue); 
            __output.Write("</div>\n        ");

            } 
        
			
            __output.Write("</div>\n\n");

    }
        
        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl) {
				__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_4));
		}

        private void __Render__bctrl_5(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n   \n    ");
 Html.RenderPartial("Keyboard"); 

    }
        
        private void __BuildControl__bctrl_5(System.Web.UI.Control __ctrl) {
				__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_5));
		}
        
        private void __Render__bctrl_6(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <script type=\"text/javascript\">\n        $.validator.methods.required = (function (required) {\n            return function (value, element, o) {\n                return !$(element).hasClass(\"watermark\") && required.apply(this, [value, element, o]);\n            };\n        })($.validator.methods.required);\n\n        $.validator.setDefaults({ onkeyup: false, onfocusin: false, onfocusout: false, focusInvalid: false });\n\n        var hideAllWatermarks = $.watermark.hideAll;\n        $.watermark.hideAll = function () {\n            if (!$('form').validate().errorList.length)\n                hideAllWatermarks();\n        }\n\n        $(function () {\n            var lastRow = $('.form-table tr').last(),\n                birthDateInput = $('#birth-date'),\n                hireDateInput = $('#hire-date'),\n                form = $('#user-auth-form'),\n                company = $('#company-name'),\n                appointment = $('#appointment-name'),\n                placement = $('#placement-name');\n                subdivision = $('#subdivision-name');\n\n            lastRow && lastRow.addClass('last');\n\n            var imaskBirthDate, imaskHireDate,\n                isIE = window.navigator.userAgent.indexOf('MSIE ') > -1 || window.navigator.userAgent.indexOf('Trident/') > -1;\n\n            var imasks = {};\n\n            if (!isIE) {\n                imaskBirthDate = new IMask(birthDateInput[0], {\n                    mask: Date,\n                    min: new Date(1920, 0, 1),\n                    max: new Date(),\n                    lazy: false\n                });\n\n                birthDateInput.data(\"imask\", imaskBirthDate);\n                imasks[birthDateInput[0].id] = imaskBirthDate;\n\n                ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).NotDisplay) { 
            
            __output.Write("\n                    if (hireDateInput.length > 0) {\n                        imaskHireDate = new IMask(hireDateInput[0], {\n                            mask: Date,\n                            min: new Date(1920, 0, 1),\n                            max: new Date(),\n                            lazy: false\n                        });\n\n                        hireDateInput.data(\"imask\", imaskHireDate);\n                        imasks[hireDateInput[0].id] = imaskHireDate;\n                    }\n                ");
 } 
            
            __output.Write("\n            }\n\n            $(\"#auth-submit\").click(function () {\n                if (processFormValidate())\n                    form.submit();  \n            });\n\n            $('#keyboard').olimpkeyboard({\n                onEnter: function (e) {\n                    if (processFormValidate())\n                        form.submit();\n                },\n                imask: imasks\n            }).find('.kb-button').olimpbutton();\n\n            $('#keyboard .keyboard-shortcut').on('click', function () {\n                $('body').toggleClass('keyboard-visible');\n                setContentBlockPosition();\n            });\n\n            $('#full-name').watermark('");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.FullNameWatermark);

            __output.Write("');\n\n            birthDateInput.watermark('");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.BirthDateWatermark);

            __output.Write("');\n            birthDateInput.olimpdatepicker({\n                alternativeView: true,\n                validate: {\n                    required: true,\n                    requiredMessage: '");

            __output.Write(string.Format(Calvanex.I18N.PlatformShared.RequiredInvalid, Calvanex.I18N.Calvanex.BriefingIntro.Auth.BirthDate));

            __output.Write("',\n                    validDate: true,\n                    validDateMessage: '");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.DateIsNotValid);

            __output.Write("',\n                    dateMustBeInPeriod: true,\n                    dateMustBeInPeriodMessage: '");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.DateIsNotValid);

            __output.Write("'\n                }\n            });\n\n             ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).NotDisplay) { 
            
            __output.Write("\n                hireDateInput.watermark('");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.HireDateWatermark);

            __output.Write("');\n                hireDateInput.olimpdatepicker({\n                    alternativeView: true,\n                    validate: {\n                        required: true,\n                        requiredMessage: '");

            __output.Write(string.Format(Calvanex.I18N.PlatformShared.RequiredInvalid, Calvanex.I18N.Calvanex.BriefingIntro.Auth.HireDate));

            __output.Write("',\n                        validDate: true,\n                        validDateMessage: '");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.HireDateIsNotValid);

            __output.Write("',\n                        dateMustBeInPeriod: true,\n                        dateMustBeInPeriodMessage: '");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.HireDateIsNotValid);

            __output.Write("'\n                    }\n                });\n            ");
 } 
            
            __output.Write("\n\n            $('.ui-datepicker-trigger').on('click', function () {\n                var rectTrigger = $('.ui-datepicker-trigger')[0].getBoundingClientRect();\n\n                $('#ui-datepicker-div').css({\n                    position: 'absolute',\n                    display: 'block',\n                    width: '258px',\n                    left: rectTrigger.left - 267 + 'px'\n                });\n            });\n\n            $(\"form\").bind(\"invalid-form.validate\", function () {\n                var $self = $(this),\n                    errors = $self.validate().errorList;\n\n                $self.find('table.calvanex-modern-combobox').css('border', '');\n\n                for (var i = 0; i < errors.length; i++) {\n                    var $el = $(errors[i].element);\n                    if ($el.is('input.calvanex-combobox-input'))\n                        $el.parents('table.calvanex-modern-combobox').addClass('calvanex-modern-combobox-validation-error');\n                }\n            });\n\n            ");
 if (Model.AlwaysShowKeyboard) { 
            
            __output.Write("\n                $('body').addClass('keyboard-visible');\n            ");
 } 
            
            
            if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Company).NotDisplay) {
            
            __output.Write("\n                company.combobox({\n                    alternativeView: true,\n                    source: function (request, response) {\n                        $.post('");
 __output.Write(Url.Action("GetCompanies"));

            
            __output.Write("', { filter: request.term }, response);\n                    }\n                });\n            ");

            }
            if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Appointment).NotDisplay) {
            
            __output.Write("\n                appointment.combobox({\n                    alternativeView: true,\n                    source: function (request, response) {\n                        $.post('");
 __output.Write(Url.Action("GetAppointments"));

            
            __output.Write("', { filter: request.term }, response);\n                    }\n                });\n            ");

            }
            if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Subdivision).NotDisplay) {
            
            
            __output.Write("\n                subdivision.combobox({\n                    alternativeView: true,\n                    source: function (request, response) {\n                        $.post('");
 __output.Write(Url.Action("GetSubdivisions"));

            
            __output.Write("', { filter: request.term }, response);\n                    }\n                });\n            ");

            }
            
            
            __output.Write("\n\n            var tipArray = ['");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplain);

            
            __output.Write("', '");

            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForBirth);

            __output.Write("'];\n\n            ");
 if (((Calvanex.Models.Property)Model.FieldsSettingsModel.Company).IsRequired) { 
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForCompany);

            
            __output.Write("');\n            ");
 } 
            
            
            if (((Calvanex.Models.Property)Model.FieldsSettingsModel.Subdivision).IsRequired) {
            
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForSubdivision);

            
            __output.Write("');\n            ");
 } 
            
            
            if (((Calvanex.Models.Property)Model.FieldsSettingsModel.Placement).IsRequired) {
            
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForPlacement);

            
            __output.Write("');\n            ");
 } 
            
            
            if (((Calvanex.Models.Property)Model.FieldsSettingsModel.Appointment).IsRequired) {
            
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForAppointment);

            
            __output.Write("');\n            ");
 } 
            
            
            if (((Calvanex.Models.Property)Model.FieldsSettingsModel.Number).IsRequired) {
            
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForNumber);

            
            __output.Write("');\n            ");
 } 
            
            
            if (((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).IsRequired) {
            
            
            __output.Write("\n            tipArray.push('");
 __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.CreateUserExplainForHireDate);

            
            __output.Write("');\n            ");
 } 
            
            
            __output.Write("\n\n            $(\"#tip\").text([tipArray.slice(0, -1).join(', '), tipArray.slice(-1)[0]].join(tipArray.length < 2 ? '' : ' ");
            __output.Write(Calvanex.I18N.Calvanex.BriefingIntro.Auth.And);

            
            __output.Write(" '));\n\n            ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.Placement).NotDisplay) { 
            
            
            __output.Write("\n            placement.combobox({\n                alternativeView: true,\n                source: function (request, response) {\n                    $.post('");
 __output.Write(Url.Action("GetPlacement"));

            
            __output.Write("', { filter: request.term }, response);\n                }\n            });\n            ");
 } 
            
            
            __output.Write("\n\n            $(\"#briefing-intro-content-wrapper\").scroll(function () {\n                birthDateInput.datepicker(\"hide\");\n\n                ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).NotDisplay) { 
            
            __output.Write("\n                    hireDateInput.datepicker(\"hide\");\n                ");
 } 
            
            
            __output.Write("\n\n                $(\".calvanex-combobox-input\").each(function (index, combobox) {\n                    var autocomplete = $(combobox).data(\"ui-autocomplete\");\n                    if (autocomplete)\n                        autocomplete[\"close\"]();\n                });\n            });\n\n            function ElementValidate($input) {\n                var validator = form.validate();\n                return validator.element($input);\n            }\n\n            function ShowElementValidateMessage($input) {\n                var isElementValid = ElementValidate($input);\n                var isRemoteValid = remoteValid($input);\n\n                if ($input.hasClass(\"calvanex-combobox-input\") && !(isElementValid && isRemoteValid)) {\n                    $input.parents('table.calvanex-modern-combobox').addClass('calvanex-modern-combobox-validation-error');\n                } else if ($input.hasClass(\"calvanex-combobox-input\")) {\n                    clearComboboxValidateMessage($input);\n                };\n            }\n\n            var $focusoutInput= undefined;\n            $(document).click(function (e) {\n                var $keyboard = $(\"#keyboard\");\n                var isFocusOnKeyboard = $keyboard.is(e.target) || $keyboard.has(e.target).length > 0;\n                if (!isFocusOnKeyboard && $focusoutInput) {\n                    ShowElementValidateMessage($focusoutInput);\n                    $focusoutInput = false;\n                }\n            });\n\n            $(\".custom-validate-field\").focusin(function (e) {\n                if ($(e.target).hasClass(\"calvanex-combobox-input\")) {\n                    clearComboboxValidateMessage(e.target);\n                } else {\n                    clearValidationError(e.target);\n                }\n            }).focusout(function (e) {\n                var $input = $(e.target);\n                if ($(\"body\").hasClass(\"keyboard-visible\")) {\n                    $focusoutInput = $input;\n                } else {\n                    processFormValidate();\n                }\n            }).change(function (e) {\n                $(e.target).valid();\n            });\n\n            function remoteValid(element) {\n               \n                var url = $(element).attr(\"data-val-remote-url\");\n                if (!url)\n                    return true;\n\n                var res = false,\n                    data = [];\n\n                data.push({\n                    name: $(element).attr(\"name\"),\n                    value: $(element).val()\n                });\n\n                $.ajax({\n                    type: 'GET',\n                    url: url,\n                    data: data,\n                    async: false,\n                    success: function (isValid) {\n                        res = isValid;\n                    },\n                    error: function () {\n                        res = false;\n                    },\n                });\n                return res;\n            }\n\n            function ShowComboboxValidationMessage() {\n                $(\".custom-validate-field\").each(function (index, element) {\n                    var $el = $(element);\n                    if ($el.hasClass(\"calvanex-combobox-input\") && $el.hasClass(\"input-validation-error\")) {\n                        $el.parents('table.calvanex-modern-combobox').addClass('calvanex-modern-combobox-validation-error');\n                    }\n                });\n            }\n\n            function processFormValidate() {\n                form.validate();\n                var isFormValid = form.valid();\n\n                var isBirthDateValid = birthDateInput.data('ui-olimpdatepicker').validate();\n                var isHireDateValid = true;\n\n                ");
 if (!((Calvanex.Models.Property)Model.FieldsSettingsModel.HireDate).NotDisplay) { 
            
            __output.Write("\n                    isHireDateValid = hireDateInput.data('ui-olimpdatepicker').validate();\n                ");
 } 
            
            
            __output.Write("\n\n                ShowComboboxValidationMessage();\n\n                if (isBirthDateValid && isHireDateValid && isFormValid)\n                    return true;\n\n                return false;\n            }\n\n            function clearValidationError(inputSelector) {\n                var $el = $(inputSelector);\n                var $message = $el.parent().find(\".calvanex-validation-error\").children();\n\n                if ($message.children().length > 0) {\n                    $message.children().remove();\n                }\n                if ($el.hasClass('input-validation-error')) {\n                    $el.removeClass('input-validation-error').addClass('valid');\n                }\n            }\n\n            function clearComboboxValidateMessage(inputSelector) {\n                var $el = $(inputSelector);\n                $el.parents('table.calvanex-modern-combobox')\n                    .removeClass('calvanex-modern-combobox-validation-error');\n\n                $(\"#\" + $el.attr(\"id\") + \"-error\").text(\"\");\n            }\n        });\n    </script>\n");

    }
        
        private void __BuildControl__bctrl_6(System.Web.UI.Control __ctrl) {
				__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_6));
		}

		/// <summary>
		/// Initialize page and assign FileDependencies
		/// </summary>
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.SetStringResourcePointer(__stringResource, 0);
			this.__BuildControlTree(this);
			this.AddWrappedFileDependencies(__fileDependencies);
			this.Request.ValidateInput();
		}
		
		/// <summary>
		/// Unique hash for the ASPX content.
		/// </summary>
		public override int GetTypeHashCode() {
			return 37771205;
		}
	}
}
