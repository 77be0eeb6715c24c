#pragma warning disable 1591

namespace Calvanex.Auth.Views.AuthUser
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.UI.LearningCenter.Helpers;
    using Calvanex.Auth;
    using Calvanex.Auth.ViewModels;

    public class UserPersonalDataPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Auth.ViewModels.UserPersonalDataViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        private static bool __initialized;

        private static object __stringResource;

        private static object __fileDependencies;

        private static int __autoHandlers;

        public UserPersonalDataPage()
        {
            this.AppRelativeVirtualPath = "~/Views/AuthUser/UserPersonalData.aspx";
            if (!__initialized)
            {
                string[] fileDependencies = new string[] {"/Views/Shared/AuthUser2.master", "~/Views/AuthUser/UserPersonalData.aspx"};
                __fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                __initialized = true;
            }
        }
        
        [global::System.Obsolete]
        protected override global::System.Int32 AutoHandlers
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
        /// Gets ApplicationInstance property.
        /// </summary>
        /// <remarks>
        /// This property is a shortcut to HttpContext.Current.ApplicationInstance
        /// when it is used within the markup of an .aspx file.
        /// </remarks>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Gets Profile property.
        /// </summary>
        /// <remarks>
        /// This property is a shortcut to HttpContext.Current.Profile
        /// when it is used within the markup of an .aspx file.
        /// </remarks>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(UserPersonalDataPage __ctrl)
        {
            this.MasterPageFile = "/Views/Shared/AuthUser2.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_31)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_32)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Content", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(__BuildControl__bctrl_33)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __BuildControl__bctrl_31(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__Render__bctrl_31));
        }

        private void __Render__bctrl_31(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    <link href=\"/Content/employee.css\" rel=\"stylesheet\">\n    <script type=\"text/javascript\" src=\"/Scripts/components/virtual-scroll.js\"></script>\n    ");
            Page.Title = Calvanex.I18N.Calvanex.Auth.PersonalData;
        }

        private void __BuildControl__bctrl_32(global::System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"  
    <style>
        .field-hidden {
            display: block;
        }

        .checkbox-disabled-blue {
            background-image: url(/Content/Images/checkbox_disabled_blue.svg);
        }

        .checkbox-enabled-blue {
            background-image: url(/Content/Images/checkbox_enabled_blue.png);
        }

        .more-info-icon {
            width: 32px !important;
            height: 32px !important;
            object-fit: contain;
            background-image: url(/Content/Images/more_info_icon.svg);
            background-repeat: no-repeat;
            margin-left: 12px;
        }

        .calvanex-auth-top-checkbox-field-container .more-info-icon {
            cursor: pointer;
        }

        .calvanex-auth-top-field-container {
            margin-top: 20px !important;
        }

        .calvanex-auth-top-checkbox-field-container{
            margin-top: 25px;
        }

        .calvanex-auth-top-checkbox-field-container label{
            margin-top: 5px;
            margin-left: 6px;
        }

        .checkbox-enabled-grey,.checkbox-disabled-grey,.checkbox-enabled-blue,.checkbox-disabled-blue {
            width: 28px;
            height: 28px;
            display: block;
            background-repeat: no-repeat;
        }

        input.calvanex-auth-by-create-user-input[readonly],
        input.calvanex-auth-by-create-user-input.readonly,
        input.calvanex-auth-by-create-user-input[disabled],
        input.calvanex-auth-by-create-user-input.disabled {
             background-color: #fff !important;
             border: solid 1px rgba(145, 147, 153, 0.5) !important;
             color: rgba(145, 147, 153, 0.5) !important;
        }

        #user-personal-data-form .title {
            font-family: Roboto;
            font-size: 13px;
            text-align: left;
            color: #585a5e;
            width: 85%;
        }

        .calvanex-validation-error-new-form {
            font-weight: normal;
            font-size: 13px;
        }

        .virtual-scroll {
            margin-left: 34px;
            margin-right: 34px;
        }

        .virtual-scrolling-back {
            display: flex;
            margin: 20px auto 19px 22px;
            
        }

        .not-main-tab {
            padding-bottom: 30px;
        }

        div.calvanex-auth-by-create-user-fields-container {
            height: 352px;
        }

        .calvanex-button-alternative.confirm-button {
            float: right;
            margin-right: 34px;
        }

        .employee-appointment {
            width: 100% !important;
            margin-top: 20px !important;
            margin-bottom: 0 !important;
        }

        .calvanex-input input {
            color: #455a64;
        }

        .login-button-container-m {
            display: non"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"e;
            position: absolute;
            z-index: 90;
            width: 100%;
            padding: 0px 16px 16px 16px;
            bottom: 0px;
        }

        .background-m {
            display: none;
        }

        #appointment-tree-tab .appointment-tree-title-m,
        #appointment-tree-tab .virtual-scrolling-back-m,
        #appointment-count-m {
            display: none;
        }

        #appointment-tree-tab .appointment-tree-separator {
            width: 400px; 
            margin-bottom: 20px;
        }

        .calvanex-input.calvanex-input-icon input {
            background-image: none;
        }

        .calvanex-input .ui-datepicker-trigger {
            position: absolute;
            top: 4px;
            right: 9px;
            width: 32px;
            height: 32px;
            background-repeat: no-repeat;
            background-position: center left;
            background-size: 32px 32px;
            border: 0;
            background-color: transparent;
        }

        @media screen and (max-width: 961px) {
            .header-main-container {
                height: 60px;
            }

            .header-main-container a.logo-enterprise,
            .header-main-container a.logo-calvanex {
                height: 100%;
                background-size: 80% 80%;
                background-position: left -25px center;
            }

            .container.h-100 {
                max-width: 100%;
            }

            .row.align-items-center.h-100 {
                margin-left: 0;
                margin-right: 0;
            }

            .auth-header.row {
                margin-top: 10px;
                margin-left: 1px !important;
            }

            .auth-form {
                width: 396px;
                padding-top: 30px;
                margin: 0 auto;
                flex-direction: column;
            }

            .calvanex-auth-users-container.container {
                height: 100%;
      "));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"          min-width: auto;
                max-width: none;
                padding-right: 0;
                padding-left: 0;
            }

            .calvanex-auth-users-container .row {
                margin-left: auto;
                margin-right: auto; 
            }

            div.calvanex-auth-users-form-left-side {
                height: 100%;
                width: 100%;
                margin-bottom: 12px;
                box-shadow: none;
                background-image: none;
            }

            div.calvanex-auth-by-create-user-fields-container {
                height: auto;
                margin-top: 0;
                margin-right: 0;
                padding-right: 0;
                border-top: 0;
                border-bottom: 0;
            }

            div.calvanex-auth-by-create-user-field-title {
                font-family: Roboto;
                font-size: 16px;
                font-weight: 500;
                color: #37475f;
                font-size: 13px;
            }

            div.calvanex-auth-users-form-right-side {
      "));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"          width: 100%;
                height: auto;
                background-color: inherit;
                box-shadow: none;
                border: none;
            }

            div.calvanex-learning-container {
                position: relative;
                padding-top: 0;
                padding-left: 0;
            }
           
            .field-hidden {
                display: none;
            }
           
            #learning-title {
                font-size: 22px;
                font-weight: bold;
                font-family: Roboto;
                text-align: center;
                color: #37475f;
            }
           
            .calvanex-auth-title {
                font-size: 20px;
                font-weight: 500;
                font-family: Roboto;
                text-align: center;
                color: #37475f;
            }
           
            div.calvanex-auth-users-form-main {
                margin-left: 0;
                margin-top: 0;
            }
           
            .calvanex-auth-by-"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"create-user-title-explanation {
                width: 100%;
                margin-top: 10px;
                margin-right: 53px;
                text-align: center;
            }
           
            .calvanex-auth-by-create-user-login-button {
                width: 100%;
                height: 36px;
                margin-top: 0;
                float: none;
                font-size: 12px;
            }

            #learning-icon {
                display: none;
            }

            .calvanex-auth-users-background {
                height: calc(100% - 112px) !important;
                background: transparent;
                z-index: 100;
            }

            form.calvanex-auth-users-background .container.h-100 {
                padding-right: 0;
                padding-left: 0;
            }

            /* Works on Chrome, Edge, and Safari */
            .calvanex-auth-users-background::-webkit-scrollbar {
                width: 12px; /* width of the entire scrollbar */
            }

           .calvanex-auth-users-background::-webkit-scrollbar-thumb {
                background-color: #2d89dc; /* color of the scroll thumb */
                border-radius: 20px; /* roundness of the scroll thumb */
                borde"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"r: 3px solid rgba(255, 255, 255, 1);  /* creates padding around scroll thumb */
            }

            /* Works on Firefox */
            .calvanex-auth-users-background {
                scrollbar-width: thin;
                scrollbar-color: #2d89dc #fff;
            }

            .login-button-container-m {
                display: block;
            }

            .background-m {
                display: block;
                position: absolute;
                width: 100%;
                height: calc(100% - 60px) !important;
                background-image: url(/Content/Images/background.png);
                background-size: cover;
                background-position: center;
            }

            .calvanex-blue-back-to-main-button span {
                font-size: 15px;
            }

            .calvanex-blue-back-to-main-button {
                background-position: center;
                background-size: 24px;
                width: 24px;
                height: 24px;
                margin-top: 8px;
                margin-left: 7px;
                margin-top: 7px;
                background-image: url(/Content/Images/blue-back-to-button-mobile.svg"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@");
                line-height: 18px;
            }

            .login-button-container {
                display: none;
            }

            input.calvanex-auth-by-create-user-input {
               height: 36px;
               border-radius: 4px;
               font-size: 13px;
            }

            .auth-form.row {
                width: 100%;
                padding: 20px 16px 20px 16px;
            }

            #appointment-tree-tab {
                position: fixed;
                top: 0;
                left: 0;
                z-index: 200;
                padding-bottom: 0;
                background: #fff;
            }

            #appointment-tree-tab .virtual-scroll {
                margin-left: 16px;
                margin-right: 0;
            }

            #appointment-tree-tab .appointment-tree-title-m {
                display: block;
                padding: 0 16px;
                font-size: 17px;
                font-weight: 500;
                margin: 20px 0;
            }

            #appointment-tree-tab .virtual-"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"scrolling-back,
            #appointment-tree-tab .appointment-tree-separator,
            ul.tags-list {
                display: none;
            }

            #appointment-tree-tab .virtual-scrolling-back-m {
                display: block;
            }

            #appointment-tree-tab .search-input::placeholder {
                font-style: normal;
            }

            #appointment-tree-tab .sorted-by {
                margin-left: 0;
                padding-left: 0;
            }

            #appointment-tree-tab .buttons {
                padding-top: 0;
                flex-direction: column;
                align-items: flex-start !important;
            }

            #appointment-tree-tab .buttons .btn-group .btn,
            #appointment-tree-tab .buttons .dropdown-label,
            #appointment-tree-tab .buttons .drowdown-levels,
            #appointment-tree-tab .buttons .virtual-scroll-btn-text {
                font-size: 13px;
            }

            #appointment-tree-tab .calvanex-button-alternative.confirm-button {
                margin: 0;
                width: 100%;
      "));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"      }

            #appointment-tree-tab .tab-footer {
                height: initial;
                position: absolute;
                bottom: 0;
                padding: 30px 20px 20px 20px;
                background: #fff;
                box-shadow: 0px -10px 10px #fff;
            }

            #appointment-count-m {
                display: block;
            }
        }
    </style>
"));
        }

        private void __BuildControl__bctrl_33(global::System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__Render__bctrl_33));
        }

        private void __Render__bctrl_33(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            this.Html.EnableClientValidation();
            using (Html.BeginForm("ConsentPersonalUserData", "Auth", FormMethod.Post, new { id = "user-personal-data-form", @class = "calvanex-auth-users-background", autocomplete = "off", onSubmit = "onSubmit(ev)" }))
            {
                __output.Write((object)(Html.Hidden("ReturnUrl")));
                __output.Write("\n    ");
                __output.Write((object)(Html.Hidden("EmployeeId")));
                __output.Write("\n    ");
                __output.Write((object)(Html.Hidden("RequireConfirmationPersonalData")));
                __output.Write("\n    ");
                __output.Write((object)(Html.Hidden("RequireConsentProcessingPersonalData")));
                __output.Write(@"

    <input name=""PersonalDataConfirmed"" type=""hidden"" data-bind=""attr: {value: PersonalDataConfirmed()}"">
    <input name=""ProcessingPersonalDataConsented"" type=""hidden"" data-bind=""attr: {value: ProcessingPersonalDataConsented()}"">

    <div class=""container h-100"">
        <div class=""row align-items-center h-100"">
            <div class=""container calvanex-auth-users-container"">
                <div class=""row auth-header"">
                    <a href=""/"" class=""calvanex-blue-back-to-main-button"">
                        <span>");
                __output.Write(Calvanex.I18N.Calvanex.Auth.ToModeSelection);
                __output.Write("</span>\n                    </a>\n                </div>\n                <div class=\"row auth-form\">\n                    <div class=\"col-auto px-0\">\n                        <div class=\"calvanex-auth-users-form-left-side\">\n                            <div class=\"calvanex-learning-container\">\n                                <div id=\"learning-icon\"></div>\n                                <span id=\"learning-title\" class=\"calvanex-learning-container-title\">");
                __output.Write(Calvanex.I18N.Calvanex.Auth.ExamMode);
                __output.Write("</span>\n                            </div>\n                        </div>\n                    </div>\n                    <div class=\"col-auto px-0\">\n                        <div class=\"calvanex-auth-users-form-right-side\">\n                            <div class=\"calvanex-auth-users-form-main\">\n                                <div class=\"calvanex-auth-title\">");
                __output.Write(Calvanex.I18N.Calvanex.Auth.PersonalData);
                __output.Write("</div>\n                                    <div class=\"calvanex-auth-by-create-user-fields-container\">\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\" style=\"display:none\" data-bind=\"hidden: SurnameDisplayDisabled\">\n                                            <div data-bind=\"css: !SurnameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Surname)));
                __output.Write("</div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.Surname, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: Surname, enable: !SurnameEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.Surname)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\" style=\"display:none\" data-bind=\"hidden: NameDisplayDisabled\">\n                                            <div data-bind=\"css: !NameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Name)));
                __output.Write("</div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.Name, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: Name, enable: !NameEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.Name)));
                __output.Write("</div>\n                                        </div>\n                                         <div class=\"calvanex-auth-top-field-container calvanex-input\" style=\"display:none\" data-bind=\"hidden: GivenNameDisplayDisabled\">\n                                            <div data-bind=\"css: !GivenNameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.GivenName)));
                __output.Write("</div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.GivenName, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: GivenName, enable: !GivenNameEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.GivenName)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container\"  style=\"display:none\" data-bind=\"hidden: BirthdayDisplayDisabled\">\n                                            <div data-bind=\"css: !BirthdayEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Birthday)));
                __output.Write("</div>\n                                            <div data-bind=\"css: !BirthdayEditDisabled() == true ? 'calvanex-input calvanex-input-icon calvanex-input-icon-datepicker' : 'calvanex-input calvanex-input-icon calvanex-input-icon-datepicker-disabled'\">\n                                                ");
                __output.Write((object)(Html.TextBoxFor(m => m.BirthdayString,
                                                    new {
                                                        id = "employee-birthday",
                                                        @class = "calvanex-auth-by-create-user-input",
                                                        data_kb_allow = "numbers,system.erase-*,system.navigate-*,'.'",
                                                        data_val_alloweddaterange = Calvanex.I18N.Calvanex.Employee.BirthdayInvalid,
                                                        data_bind = "value: BirthdayString, attr: { readonly: BirthdayEditDisabled }, enable: !BirthdayEditDisabled()",
                                                        onchange = "checkValidationState(event)",
                                                        data_val = "true",
                                                        data_val_isrequiredbirthdayswitchablevalidator = Calvanex.I18N.Calvanex.Prepare.FieldIsRequired
                                                    })));
                __output.Write("\n                                                <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.BirthdayString)));
                __output.Write("</div>\n                                            </div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: LoginDisplayDisabled\">\n                                            <div data-bind=\"css: !LoginEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Login)));
                __output.Write("\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.Login, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: Login, enable: !LoginEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.Login)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: PasswordDisplayDisabled\">\n                                            <div data-bind=\"css: !PasswordEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Password)));
                __output.Write("\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.Password, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: Password, enable: !PasswordEditDisabled()" })));
                __output.Write("\n                                            ");
                if (!Model.FromAD)
                {
                    __output.Write("<div class=\"calvanex-validation-error-new-form\">");
                    __output.Write((object)(Html.ValidationMessageFor(m => m.Password)));
                    __output.Write("</div>\n                                            ");
                }
                __output.Write("</div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: EmailDisplayDisabled\">\n                                            <div data-bind=\"css: !EmailEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Email)));
                __output.Write("\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.Email, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: Email, enable: !EmailEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">\n                                                <span id=\"email-validation-error\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.Email)));
                __output.Write("</span>\n                                            </div>\n                                        </div>\n                                        <div class=\"employee-placement calvanex-auth-top-field-container\" style=\"display:none\" data-bind=\"hidden: CompanyDisplayDisabled\">\n                                            <div data-bind=\"css: !CompanyEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\" style=\"margin-bottom: 2px\">");
                __output.Write((object)(Html.LabelFor(m => m.CompanyName)));
                __output.Write("</div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.CompanyName, new { id = "company-name", data_bind = "value: CompanyName, enable: !CompanyEditDisabled()", onchange = "checkValidationState(event)" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">\n                                                <span class=\"field-validation-error\" id=\"company-name-validation-error\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.CompanyName)));
                __output.Write("</span>\n                                            </div>\n                                        </div>\n                                        <div class=\"employee-placement calvanex-auth-top-field-container\" style=\"display:none\" data-bind=\"hidden: PlacementDisplayDisabled\">\n                                            <div data-bind=\"css: !PlacementEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\" style=\"margin-bottom: 2px\">");
                __output.Write((object)(Html.LabelFor(m => m.PlacementName)));
                __output.Write("</div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.PlacementName, new { id = "placement-name", style = "border: 0; height: 0", data_bind = "value: PlacementName, enable: !PlacementEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">\n                                                <span class=\"field-validation-error\" id=\"placement-name-validation-error\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.PlacementName)));
                __output.Write("</span>\n                                            </div>\n                                        </div>\n                                        <div data-bind=\"hidden: AppointmentDisplayDisabled\" style=\"display:none\">\n                                            <div class=\"employee-appointment\">\n                                                <div class=\"tags-adding-icon\">\n                                                    <i data-bind=\"css: !AppointmentEditDisabled() == true ? 'add-icon' : 'add-icon-disabled'\" onclick=\"openAppointmentSelectWindow(false)\"></i>\n                                                    <div data-bind=\"css: !AppointmentEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.AppointmentIds)));
                __output.Write("</div>\n                                                    <div class=\"circle-blue\" id=\"appointment-count-m\" onclick=\"openAppointmentSelectWindow(true)\"></div>\n                                                </div>\n                                                <div id=\"appointments-view\" class=\"employee-appointments-selected\"></div>\n                                                <div class=\"calvanex-validation-error-new-form\"><span class=\"field-validation-error\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AppointmentIds)));
                __output.Write("</span></div>\n                                            </div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: SnilsDisplayDisabled\">\n                                            <div data-bind=\"css: !SnilsEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.Snils, Calvanex.I18N.Calvanex.Employee.Snils)));
                __output.Write("\n                                                <div class=\"employee-snils-requirement-disabled\">\n                                                    <a class=\"employee-tooltip\" href=\"#\" title=\"");
                __output.Write(Calvanex.I18N.Calvanex.Employee.RequiredFieldSNILS);
                __output.Write("\">*</a>\n                                                </div>\n                                            </div>\n                                            <input id=\"Snils\"\r\n                                                    type=\"text\"\r\n                                                    class=\"calvanex-auth-by-create-user-input\"\r\n                                                    name=\"Snils\" \r\n                                                    data-bind=\"value: Snils, enable: !SnilsEditDisabled()\" \r\n                                                    onchange=\"checkValidationState(event)\"\r\n                                                    data-val=\"true\" \r\n                                                    data-val-isrequiredsnilsswitchablevalidator=\"");
                __output.Write(Calvanex.I18N.Calvanex.Employee.FieldIsRequired);
                __output.Write("\">\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.Snils)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: EmployeeNumberDisplayDisabled\">\n                                            <div data-bind=\"css: !EmployeeNumberEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
                __output.Write((object)(Html.LabelFor(m => m.EmployeeNumber)));
                __output.Write("\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.EmployeeNumber, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: EmployeeNumber, enable: !EmployeeNumberEditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.EmployeeNumber)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: AdditionalProperty_0DisplayDisabled\">\n                                            <div data-bind=\"css: !AdditionalProperty_0EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">\n                                                <label data-bind=\"attr : { 'disabled': AdditionalProperty_0EditDisabled }\">\n                                                    ");
                __output.Write(HttpUtility.HtmlEncode(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_0").Key));
                __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.AdditionalProperty_0, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: AdditionalProperty_0, enable: !AdditionalProperty_0EditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AdditionalProperty_0)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: AdditionalProperty_1DisplayDisabled\">\n                                            <div data-bind=\"css: !AdditionalProperty_1EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">\n                                                <label data-bind=\"attr : { 'disabled': AdditionalProperty_1EditDisabled }\">\n                                                    ");
                __output.Write(HttpUtility.HtmlEncode(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_1").Key));
                __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.AdditionalProperty_1, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: AdditionalProperty_1, enable: !AdditionalProperty_1EditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AdditionalProperty_1)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: AdditionalProperty_2DisplayDisabled\">\n                                            <div data-bind=\"css: !AdditionalProperty_2EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">\n                                                <label data-bind=\"attr : { 'disabled': AdditionalProperty_2EditDisabled }\">\n                                                    ");
                __output.Write(HttpUtility.HtmlEncode(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_2").Key));
                __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.AdditionalProperty_2, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: AdditionalProperty_2, enable: !AdditionalProperty_2EditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AdditionalProperty_2)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: AdditionalProperty_3DisplayDisabled\">\n                                            <div data-bind=\"css: !AdditionalProperty_3EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">\n                                                <label data-bind=\"attr : { 'disabled': AdditionalProperty_3EditDisabled }\">\n                                                    ");
                __output.Write(HttpUtility.HtmlEncode(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_3").Key));
                __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.AdditionalProperty_3, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: AdditionalProperty_3, enable: !AdditionalProperty_3EditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AdditionalProperty_3)));
                __output.Write("</div>\n                                        </div>\n                                        <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: AdditionalProperty_4DisplayDisabled\">\n                                            <div data-bind=\"css: !AdditionalProperty_4EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'\">\n                                                <label data-bind=\"attr : { 'disabled': AdditionalProperty_4EditDisabled }\">\n                                                    ");
                __output.Write(HttpUtility.HtmlEncode(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_4").Key));
                __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                __output.Write((object)(Html.TextBoxFor(m => m.AdditionalProperty_4, new { @class = "calvanex-auth-by-create-user-input", data_bind = "value: AdditionalProperty_4, enable: !AdditionalProperty_4EditDisabled()" })));
                __output.Write("\n                                            <div class=\"calvanex-validation-error-new-form\">");
                __output.Write((object)(Html.ValidationMessageFor(m => m.AdditionalProperty_4)));
                __output.Write("</div>\n                                        </div>\n                                        ");
                if (Model.RequireConfirmationPersonalData)
                {
                    __output.Write("<div class=\"calvanex-auth-top-checkbox-field-container\" style=\"display:flex\">\n                                            <i data-bind=\"click: function () { PersonalDataConfirmed(!PersonalDataConfirmed()) },\r\n                                                css: PersonalDataConfirmed() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                                            <div class=\"title\">\n                                                 <label for=\"PersonalDataConfirmed\">\n                                                    ");
                    __output.Write(HttpUtility.HtmlEncode(Model.ConfirmationPersonalDataText));
                    __output.Write("\n                                                 </label>\n                                            </div>\n                                            <div class=\"calvanex-validation-error-new-form\">");
                    __output.Write((object)(Html.ValidationMessageFor(m => m.PersonalDataConfirmed)));
                    __output.Write("</div>\n                                        </div>\n                                        ");
                }
                if (Model.RequireConsentProcessingPersonalData)
                {
                    __output.Write("<div class=\"calvanex-auth-top-checkbox-field-container\" style=\"display:flex\">\n                                            <i data-bind=\"click: function () { ProcessingPersonalDataConsented(!ProcessingPersonalDataConsented()); },\r\n                                                css: ProcessingPersonalDataConsented() == true ? 'checkbox-enabled-blue' : 'checkbox-disabled-blue'\"></i>\n                                            <div class=\"title\">\n                                                <label for=\"ProcessingPersonalDataConsented\">\n                                                    ");
                    __output.Write(HttpUtility.HtmlEncode(Model.ConsentProcessingPersonalDataText));
                    __output.Write("\n                                                </label>\n                                            </div>\n                                            ");
                    if (!string.IsNullOrEmpty(Model.ProcessingPersonalDataPolicyUrl))
                    {
                        __output.Write("<i class=\"more-info-icon\" data-bind=\"click: function () { redirectToUrlPolicy('");
                        __output.Write(HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(Model.ProcessingPersonalDataPolicyUrl)));
                        __output.Write("'); }\" title=\"");
                        __output.Write(HttpUtility.HtmlAttributeEncode(string.Format(Calvanex.I18N.Domain.Employee.ProcessingPersonalDataPolicyUrlText, Model.ProcessingPersonalDataPolicyUrl)));
                        __output.Write("\"></i>\n                                            ");
                    }
                    __output.Write("<div class=\"calvanex-validation-error-new-form\">");
                    __output.Write((object)(Html.ValidationMessageFor(m => m.ProcessingPersonalDataConsented)));
                    __output.Write("</div>\n                                        </div>\n                                        ");
                }
                __output.Write("</div>\n                                <div class=\"login-button-container\">\n                                    <button type=\"button\" onclick=\"onSubmit()\" class=\"calvanex-auth-by-create-user-login-button\" data-bind=\"attr: {disabled: !PersonalDataConfirmed() || !ProcessingPersonalDataConsented()}\">");
                __output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
                __output.Write("</button>\n                                </div>\n                            </div>\n                            <div id=\"appointment-tree-tab\" class=\"tab not-main-tab\" style=\"display: none\">\n                                <div class=\"tab-view\">\n                                    <div class=\"tab-content\">\n                                        <div class=\"virtual-scrolling-back\">\n                                            <i class=\"arrow-icon\"></i>\n                                            <span class=\"back-header\">");
                __output.Write(Calvanex.I18N.Calvanex.Group.SelectAppointment);
                __output.Write("</span>\n                                        </div>\n                                        <div class=\"appointment-tree-title-m\">\n                                            ");
                __output.Write(Calvanex.I18N.Calvanex.Auth.SelectAppointments);
                __output.Write("\n                                        </div>\n                                        <div class=\"virtual-scrolling-back-m\">\n                                        </div>\n                                        <hr class=\"appointment-tree-separator\" style=\"width: 400px; margin-bottom: 19.5px;\">\n                                        ");
                Html.VirtualScrolling(new ScrollingOptions
                {
                    Id = "virtual-scroll-employee-appointment",
                    Search = true,
                    Buttons = true,
                    FixedHeight = true,
                    Height = 210,
                    ShowBreadcrumb = true,
                    Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                });
                __output.Write("</div>\n                                    <div class=\"tab-footer\">\n                                        <div class=\"tab-buttons\">\n                                            <button type=\"button\" class=\"calvanex-button-alternative confirm-button\" role=\"button\" aria-disabled=\"false\">\n                                                <span class=\"calvanex-button-text\">");
                __output.Write(Calvanex.I18N.Domain.Group.Select);
                __output.Write("</span>\n                                            </button>\n                                        </div>\n                                    </div>\n                                </div>\n                            </div>\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n    </div>\n    ");
            }
            __output.Write(@"<div class=""login-button-container-m"">
        <button onclick=""onSubmit()"" class=""calvanex-auth-by-create-user-login-button"" data-bind=""attr: {disabled: !PersonalDataConfirmed() || !ProcessingPersonalDataConsented()}"">");
            __output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            __output.Write("</button>\n    </div>\n    <div class=\"background-m\"></div>\n\n    <script type=\"text/javascript\">\n        $(function () {\n            $('#learning-icon').addClass('calvanex-exam-icon');\n            $.Calvanex.Tooltip.Init($('.more-info-icon'), \"tooltip\", true);\n\n            var viewModel = {\n                PersonalDataConfirmed: ko.observable('");
            __output.Write(Model.PersonalDataConfirmed);
            __output.Write("' === 'True' ? true : false),\n                ProcessingPersonalDataConsented: ko.observable('");
            __output.Write(Model.ProcessingPersonalDataConsented);
            __output.Write("' === 'True' ? true : false),\n                Name: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.Name));
            __output.Write("'),\n                Surname: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.Surname));
            __output.Write("'),\n                GivenName: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.GivenName));
            __output.Write("'),\n                Login: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.Login));
            __output.Write("'),\n                Password: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(!Model.FromAD ? Model.Password : Calvanex.I18N.Ldap.Messages.PasswordFromAD));
            __output.Write("'),\n                Email: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.Email));
            __output.Write("'),\n                Snils: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.Snils));
            __output.Write("'),\n                PlacementName: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.PlacementName));
            __output.Write("'),\n                CompanyName: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.CompanyName));
            __output.Write("'),\n                EmployeeNumber: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.EmployeeNumber));
            __output.Write("'),\n                Birthday: ko.observable('");
            __output.Write((object)Model.Birthday);
            __output.Write("'),\n                BirthdayString: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.BirthdayString));
            __output.Write("'),\n                AdditionalProperty_0: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.AdditionalProperty_0));
            __output.Write("'),\n                AdditionalProperty_1: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.AdditionalProperty_1));
            __output.Write("'),\n                AdditionalProperty_2: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.AdditionalProperty_2));
            __output.Write("'),\n                AdditionalProperty_3: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.AdditionalProperty_3));
            __output.Write("'),\n                AdditionalProperty_4: ko.observable('");
            __output.Write(HttpUtility.JavaScriptStringEncode(Model.AdditionalProperty_4));
            __output.Write("'),\n                SurnameEditDisabled: ko.observable('");
            __output.Write(Model.SurnameEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                NameEditDisabled: ko.observable('");
            __output.Write(Model.NameEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                GivenNameEditDisabled: ko.observable('");
            __output.Write(Model.GivenNameEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                PlacementEditDisabled: ko.observable('");
            __output.Write(Model.PlacementEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AppointmentEditDisabled: ko.observable('");
            __output.Write(Model.AppointmentEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                SnilsEditDisabled: ko.observable('");
            __output.Write(Model.SnilsEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                BirthdayEditDisabled: ko.observable('");
            __output.Write(Model.BirthdayEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                LoginEditDisabled: ko.observable('");
            __output.Write(Model.LoginEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                PasswordEditDisabled: ko.observable('");
            __output.Write(Model.PasswordEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                CompanyEditDisabled: ko.observable('");
            __output.Write(Model.CompanyEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                EmployeeNumberEditDisabled: ko.observable('");
            __output.Write(Model.EmployeeNumberEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                EmailEditDisabled: ko.observable('");
            __output.Write(Model.EmailEditDisabled);
            __output.Write("' === 'True' ? true : false),\n                SurnameDisplayDisabled: ko.observable('");
            __output.Write(Model.SurnameDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                NameDisplayDisabled: ko.observable('");
            __output.Write(Model.NameDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                GivenNameDisplayDisabled: ko.observable('");
            __output.Write(Model.GivenNameDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                BirthdayDisplayDisabled: ko.observable('");
            __output.Write(Model.BirthdayDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                LoginDisplayDisabled: ko.observable('");
            __output.Write(Model.LoginDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                PasswordDisplayDisabled: ko.observable('");
            __output.Write(Model.PasswordDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                EmailDisplayDisabled: ko.observable('");
            __output.Write(Model.EmailDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                CompanyDisplayDisabled: ko.observable('");
            __output.Write(Model.CompanyDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                PlacementDisplayDisabled: ko.observable('");
            __output.Write(Model.PlacementDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AppointmentDisplayDisabled: ko.observable('");
            __output.Write(Model.AppointmentDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                SnilsDisplayDisabled: ko.observable('");
            __output.Write(Model.SnilsDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                EmployeeNumberDisplayDisabled: ko.observable('");
            __output.Write(Model.EmployeeNumberDisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_0EditDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_0EditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_0DisplayDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_0DisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_1EditDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_1EditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_1DisplayDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_1DisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_2EditDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_2EditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_2DisplayDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_2DisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_3EditDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_3EditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_3DisplayDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_3DisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_4EditDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_4EditDisabled);
            __output.Write("' === 'True' ? true : false),\n                AdditionalProperty_4DisplayDisabled: ko.observable('");
            __output.Write(Model.AdditionalProperty_4DisplayDisabled);
            __output.Write("' === 'True' ? true : false),\n                IsBirthdayRequired: ko.observable('");
            __output.Write(Model.IsBirthdayRequired);
            __output.Write("' === 'True' ? true : false),\n                IsAppointmentRequired: ko.observable('");
            __output.Write(Model.IsAppointmentRequired);
            __output.Write("' === 'True' ? true : false),\n                IsCompanyRequired: ko.observable('");
            __output.Write(Model.IsCompanyRequired);
            __output.Write("' === 'True' ? true : false),\n                IsSnilsRequired: ko.observable('");
            __output.Write(Model.IsSnilsRequired);
            __output.Write("' === 'True' ? true : false)\n            }\n\n            ");
            if (!Model.RequireConfirmationPersonalData)
            {
                __output.Write("\n            viewModel.PersonalDataConfirmed(true);\n            ");
            }
            if (!Model.RequireConsentProcessingPersonalData)
            {
                __output.Write("\n            viewModel.ProcessingPersonalDataConsented(true);\n            ");
            }
            __output.Write(@"

            ko.applyBindings(viewModel, $(""#user-personal-data-form"")[0]);
            ko.applyBindings(viewModel, $("".login-button-container-m"")[0]);

            $('input[data-val-required][type=""text""]').each(function (index, elem) {
                $(elem).on(""change"", function () {
                    $(elem).valid();
                });
            });

            var birthday = $(""#employee-birthday:not([readonly])"");

            if (birthday.length > 0) {
                birthday.olimpdatepicker({
                    alternativeView: true
                });

                var isIE = window.navigator.userAgent.indexOf('MSIE ') > -1 || window.navigator.userAgent.indexOf('Trident/') > -1;
                if (!isIE && !birthday.data(""imask"")) {
                    var mask = IMask(document.getElementById('employee-birthday'), {
                        mask: Date,
                        min: new Date(1920, 0, 1),
                        max: new Date(),
                        lazy: false
                    });

                    ");
            __output.Write(@"birthday.data(""imask"", mask);

					var imasks = {};
					imasks[birthday[0].id] = mask;
					$('#keyboard').olimpkeyboard(""option"", ""imask"", imasks);
                }
            }

            $.validator.addMethod('alloweddaterange', function (value, element, params) {
                var date = validateDate(value);
                if (date === false)
                    return false;

                var today = new Date();
                if (date > today || date < new Date(1920, 0, 1))
                    return false;

                return true;
            });

            $.post('/Admin/GroupsTreeData/GetScrollEmployeeAppointments', { employeeId: '");
            __output.Write(Model.EmployeeId);
            __output.Write(@"' }, function (data) {
                var items = [];
                if (data && data.length > 0) {
                    var prefix = 'a#';
                    for (var i = 0; i < data.length; i++) {
                        if (data[i].id.indexOf(prefix) >= 0) {
                            items.push({ id: data[i].id.substring(prefix.length, data[i].id.length), name: data[i].name });
                        }
                    }
                }
                var employeeAppointmentView = $(""#virtual-scroll-employee-appointment"")[0];
                employeeAppointmentView.items = data;

                renderTags('#appointments-view', items, !viewModel.AppointmentEditDisabled());
                renderCircle(items.length);
            });

            $('#placement-name').combobox({
                alternativeView: true,
                savePosition: true,
                disable: viewModel.PlacementEditDisabled(),
                source: function (request, response) {
                    $.post('");
            __output.Write(Url.Action("LookupPlacement"));
            __output.Write(@"',
                        { filter: request.term },
                        response);
                }
            });

            $('#company-name').combobox({
                alternativeView: true,
                savePosition: true,
                disable: viewModel.CompanyEditDisabled(),
                source: function (request, response) {
                    $.post('");
            __output.Write(Url.Action("LookupCompany"));
            __output.Write(@"',
                        { filter: request.term },
                        response);
                }
            });

            $('#company-name').off('combobox-selected').on('combobox-selected', function () {
                $(""#company-name-validation-error>span"").text('');
            });

            $('#company-name').off('combobox-change').on('combobox-change', function (ev) {
                if (viewModel.IsCompanyRequired() && this.value == '') {
                    setMessage($('#' + this.id).closest('.calvanex-modern-combobox'), '");
            __output.Write(Calvanex.I18N.Calvanex.Employee.FieldIsRequired);
            __output.Write(@"');

                    $.Calvanex.InputValidationError({
                        inputElement: $(""#company-name""),
                        errorElement: $(""#company-name-validation-error>span""),
                        classForInputElement: 'input-border-validation-error',
                        comboboxElement: $(""#company-name"").closest('.calvanex-modern-combobox'),
                        classForComboboxElement: 'input-border-validation-error',
                        event: 'autocompleteselect keypress'
                    });
                }
            });

            $(""#appointments-view"").parent().on('item-removed', function (ev) {
                var appointmentIds = [];
                $('#appointments-view .tag-text').each(function () {
                    appointmentIds.push(""a#"" + $(this).data().itemId);
                });

                if (viewModel.IsAppointmentRequired() && appointmentIds.length == 0) {
                    $.Calvanex.InputValidationError(
                        {
                            inputElement: $('#appointments-view'),
                            message: '");
            __output.Write(Calvanex.I18N.Calvanex.Employee.FieldIsRequired);
            __output.Write(@"',
                            classForInputElement: 'input-border-validation-error',
                            classForLabelInputElement: 'input-label-validation-error',
                            container: ""#user-personal-data-form""
                        }
                    );
                }
            });

            $('#placement-name').off('combobox-selected').on('combobox-selected', function () {
                $(""#placement-name-validation-error>span"").text('');
            });
        });

        $.validator.addMethod('isrequiredbirthdayswitchablevalidator', function (value, element, params) {
            var vm = ko.dataFor(element);

            var isBirthdayRequired = false;

            if (vm)
                isBirthdayRequired = vm.IsBirthdayRequired();

            var isBirthdayEmpty = value.replace(""__.__.____"", """") == """";

            if (!isBirthdayRequired || (isBirthdayRequired && !isBirthdayEmpty))
                return true;

            return false;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredbirthdayswitchablevalidator"");

        $.validator.addMethod('isrequiredsnilsswitchablevalidator', function (value, element, params) {
            var vm = ko.dataFor(element);

            var isSnilsRequired = false;

            if (vm)
                isSnilsRequired = vm.IsSnilsRequired();

            if (isSnilsRequired && value == '')
                return false;

            return true;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredsnilsswitchablevalidator"");

        function onSubmit() {
            var emplyeeForm = $('#user-personal-data-form'");
            __output.Write(@");
            var employee = ko.dataFor(emplyeeForm[0]);

            var appointmentIds = [];
            $('#appointments-view .tag-text').each(function () {
                appointmentIds.push($(this).data().itemId);
            });
            var noId = false;
            if (appointmentIds.length > 0) {
                var appointmentIdsList = String.empty;

                for (var i = 0; i < appointmentIds.length; i++) {
                    if (appointmentIds[i].toString().indexOf('noId') === 0) {
                        noId = true;
                        break;
                    }
                    if (appointmentIdsList)
                        appointmentIdsList = appointmentIdsList + '#' + appointmentIds[i];
                    else appointmentIdsList = appointmentIds[i];
                }
                if (noId) {
                    appointmentIdsList = '';
                }
            }

            var birthdayVal = $(""#employee-birthday"").val().replace(""__.__.____"", """");

            var data = [
                { name: 'ReturnUrl', value: $('#ReturnUrl').val() },
                { name: 'EmployeeId', value: $('#EmployeeId').val() },
                { name: 'Surname', value: employee.Surname() },
                { name: 'Name', value: employee.Name() },
                { name: 'Login', value: employee.Login() },
                { name: 'Password', value: employee.Password() },
                { name: 'Email', value: employee.Email() },
                { name: 'CompanyName', value: $('#company-name').val() },
                { name: 'EmployeeNumber', value: employee.EmployeeNumber() },
                { name: 'GivenName', value: employee.GivenName() },
                { name: 'Birthday', value: birthdayVal },
                { name: 'BirthdayString', value: birthdayVal },
                { name: 'AppointmentIds', value: appointmentIdsList },
                { name: 'Snils', value: employee.Snils() },
                { name: 'PlacementName', value: employee.PlacementName() },
                { name: 'RequireConfirmationPersonalData', value: $('#RequireConfirmationPersonalData').val() },
                { name: 'RequireConsentProcessingPersonalData', value: $('#RequireConsentProcessingPersonalData').val() },
                { name: 'PersonalDataConfirmed', value: employee.PersonalDataConfirmed() },
                { name: 'ProcessingPersonalDataConsented', value: employee.ProcessingPersonalDataConsented() },
                { name: 'AdditionalProperty_0', value: employee.AdditionalProperty_0() },
                { name: 'AdditionalProperty_1', value: employee.AdditionalProperty_1() },
                { name: 'AdditionalProperty_2', value: employee.AdditionalProperty_2() },
                { name: 'AdditionalProperty_3', value: employee.AdditionalProperty_3() },
                { name: 'AdditionalProperty_4', value: employee.AdditionalProperty_4() },
            ];

            $.ajax({
                method: ""POST"",
                url: '");
            __output.Write(Url.Action("ConsentPersonalUserData", "Auth"));
            __output.Write(@"',
                data: $.param(data),
                global: false,
                traditional: true,
                success: function (res) {
                    if (res) {
                        if (!!res.validationErrors && res.validationErrors.length > 0) {

                            var isSurnameFocus = false;
                            var isNameFocus = false;
                            var isGivenNameFocus = false;
                            var isBirthdayFocus = false;
                            var isLoginFocus = false;
                            var isPasswordFocus = false;
                            var isCompanyFocus = false;
                            var isPlacementFocus = false;
                            var isAppointmentsFocus = false;
                            var isSnilsFocus = false;
                        var isEmailFocus = false;

                            for (var i = 0; i < res.validationErrors.length; i++) {
                                var validationError = res.validationErrors[i];

                                if (validationError.IsValid != undefined && validationError.IsValid == false) {

                                    if (validationError.Field === 'snils') {
                                        validate('#Snils', validationError.Message);
                                        isSnilsFocus = true;
                                    }

                                    if (validationError.Field === 'birthday') {
                                        validate('#employee-birthday', validationError.Message);
                                        isBirthdayFocus = true;
                                    }

                                    if (validationError.Field === 'appointments') {
                                        $.Calvanex.InputValidationError(
                                            {
                                                inputElement: $('#appointments-view'),
                                                message: validationError.Message,
                                                classForInputElement: 'input-border-validation-error',
                                                classForLabelInputElement: 'input-label-validation-error',
                                                container: ""#user-personal-data-form""
                                            }
                                        );
                                        isAppointmentsFocus = true;
                                    }

                                    if (validationError.Field === 'companyname') {
                                        $(""#company-name-validation-error>span"").text(validationError.Message);

                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#company-name""),
                                            errorElement: $(""#company-name-validation-error>span""),
                                            classForInputElement: 'input-border-validation-error',
                                            comboboxElement: $(""#company-name"").closest('.calvanex-modern-combobox'),
                                            classForComboboxElement: 'input-border-validation-error',
                                            event: 'autocompleteselect keypress'
                                        });
                                        isCompanyFocus = true;
                                    }

                                    if (validationError.Field === 'placementname') {
                                        $(""#placement-name-validation-error>span"").text(validationError.Message);

                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#placement-name""),
                                            errorElement: $(""#placement-name-validation-error>span""),
                                            classForInputElement: 'input-border-validation-error'
                                        });
                                        isPlacementFocus = true;
                                    }

                                    if (validationError.Field === 'NameLengthInvalid') {
                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#Name""),
                                            errorElement: $(""#Name-error>span""),
                                        });
                                        isNameFocus = true;
                                    }

                                    if (validationError.Field === 'SurnameLengthInvalid') {
                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#Surname""),
                                            errorElement: $(""#Surname-error>span""),
                                        });
                                        isSurnameFocus = true;
                                    }

                                    if (validationError.Field === 'GivenNameLengthInvalid') {
                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#GivenName""),
                                            errorElement: $(""#GivenName-error>span""),
                                        });
                                        isGivenNameFocus = true;
                                    }

                                    if (validationError.Field === 'LoginLengthInvalid') {
                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#Login""),
                                            errorElement: $(""#Login-error>span""),
                                        });
                                        isLoginFocus = true;
                                    }

                                    if (validationError.Field === 'PasswordLengthInvalid') {
                                        $.Calvanex.InputValidationError({
                                            inputElement: $(""#Password""),
                                            errorElement: $(""#Password-error>span""),
                                        });
                                        isPasswordFocus = true;
                                    }
                                }

                                if (validationError.Field === 'email') {
                                    $.Calvanex.InputValidationError({
                                        inputElement: $(""#Email""),
                                        errorElement: $(""#email-validation-error>span""),
                                        message: validationError.Message
                                    });

                                    isEmailFocus = true;
                                }
                            }

                            validationError = true;

                            var selectorFocus;
                            if (isSurnameFocus)
                                selectorFocus = ""#Surname"";
                            else if (isNameFocus)
                                selectorFocus = ""#Name"";
                            else if (isGivenNameFocus)
                                selectorFocus = ""#GivenName"";
                            else if (isBirthdayFocus)
                                selectorFocus = ""#employee-birthday"";
                            else if (isLoginFocus)
                                selectorFocus = ""#Login"";
                            else if (isPasswordFocus)
                                selectorFocus = ""#Password"";
                            else if (isCompanyFocus)
                                selectorFocus = ""#company-name"";
                            else if (isPlacementFocus)
                                selectorFocus = ""#placement-name"";
                            else if (isSnilsFocus)
                                selectorFocus = ""#Snils"";
                        else if (isEmailFocus)
                            selectorFocus = ""#Email"";

                            if (selectorFocus)
                                $(selectorFocus).focus();

                            return;
                        }
                        location.href = res.url;
                    }
                },
                error: function (response) {
                        if (response && response.status == 500) {
                            document.write(response.responseText);
                        }
                    }
                });
            }

        function validate(selector, message) {
            clearValidationError(selector);

            var $el = $(selector);
            var $message = $el.parent().find("".calvanex-validation-error-new-form"").children();

            $el.off('keyup');
            $message.append('<span>' + message + '</span>');
            $el.removeClass('valid').addClass('input-validation-error');
            $message.removeClass('field-validation-valid').addClass('field-validation-error');

            $el.on('keyup', function () {
                if ($message.children().length > 0) {
                    $message.children().remove();
                }
                $el.off('keyup');
            });
        }

        function clearValidationError(selector) {
            var $el = $(selector);
            var $message = $el.parent().find("".calvanex-validation-error-new-form"").children();

            if ($message.children().length > 0) {
                $message.children().remove();
            }
            if ($el.hasClass('input-validation-error')) {
                $el.removeClass('input-validation-error').addClass('valid');
            }
        }

        function openAppointmentSelectWindow(showOnlySelected) {
            var data = ko.dataFor($(""#user-personal-data-form"")[0]);

            if (data.AppointmentEditDisabled()) {
                return;
            }

    ");
            __output.Write("        $('.field-validation-valid[data-valmsg-for=\"AppointmentIds\"]').text(\"\");\n            openDialogWindow('#appointment-tree-tab', getAppointments, clickHandler);\n            $('#appointment-tree-tab #virtual-scroll-employee-appointment .toolbar').css('padding-right', '20px');\n\n            if (window.innerWidth >= 320 && window.innerWidth <= 960) {\n                function changeHeight() {\n                    let portraitMode = window.matchMedia(\"(orientation: portrait)\").matches;\n                    let buttons = $('#appointment-tree-tab #virtual-scroll-employee-appointment .virtual-scroll-buttons.buttons');\n                    if (portraitMode) {\n                        buttons.css('justify-content', 'space-between');\n                        buttons.css('flex-direction', 'column');\n                    }\n                    else {\n                        buttons.css('justify-content', 'normal');\n                        buttons.css('flex-direction', 'row');\n                    }\n                    var headerHeight = $('#appointment-tree-tab .appointment-tree-title-m').innerHeight();\n      ");
            __output.Write(@"              var footer = $('#appointment-tree-tab .tab-footer');
                    footer.css('box-shadow', 'none');
                    var footerHeight = footer.innerHeight();
                    var toolbarHeight = $('#appointment-tree-tab #virtual-scroll-employee-appointment .virtual-scroll .toolbar').innerHeight();
                    // 40 is padding bottom
                    $('#appointment-tree-tab #virtual-scroll-employee-appointment').attr('height', Math.floor(window.innerHeight - headerHeight - footerHeight - toolbarHeight - 40));
                    $(""#virtual-scroll-employee-appointment"")[0].expand = true
                }

                changeHeight();
                screen.orientation.onchange = changeHeight;
            }

            function getAppointments() {

                $.post('/Admin/GroupsTreeData/GetAppointmentsAvailibleForEmploeeTreeForEdit', { data: '");
            __output.Write(Model.EmployeeId);
            __output.Write(@"' }, function (data) {
                    var appointmentIds = [];
                    $('#appointments-view .tag-text').each(function () {
                        appointmentIds.push(""a#"" + $(this).data().itemId);
                    });
                    
                    var employeeAppointmentView = $(""#virtual-scroll-employee-appointment"")[0];

                    if (appointmentIds.length > 0) {
                        for (var i = 0; i < data.length; i++) {
                            for (var j = 0; j < appointmentIds.length; j++) {
                                if (appointmentIds[j] === data[i].id) {
                                    data[i].selected = true;
                                    break;
                                }
                            }
                        }
                    }

                    employeeAppointmentView.showOnlySelected = showOnlySelected;
                    employeeAppointmentView.items = data;
           ");
            __output.Write(@"     });
            }

            function clickHandler() {
                var branches = $('#virtual-scroll-employee-appointment')[0].branches;
                if (branches && branches.length > 0) {
                    var item = branches[branches.length - 1];
                    item.children = [];
                }

                var items = [];
                if (branches && branches.length > 0) {
                    for (var i = 0; i < branches.length; i++) {
                        if (branches[i].id.indexOf('a#') >= 0) {
                            items.push({ id: branches[i].id.substring(""a#"".length, branches[i].id.length), name: branches[i].name });
                        }
                    }
                }
                renderTags('#appointments-view', items, true);
                renderCircle(items.length);

                if (items.length > 0)
                    setMessage($('#appointments-view'), '');

                return true;
            }
        }

        function openDialogWindow(tabSelector, loadFunc, clickHandler) {
            var mainHea");
            __output.Write(@"der = $('.virtual-scrolling-back').text();
            loadFunc();
            $('.calvanex-auth-users-form-main').hide();
            $(tabSelector).show();
            changeWindowHeader(false, mainHeader);
            $(tabSelector + ' button').removeClass('d-none');
            $(tabSelector + ' button.cancel-button, ' + tabSelector + ' button.confirm-button').off('click');
            $(tabSelector + ' button.cancel-button, .virtual-scrolling-back').on('click', function () {
                $('.not-main-tab').hide();
                $('.calvanex-auth-users-form-main').show();
                changeWindowHeader(true, mainHeader);
            });
            $(tabSelector + ' button.confirm-button').on('click', function () {
                if (clickHandler()) {
                    $('.not-main-tab').hide();
                    $('.calvanex-auth-users-form-main').show();
                    changeWindowHeader(true, mainHeader);
                }
            });
        }

        function changeWindowHeader(isMainTab, mainHeader) {
            var selector = $('.virtual-scrolling-back');
            var newHeader;
            var c");
            __output.Write(@"ontent = $(selector);
            content.empty();
            if (isMainTab) {
                newHeader = $('<span>' + mainHeader + '</span>');
                content.append(newHeader);
                $('.virtual-scrolling-back').css('margin-left', '0px');
            }
            else {
                var svgIcon = $('<i class=""arrow-icon""></i>');
                content.append(svgIcon);
                newHeader = $('<span class=""back-header"">' + $.i18n.t('Return') + '</span>');
                content.append(newHeader);
            }
        }

        function renderTags(selector, items, withDelete) {
            var content = $(selector);
            content.empty();
            var tagsList = $(""<ul class='tags-list'></ul>"");

            content.append(tagsList);

            content.off('item-removed').on('item-removed', function () {
                if (selector == '#appointments-view') {
                    setMessage($('#appointments-view'), '');
                }
            });

            for (var i = 0; i < items.length; i++) {
                var li = '';
                if (items[i].id) {
                    li = $('<li><div class=""tag-text""></div></li>');
                    li.children().attr('data-item-id', items[i].id).text(items[i].name);
      ");
            __output.Write(@"          } else {
                    li = $('<li><div class=""tag-text""></div></li>');
                    li.children().text(items[i].name);
                }

                if (withDelete) {
                    var tagCloseIcon = $('<div class=""tag-close-icon""></div>');

                    tagCloseIcon.on('click', function (e) {
                        $(this).parent().remove();
                        $(selector).trigger('item-removed');
                    });

                    var svgIcon = '<svg xmlns=""http://www.w3.org/2000/svg"" width=""18"" height=""18"" viewBox=""0 0 32 32""><path d=""M0 0h32v32H0z"" style=""fill:none""/><path data-name=""Vector"" d=""M12.867 0 0 12.867M12.867 12.867 0 0"" transform=""translate(9.567 9.567)""style=""stroke:#ffffff;stroke-linecap:round;stroke-linejoin:round;stroke-width:2px;fill:none""/></svg>';
                    tagCloseIcon.append(svgIcon);

                    li.append(tagCloseIcon);
                }
                tagsList.append(li);
            }
        }

        function renderCircle(count");
            __output.Write(@") {
            $(""#appointment-count-m"").text(count);
        }

        function checkValidationState(ev) {
            var element = $(""#"" + ev.target.id);

            if (element)
                element.valid();
        }

        function redirectToUrlPolicy(url) {
            $.Calvanex.redirectToUrl(url, $.Calvanex.redirectUrlOptions.newWindow);
        }
    </script>
");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 2035476522;
        }
    }
}
#pragma warning restore 1591
