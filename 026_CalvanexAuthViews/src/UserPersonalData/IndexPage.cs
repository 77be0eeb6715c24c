/*
 * Renders the personal-data consent page for a UserPersonalDataViewModel: a form that shows the
 * user's profile fields, optional confirmation and consent checkboxes and an appointment picker,
 * and posts the edited values back with AJAX. The page attaches itself to a master page and fills
 * three named content placeholders: head links and title, an inline style sheet, and the main
 * content. The main template writes HTML plus a script that seeds a knockout view model from model
 * values, registers field validators that read their required and error state from that view
 * model, and handles the server's validation reply or redirect. The constructor builds the
 * file-dependency list once into static fields, and FrameworkInitialize attaches it to every
 * instance.
 */
#pragma warning disable 1591

namespace Calvanex.Auth.Views.UserPersonalData
{
    #line 2 "..\..\Views\UserPersonalData\Index.aspx"
    using System.Linq;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\UserPersonalData\Index.aspx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\UserPersonalData\Index.aspx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\UserPersonalData\Index.aspx"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\UserPersonalData\Index.aspx"
    using Calvanex.Auth.ViewModels;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\UserPersonalData\Index.aspx"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\UserPersonalData\Index.aspx"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\UserPersonalData\Index.aspx"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\UserPersonalData\Index.aspx"
    using Calvanex.Helpers;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\UserPersonalData\Index.aspx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\UserPersonalData\Index.aspx"
    using Calvanex.Ldap;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\UserPersonalData\Index.aspx"
    using Calvanex.UI.LearningCenter.Helpers;
    
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq.Expressions;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.XPath;
    
    /// <summary>
    /// View page typed to UserPersonalDataViewModel. IRequiresSessionState makes ASP.NET load
    /// session state before the handler runs, and IHttpHandler lets the page serve the request
    /// itself. All output comes from the control tree assembled in FrameworkInitialize. The Model,
    /// Html and Url members used by the templates come from the base view page.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<UserPersonalDataViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so every instance in the application domain shares it. The first constructor
        /// call sets it to true, and later instances skip rebuilding the dependency list.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Shared by all instances and handed to SetStringResourcePointer with offset 0 in
        /// FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Holds the wrapped list of the master page and this view, built once by the constructor.
        /// FrameworkInitialize adds it to each instance, which ties the page to changes in those
        /// two files.
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Backing store for the AutoHandlers override. Because it is static, a value set through
        /// one page instance is seen by every other instance.
        /// </summary>
        private static int __autoHandlers;

        /// <summary>
        /// Sets the app-relative path on every construction. The dependency list is built only
        /// while __initialized is false, so normally only the first instance pays for it. The list
        /// always has two entries, the master page and this view. The master path must match the
        /// MasterPageFile assigned in __BuildControlTree.
        /// </summary>
        public IndexPage() {
            // Set per instance, because unlike the dependency list it is not kept in a static
            // field.
            this.AppRelativeVirtualPath = "~/Views/UserPersonalData/Index.aspx";
            if ((IndexPage.__initialized == false)) {
                string[] dependencies;
                // The size 2 matches the two slots filled below. Adding a dependency means growing
                // this array as well; otherwise assigning a third slot throws
                // IndexOutOfRangeException.
                dependencies = new string[2];
                // This path string is identical to the MasterPageFile value set in
                // __BuildControlTree. Changing one without the other leaves the page watching a
                // different file than the one it uses.
                dependencies[0] = "/Views/Shared/UserPersanalData.master";
                dependencies[1] = "~/Views/UserPersonalData/Index.aspx";
                // GetWrappedFileDependencies turns the raw paths into the form that
                // AddWrappedFileDependencies accepts in FrameworkInitialize. The result is stored
                // statically so the conversion is not repeated for later instances.
                IndexPage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after the list is stored, so in this sequence the flag never reports
                // initialization before __fileDependencies holds the list.
                IndexPage.__initialized = true;
            }
        }
        
        /// <summary>
        /// Overrides the obsolete base property by reading and writing the static __autoHandlers.
        /// The value therefore belongs to the type as a whole, not to a single request or instance.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return IndexPage.__autoHandlers;
            }
            set {
                IndexPage.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads the HttpApplication handling the current request from Context on each access
        /// rather than caching it.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Casts Context.Profile to DefaultProfile. A profile object of any other type makes the
        /// cast throw InvalidCastException when the property is read.
        /// </summary>
        protected DefaultProfile Profile {
            get {
                return ((DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Assigns the master page, runs culture setup, then registers one compiled template per
        /// master placeholder. It is called once per instance from FrameworkInitialize, so the
        /// master page file is known before the page lifecycle starts. Each name passed to
        /// AddContentTemplate has to match a ContentPlaceHolder ID in the master page for its
        /// template to render.
        /// </summary>
        private void __BuildControlTree(IndexPage __ctrl) {
#line 3 "..\..\Views\UserPersonalData\Index.aspx"
// Same path as the first dependency in the constructor. Both strings must change together, or the
// page depends on one file while rendering with another.
this.MasterPageFile = "/Views/Shared/UserPersanalData.master";

#line default
#line hidden

#line 15 "..\..\Views\UserPersonalData\Index.aspx"
// Runs before any template is registered or rendered. Any culture it sets is therefore in effect
// when the title, labels, validation messages and script literals read their localized resources.
this.InitializeCulture();

#line default
#line hidden
            // Head template. __BuildControl__bctrl_51 installs a render delegate instead of child
            // controls, because this part mixes literal markup with a statement that sets the page
            // title.
            this.AddContentTemplate("Calvanex_Head", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_51));
            // The page itself receives the whitespace literals between the three content blocks.
            // They add only line breaks to the control tree.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            // CSS template. It is built from one literal control, because the style block contains
            // no server expressions.
            this.AddContentTemplate("Calvanex_Css", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_52));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            // Main content template. Like the head, it renders through a delegate, so the form
            // markup, model values and script can be interleaved in one method.
            this.AddContentTemplate("Calvanex_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_53));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Writes a stylesheet link and the virtual-scroll script tag into the head placeholder,
        /// then sets the page title. The parameterContainer argument is not used.
        /// </summary>
        private void __Render__bctrl_51(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\r\n    <link href=\"/Content/employee.css\" rel=\"stylesheet\">\r\n    <script type=\"t" +
                    "ext/javascript\" src=\"/Scripts/components/virtual-scroll.js\"></script>\r\n    ");

#line 16 "..\..\Views\UserPersonalData\Index.aspx"
// The title is assigned while this template renders. It uses the same localized PersonalData
// string as the heading of the form's right-hand panel.
Page.Title = Calvanex.I18N.Calvanex.Auth.PersonalData;

#line default
#line hidden
        }
        /// <summary>
        /// Gives the head container a render delegate instead of child controls, so
        /// __Render__bctrl_51 runs when that placeholder renders.
        /// </summary>
        private void __BuildControl__bctrl_51(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_51));
        }
        
        /// <summary>
        /// Adds the whole style block to the CSS placeholder as a single literal. Nothing in it
        /// depends on the model or on the request.
        /// </summary>
        private void __BuildControl__bctrl_52(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Desktop rules style several elements. The checkbox icons are masked images, switched
            // between checked and unchecked by the classes the script toggles. The appointment add
            // icon gets separate colors for focus, hover and active, each with and without a
            // validation error. Read-only and disabled inputs get their own look. The max-width
            // 961px query switches to the mobile layout: it hides .login-button-container, shows
            // .login-button-container-m and .background-m, turns #appointment-tree-tab into a
            // fixed full-screen layer, and shows the mobile title and the #appointment-count-m
            // badge.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("  \r\n    <style>\r\n        .field-hidden {\r\n            display: block;\r\n        }\r\n\r\n        .check" +
                    "box-disabled-blue {\r\n            height: 20px;\r\n            width: 20px;\r\n            displa" +
                    "y: block;\r\n            mask-image: var(--icon-checkbox-unchecked);\r\n            mask-" +
                    "size: 20px;\r\n            background-color: var(--color-icon-primary);\r\n            m" +
                    "ask-repeat: no-repeat;\r\n            cursor: pointer;\r\n        }\r\n\r\n\r\n        .checkbox-en" +
                    "abled-blue {\r\n            height: 20px;\r\n            width: 20px;\r\n            displa" +
                    "y: block;\r\n            mask-image: var(--icon-checkbox-checked);\r\n            mask-s" +
                    "ize: 20px;\r\n            background-color: var(--color-icon-primary);\r\n            ma" +
                    "sk-repeat: no-repeat;\r\n            cursor: pointer;\r\n        }\r\n\r\n        .checkbox-dis" +
                    "abled-blue:focus,\r\n        .checkbox-disabled-blue:focus-visible {\r\n            mask" +
                    "-image: var(--icon-checkbox-unchecked);\r\n            mask-size: 20px;\r\n            ou" +
                    "tline: none;\r\n            background-color: var(--color-icon-primary--focus);\r\n      " +
                    "      mask-repeat: no-repeat;\r\n        }\r\n\r\n        .checkbox-enabled-blue:focus,\r\n      " +
                    "  .checkbox-enabled-blue:focus-visible {\r\n            mask-image: var(--icon-checkb" +
                    "ox-checked);\r\n            mask-size: 20px;\r\n            outline: none;\r\n            " +
                    "background-color: var(--color-icon-primary--focus);\r\n            mask-repeat: no-re" +
                    "peat;\r\n        }\r\n\r\n        .more-info-icon {\r\n            width: 32px !important;\r\n " +
                    "           height: 32px !important;\r\n            object-fit: contain;\r\n            b" +
                    "ackground-image: url(/Content/Images/more_info_icon.svg);\r\n            background-repeat: no-repeat;\r\n            margin-l" +
                    "eft: 12px;\r\n        }\r\n\r\n        .calvanex-auth-top-checkbox-field-container .more-info-" +
                    "icon {\r\n            cursor: pointer;\r\n        }\r\n\r\n        .calvanex-auth-top-field-conta" +
                    "iner {\r\n            margin-top: 20px !important;\r\n        }\r\n\r\n        .calvanex-auth-to" +
                    "p-checkbox-field-container{\r\n            margin-top: 25px;\r\n        }\r\n\r\n        .calvanex-" +
                    "auth-top-checkbox-field-container label{\r\n            margin-left: 6px;\r\n        }\r\n" +
                    "\r\n        .checkbox-enabled-grey,.checkbox-disabled-grey,.checkbox-enabled-blue,.check" +
                    "box-disabled-blue {\r\n            width: 20px;\r\n            height: 20px;\r\n            d" +
                    "isplay: block;\r\n            background-repeat: no-repeat;\r\n        }\r\n\r\n        input.olim" +
                    "p-auth-by-create-user-input[readonly],\r\n        input.calvanex-auth-by-create-user-input." +
                    "readonly,\r\n        input.calvanex-auth-by-create-user-input[disabled],\r\n        input.olim" +
                    "p-auth-by-create-user-input.disabled {\r\n             background-color: #fff !importan" +
                    "t;\r\n             border: solid 1px rgba(145, 147, 153, 0.5) !important;\r\n             co" +
                    "lor: rgba(145, 147, 153, 0.5) !important;\r\n        }\r\n\r\n        #user-personal-data-fo" +
                    "rm .title {\r\n            font-family: Roboto;\r\n            font-size: 13px;\r\n           " +
                    "text-align: left;\r\n            color: #585a5e;\r\n            width: 85%;\r\n        }\r\n\r\n   " +
                    "     .calvanex-validation-error-new-form {\r\n            font-weight: normal;\r\n           " +
                    "font-size: 13px;\r\n        }\r\n\r\n        .virtual-scroll {\r\n            margin-left: 34px" +
                    ";\r\n            margin-right: 34px;\r\n        }\r\n\r\n        .virtual-scrolling-back {\r\n " +
                    "           display: flex;\r\n            margin: 20px auto 19px 22px;\r\n            \r\n   " +
                    "     }\r\n\r\n        .not-main-tab {\r\n            padding-bottom: 30px;\r\n        }\r\n\r\n  " +
                    "      div.calvanex-auth-by-create-user-fields-container {\r\n            height: 352px;\r\n " +
                    "       }\r\n\r\n        .calvanex-button-alternative.confirm-button {\r\n            float: ri" +
                    "ght;\r\n            margin-right: 34px;\r\n        }\r\n\r\n        .employee-appointment {\r\n  " +
                    "          width: 100% !important;\r\n            margin-top: 20px !important;\r\n        " +
                    "    margin-bottom: 0 !important;\r\n        }\r\n\r\n        .calvanex-input input {\r\n         " +
                    "   color: var(--color-text-black);\r\n            border-radius: 4px;\r\n        }\r\n\r\n      " +
                    "  .login-button-container-m {\r\n            display: none;\r\n            position: absol" +
                    "ute;\r\n            z-index: 90;\r\n            width: 100%;\r\n            padding: 0px 16px" +
                    " 16px 16px;\r\n            bottom: 0px;\r\n        }\r\n\r\n        .background-m {\r\n          " +
                    "  display: none;\r\n        }\r\n\r\n        #appointment-tree-tab .appointment-tree-title-" +
                    "m,\r\n        #appointment-tree-tab .virtual-scrolling-back-m,\r\n        #appointment-cou" +
                    "nt-m {\r\n            display: none;\r\n        }\r\n\r\n        #appointment-tree-tab .appoin" +
                    "tment-tree-separator {\r\n            width: 400px; \r\n            margin-bottom: 20px;" +
                    "\r\n        }\r\n\r\n        .calvanex-input .ui-datepicker-trigger {\r\n            position: a" +
                    "bsolute;\r\n            top: 4px;\r\n            right: 0;\r\n            width: 32px;\r\n      " +
                    "      height: 32px;\r\n            background-repeat: no-repeat;\r\n            backgrou" +
                    "nd-position: center left;\r\n            background-size: 32px 32px;\r\n            borde" +
                    "r: 0;\r\n        }\r\n\r\n        .add-icon {\r\n\t\t\tmargin-left: 26px;\r\n            width: 2" +
                    "4px !important;\r\n            height: 24px !important;\r\n            display: block;" +
                    "\r\n            mask-image: var(--icon-add);\r\n            mask-size: 24px;\r\n            " +
                    "mask-repeat: no-repeat;\r\n            mask-position: center;\r\n            cursor: poi" +
                    "nter;\r\n        }\r\n\r\n        #appointment-label > label {\r\n            cursor: pointer;" +
                    "\r\n        }\r\n\r\n        #appointment-label:focus {\r\n            outline: 0px;\r\n       " +
                    " }\r\n\r\n        .employee-appointment:focus-within:has(.input-label-validation-error)" +
                    " .calvanex-validation-error-new-form,\r\n        .employee-appointment:focus-within:has(.in" +
                    "put-label-validation-error) .input-label-validation-error\r\n        {\r\n            c" +
                    "olor: var(--color-text-danger--focus) !important;\r\n        }\r\n\r\n        .employee-appo" +
                    "intment:focus-within:not(:has(.input-label-validation-error)) .add-icon\r\n        {\r\n" +
                    "            background-color: var(--color-bg-primary--focus) !important;\r\n        }\r\n\r\n   " +
                    "     .employee-appointment:focus-within:has(.input-label-validation-error) .add-icon-e" +
                    "rror\r\n        {\r\n            background-color: var(--color-bg-danger--focus) !import" +
                    "ant;\r\n        }\r\n\r\n        /* hover */\r\n        .employee-appointment:not(:focus-with" +
                    "in):hover:not(:has(.input-label-validation-error, .calvanex-auth-by-create-user-field-tit" +
                    "le-disabled)) #appointment-label > label\r\n        {\r\n            color: var(--color-te" +
                    "xt-primary--hover) !important;\r\n        }\r\n\r\n        .employee-appointment:not(:focu" +
                    "s-within):hover:not(:has(.input-label-validation-error)) .add-icon {\r\n            bac" +
                    "kground-color: var(--color-bg-primary--hover) !important;\r\n        }\r\n\r\n        .employ" +
                    "ee-appointment:not(:active):hover:has(.input-label-validation-error) .input-label-val" +
                    "idation-error,\r\n        .employee-appointment:not(:active):hover:has(.input-label-vali" +
                    "dation-error) .calvanex-validation-error-new-form\r\n        {\r\n            color: var(--c" +
                    "olor-text-danger--hover) !important;\r\n        }\r\n\r\n        .employee-appointment:not(:" +
                    "active):hover:has(.input-label-validation-error) .add-icon-error {\r\n            backg" +
                    "round-color: var(--color-bg-danger--hover) !important;\r\n        }\r\n\r\n        .employee-" +
                    "appointment:not(:active):hover:focus-within:has(.input-label-validation-error) .input" +
                    "-label-validation-error,\r\n        .employee-appointment:not(:active):hover:focus-with" +
                    "in:has(.input-label-validation-error) .calvanex-validation-error-new-form\r\n        {\r\n      " +
                    "      color: var(--color-text-danger--hover) !important;\r\n        }\r\n\r\n        .employee-a" +
                    "ppointment:not(:active):hover:focus-within:has(.input-label-validation-error) .add-ico" +
                    "n-error {\r\n            background-color: var(--color-bg-danger--hover) !important;\r\n   " +
                    "     }\r\n\r\n        /* active */\r\n        \r\n        .employee-appointment:not(:hover):ac" +
                    "tive:has(.input-label-validation-error) .input-label-validation-error,\r\n        .emplo" +
                    "yee-appointment:not(:hover):active:has(.input-label-validation-error) .calvanex-validatio" +
                    "n-error-new-form\r\n        {\r\n            color: var(--color-text-danger--active) !imp" +
                    "ortant;\r\n        }\r\n\r\n        .employee-appointment:not(:hover):active:has(.input-label" +
                    "-validation-error) .add-icon-error\r\n        {\r\n            background-color: var(--co" +
                    "lor-bg-danger--active) !important;\r\n        }\r\n\r\n        .employee-appointment:not(:focu" +
                    "s-within):active:not(:has(.input-label-validation-error, .calvanex-auth-by-create-user-f" +
                    "ield-title-disabled)) #appointment-label > label\r\n        {\r\n            color: var(-" +
                    "-color-text-primary--active) !important;\r\n        }\r\n\r\n        .employee-appointment:" +
                    "not(:focus-within):active:not(:has(.input-label-validation-error)) .add-icon {\r\n      " +
                    "      background-color: var(--color-bg-primary--active) !important;\r\n        }\r\n\r\n     " +
                    "   /* active:focus-within */\r\n\r\n        .employee-appointment:active:focus-within:has(.i" +
                    "nput-label-validation-error) .calvanex-validation-error-new-form,\r\n        .employee-app" +
                    "ointment:active:focus-within:has(.input-label-validation-error) .input-label-validatio" +
                    "n-error\r\n        {\r\n            color: var(--color-text-danger--active) !important;\r\n" +
                    "        }\r\n\r\n        .employee-appointment:active:focus-within:has(.input-label-valida" +
                    "tion-error) .add-icon-error\r\n        {\r\n            background-color: var(--color-bg-d" +
                    "anger--active) !important;\r\n        }\r\n\r\n        .add-icon-disabled {\r\n\t\t\tmargin-left: " +
                    "26px;\r\n            width: 24px !important;\r\n            height: 24px !important;\r\n     " +
                    "       display: block;\r\n            background-image: url(\"data:image/svg+xml;base64," +
                    "PHN2ZyB3aWR0aD0iMjQiIGhlaWdodD0iMjQiIHZpZXdCb3g9IjAgMCAyNCAyNCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj4K" +
                    "PHBhdGggZD0iTTEyIDEuNUM2LjIwMTA1IDEuNSAxLjUgNi4yMDEwNSAxLjUgMTJDMS41IDE3Ljc5OTMgNi4yMDEwNSAyMi41IDEyIDIyLjVDMTcuNzk5MyAyMi41IDIyLjUgMTcuNzk5MyAyMi41IDEyQzIyLjUgNi4yMDEwNSAxNy43OTkzIDEuNSAxMiAxLjVaTTEy" +
                    "IDIxLjIwODJDNi45MzQwOCAyMS4yMDgyIDIuODEyNSAxNy4wNjU5IDIuODEyNSAxMkMyLjgxMjUgNi45MzQwNCA2LjkzNDA4IDIuODEyNDYgMTIgMi44MTI0NkMxNy4wNjU5IDIuODEyNDYgMjEuMTg3NSA2LjkzNDA2IDIxLjE4NzUgMTJDMjEuMTg3NSAxNy4wNjU5IDE3LjA2NTkgMjEuMjA4MiAxMiAyMS4yMDgyWk0x" +
                    "Ni41OTM4IDExLjM0MzhIMTIuNjU2MlY3LjQwNjI1QzEyLjY1NjIgNy4wNDQgMTIuMzYyMyA2Ljc1IDEyIDYuNzVDMTEuNjM3NyA2Ljc1IDExLjM0MzggNy4wNDQgMTEuMzQzOCA3LjQwNjI1VjExLjM0MzhINy40MDYyNUM3LjA0NCAxMS4zNDM4IDYuNzUgMTEuNjM3NyA2Ljc1IDEy" +
                    "QzYuNzUgMTIuMzYyMyA3LjA0NCAxMi42NTYyIDcuNDA2MjUgMTIuNjU2MkgxMS4zNDM4VjE2LjU5MzhDMTEuMzQzOCAxNi45NTYgMTEuNjM3NyAxNy4yNSAxMiAxNy4yNUMxMi4zNjIzIDE3LjI1IDEyLjY1NjIgMTYuOTU2IDEyLjY1NjIgMTYuNTkzOFYxMi42NTYy" +
                    "SDE2LjU5MzhDMTYuOTU2IDEyLjY1NjIgMTcuMjUgMTIuMzYyMyAxNy4yNSAxMkMxNy4yNSAxMS42Mzc3IDE2Ljk1NiAxMS4zNDM4IDE2LjU5MzggMTEuMzQzOFoiIGZpbGw9IiM5MTkzOTkiLz4KPC9zdmc+" +
                    "\") !important;\r\n            cursor: auto;\r\n        }\r\n\r\n        " +
                    ".add-icon-error {\r\n            margin-left: 26px;\r\n            width: 24px !important" +
                    ";\r\n            height: 24px !important;\r\n            display: block;\r\n            mas" +
                    "k-image: var(--icon-add);\r\n            mask-size: 24px;\r\n            background-color: " +
                    "var(--color-bg, var(--color-icon-danger));\r\n            mask-repeat: no-repeat;\r\n     " +
                    "       cursor: pointer;\r\n        }\r\n\r\n        #appointment-select:focus-within .add-icon" +
                    "-error {\r\n            background-color: var(--color-bg-danger--focus);\r\n        }\r\n\r" +
                    "\n        #appointment-select .add-icon-error:focus {\r\n            background-color: v" +
                    "ar(--color-bg-danger--focus);\r\n        }\r\n\r\n        #appointment-select .add-icon-erro" +
                    "r:active {\r\n            background-color: var(--color-bg-danger--active);\r\n        }" +
                    "\r\n\r\n        .calvanex-auth-by-create-user-login-button:focus,\r\n        .calvanex-auth-by-creat" +
                    "e-user-login-button:focus-visible {\r\n            background-color: var(--color-bg-pri" +
                    "mary--focus);\r\n            outline: none;\r\n        }\r\n\r\n        .calvanex-auth-by-create-use" +
                    "r-login-button:hover:not([disabled]) {\r\n            background-color: var(--color-bg-p" +
                    "rimary--hover);\r\n        }\r\n\r\n        .calvanex-auth-users-form-main .calvanex-modern-combobo" +
                    "x .input-validation-error {\r\n            border: 0 !important;\r\n        }\r\n\r\n        @med" +
                    "ia screen and (max-width: 961px) {\r\n            .header-main-container {\r\n            " +
                    "    height: 60px;\r\n            }\r\n\r\n            .header-main-container a.logo-enterpri" +
                    "se,\r\n            .header-main-container a.logo-calvanex {\r\n                height: 100%;" +
                    "\r\n                background-size: 80% 80%;\r\n                background-position: lef" +
                    "t -25px center;\r\n            }\r\n\r\n            .container.h-100 {\r\n                max-wi" +
                    "dth: 100%;\r\n            }\r\n\r\n            .row.align-items-center.h-100 {\r\n               " +
                    " margin-left: 0;\r\n                margin-right: 0;\r\n            }\r\n\r\n            .auth-header" +
                    ".row {\r\n                margin: 12px 0 0 16px!important;\r\n            }\r\n\r\n            ." +
                    "auth-form {\r\n                width: 396px;\r\n                padding-top: 30px;\r\n           " +
                    "     margin: 0 auto;\r\n                flex-direction: column;\r\n            }\r\n\r\n            " +
                    ".calvanex-auth-users-container.container {\r\n                height: 100%;\r\n               " +
                    " min-width: auto;\r\n                max-width: none;\r\n                padding-right: 0;" +
                    "\r\n                padding-left: 0;\r\n            }\r\n\r\n            .calvanex-auth-users-cont" +
                    "ainer .row {\r\n                margin-left: auto;\r\n                margin-right: auto; " +
                    "\r\n            }\r\n\r\n            div.calvanex-auth-users-form-left-side {\r\n                hei" +
                    "ght: 100%;\r\n                width: 100%;\r\n                margin-bottom: 12px;\r\n     " +
                    "           box-shadow: none;\r\n                background-image: none;\r\n            }" +
                    "\r\n\r\n            div.calvanex-auth-by-create-user-fields-container {\r\n                height: a" +
                    "uto;\r\n                margin-top: 0;\r\n                margin-right: 0;\r\n                " +
                    "border-top: 0;\r\n                border-bottom: 0;\r\n            }\r\n\r\n            div.calvanex" +
                    "-auth-users-form-right-side {\r\n                width: 100%;\r\n                height: aut" +
                    "o;\r\n                background-color: inherit;\r\n                box-shadow: none;\r\n " +
                    "               border: none;\r\n            }\r\n\r\n            div.calvanex-learning-container" +
                    " {\r\n                position: relative;\r\n                padding-top: 0;\r\n              " +
                    "  padding-left: 0;\r\n            }\r\n           \r\n            .field-hidden {\r\n                " +
                    "display: none;\r\n            }\r\n           \r\n            #learning-title {\r\n               " +
                    " font-size: 22px;\r\n                font-weight: bold;\r\n                font-family: " +
                    "Roboto;\r\n                text-align: center;\r\n                color: #37475f;\r\n       " +
                    "     }\r\n           \r\n            .calvanex-auth-title {\r\n                font-size: 20px;\r" +
                    "\n                font-weight: 500;\r\n                font-family: Roboto;\r\n            " +
                    "    text-align: center;\r\n                color: #37475f;\r\n            }\r\n           \r" +
                    "\n            div.calvanex-auth-users-form-main {\r\n                margin-left: 0;\r\n    " +
                    "            margin-top: 0;\r\n            }\r\n           \r\n            .calvanex-auth-by-crea" +
                    "te-user-title-explanation {\r\n                width: 100%;\r\n                margin-top" +
                    ": 10px;\r\n                margin-right: 53px;\r\n                text-align: center;\r\n    " +
                    "        }\r\n           \r\n            .calvanex-auth-by-create-user-login-button {\r\n       " +
                    "         width: 100%;\r\n                height: 36px;\r\n                margin-top: 0;" +
                    "\r\n                float: none;\r\n                font-size: 12px;\r\n            }\r\n\r\n     " +
                    "       #learning-icon {\r\n                display: none;\r\n            }\r\n\r\n            .o" +
                    "limp-auth-users-background {\r\n                height: calc(100% - 112px) !important;" +
                    "\r\n                background: transparent;\r\n                z-index: 100;\r\n          " +
                    "  }\r\n\r\n            form.calvanex-auth-users-background .container.h-100 {\r\n                pad" +
                    "ding-right: 0;\r\n                padding-left: 0;\r\n            }\r\n\r\n            /* Works o" +
                    "n Chrome, Edge, and Safari */\r\n            .calvanex-auth-users-background::-webkit-scroll" +
                    "bar {\r\n                width: 12px; /* width of the entire scrollbar */\r\n            }" +
                    "\r\n\r\n           .calvanex-auth-users-background::-webkit-scrollbar-thumb {\r\n               " +
                    " background-color: #2d89dc; /* color of the scroll thumb */\r\n                border-rad" +
                    "ius: 20px; /* roundness of the scroll thumb */\r\n                border: 3px solid rgba(" +
                    "255, 255, 255, 1);  /* creates padding around scroll thumb */\r\n            }\r\n\r\n      " +
                    "      /* Works on Firefox */\r\n            .calvanex-auth-users-background {\r\n              " +
                    "  scrollbar-width: thin;\r\n                scrollbar-color: #2d89dc #fff;\r\n            }" +
                    "\r\n\r\n            .login-button-container-m {\r\n                display: block;\r\n          " +
                    "  }\r\n\r\n            .background-m {\r\n                display: block;\r\n                pos" +
                    "ition: absolute;\r\n                width: 100%;\r\n                height: calc(100% - 60" +
                    "px) !important;\r\n                background-image: var(--icon-background-exam-mobile" +
                    ");\r\n                background-size: cover;\r\n                background-position: cente" +
                    "r;\r\n            }\r\n\r\n            .calvanex-blue-back-to-main-button {\r\n                backgrou" +
                    "nd-image: none;\r\n                align-items: center;\r\n                gap: 8px;\r\n        " +
                    "        display: inline-flex;\r\n            }\r\n\r\n            .calvanex-blue-back-to-main-but" +
                    "ton span.label {\r\n                font-size: 15px;\r\n                margin-left: 0;\r\n  " +
                    "          }\r\n\r\n            .calvanex-blue-back-to-main-button div.icon {\r\n                mar" +
                    "gin-left: 0;\r\n                min-width: 24px;\r\n                height: 24px;\r\n          " +
                    "      display: block;\r\n                mask-image: var(--icon-back-to-button-mobile" +
                    ");\r\n                mask-size: 24px;\r\n                mask-repeat: no-repeat;\r\n            " +
                    "    mask-position: center;\r\n                background-color: var(--color-icon-prima" +
                    "ry);\r\n            }\r\n\r\n            .login-button-container {\r\n                display: none;" +
                    "\r\n            }\r\n\r\n            input.calvanex-auth-by-create-user-input {\r\n               h" +
                    "eight: 36px;\r\n               border-radius: 4px;\r\n               font-size: 13px;\r\n     " +
                    "       }\r\n\r\n            .auth-form.row {\r\n                width: 100%;\r\n               " +
                    " padding: 20px 16px 20px 16px;\r\n            }\r\n\r\n            #appointment-tree-tab {\r\n  " +
                    "              position: fixed;\r\n                top: 0;\r\n                left: 0;\r\n     " +
                    "           z-index: 200;\r\n                padding-bottom: 0;\r\n                backgro" +
                    "und: #fff;\r\n            }\r\n\r\n            #appointment-tree-tab .virtual-scroll {\r\n      " +
                    "          margin-left: 16px;\r\n                margin-right: 0;\r\n            }\r\n\r\n       " +
                    "     #appointment-tree-tab .appointment-tree-title-m {\r\n                display: block;" +
                    "\r\n                padding: 0 16px;\r\n                font-size: 17px;\r\n                fon" +
                    "t-weight: 500;\r\n                margin: 20px 0;\r\n            }\r\n\r\n            #appointmen" +
                    "t-tree-tab .virtual-scrolling-back,\r\n            #appointment-tree-tab .appointment-tre" +
                    "e-separator,\r\n            ul.tags-list {\r\n                display: none;\r\n            }" +
                    "\r\n\r\n            #appointment-tree-tab .virtual-scrolling-back-m {\r\n                displa" +
                    "y: block;\r\n            }\r\n\r\n            #appointment-tree-tab .search-input::placeholder" +
                    " {\r\n                font-style: normal;\r\n            }\r\n\r\n            #appointment-tree-" +
                    "tab .sorted-by {\r\n                margin-left: 0;\r\n                padding-left: 0;\r\n     " +
                    "       }\r\n\r\n            #appointment-tree-tab .buttons {\r\n                padding-top: 0;" +
                    "\r\n                flex-direction: column;\r\n                align-items: flex-start !imp" +
                    "ortant;\r\n            }\r\n\r\n            #appointment-tree-tab .buttons .btn-group .btn,\r\n " +
                    "           #appointment-tree-tab .buttons .dropdown-label,\r\n            #appointment-t" +
                    "ree-tab .buttons .drowdown-levels,\r\n            #appointment-tree-tab .buttons .virtua" +
                    "l-scroll-btn-text {\r\n                font-size: 13px;\r\n            }\r\n\r\n            #appointm" +
                    "ent-tree-tab .calvanex-button-alternative.confirm-button {\r\n                margin: 0;\r\n    " +
                    "            width: 100%;\r\n            }\r\n\r\n            #appointment-tree-tab .tab-foote" +
                    "r {\r\n                height: initial;\r\n                position: absolute;\r\n           " +
                    "     bottom: 0;\r\n                padding: 30px 20px 20px 20px;\r\n                backgro" +
                    "und: #fff;\r\n                box-shadow: 0px -10px 10px #fff;\r\n            }\r\n\r\n            #a" +
                    "ppointment-count-m {\r\n                display: block;\r\n            }\r\n\r\n            .calvanex-" +
                    "overlay {\r\n                z-index: 100;\r\n            }\r\n\r\n            #calvanex-header-exam" +
                    " {\r\n                position: relative;\r\n                z-index: 101;\r\n            }\r\n\r\n " +
                    "           .user-container {\r\n                top: 60px !important;\r\n            }\r\n\r\n     " +
                    "       .employee-container.nav.nav-pills.flex-column {\r\n                display: none;\r" +
                    "\n            }\r\n        }\r\n    </style>\r\n"));
        }
        
        /// <summary>
        /// Renders the main placeholder in this order: a hidden logout form, then the personal-data
        /// form with its field containers, checkboxes, continue button and appointment dialog, then
        /// a mobile continue button, an optional on-screen keyboard and the page script. The script
        /// seeds a knockout view model from Model, registers validators and handlers, and defines
        /// onSubmit, which posts the values with AJAX instead of a normal form submission.
        /// </summary>
        private void __Render__bctrl_53(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\r\n    ");

    // Called before any TextBoxFor or ValidationMessageFor below. Those helpers therefore see
    // client validation enabled when they emit their data-val attributes and message placeholders.
    this.Html.EnableClientValidation();
    // This form is left empty and posts to the Logout action. The script's logout function submits
    // it by its id when an element with id onFinishExam is clicked.
    using (Html.BeginForm("Logout", "Home", new {Controller = "Exam"}, FormMethod.Post,
                new {id = "logout-form" , autocomplete = "off"}))
    {
    }

    // The main form targets ConsentPersonalUserData, the same action onSubmit calls with AJAX. Its
    // onSubmit attribute also calls onSubmit() on a native submission. The id
    // user-personal-data-form is used by ko.applyBindings, by ko.dataFor in onSubmit and
    // openAppointmentSelectWindow, and as the container in showMessageError. Renaming it breaks
    // all of these.
    using (Html.BeginForm("ConsentPersonalUserData", "UserPersonalData", FormMethod.Post,
            new {id = "user-personal-data-form" , @class = "calvanex-auth-users-background" , autocomplete = "off" , onSubmit = "onSubmit()"}))
    {

#line default
#line hidden
            
            #line 292 "..\..\Views\UserPersonalData\Index.aspx"
    // Html.Hidden looks the value up by name in view data and the model, and renders an element
    // with id ReturnUrl. onSubmit reads it back through $('#ReturnUrl') and sends it with the
    // other fields.
    __output.Write(Html.Hidden("ReturnUrl"));

#line default
#line hidden
            __output.Write("\r\n    ");
            
            #line 293 "..\..\Views\UserPersonalData\Index.aspx"
    // Carries the model flag as text, which is True or False for a bool, so onSubmit can echo it
    // in the AJAX payload. The confirmation checkbox further down is rendered only when the same
    // flag is true.
    __output.Write(Html.Hidden("RequireConfirmationPersonalData"));

#line default
#line hidden
            __output.Write("\r\n    ");
            
            #line 294 "..\..\Views\UserPersonalData\Index.aspx"
    // Same pattern for the consent flag: onSubmit echoes it, and it decides whether the consent
    // checkbox block is rendered.
    __output.Write(Html.Hidden("RequireConsentProcessingPersonalData"));

#line default
#line hidden
            // These two hidden inputs mirror the checkbox observables through attr bindings, so
            // their value attributes follow each toggle. onSubmit reads the observables directly,
            // not these inputs. The header link returns to the site root and shows the localized
            // ToModeSelection label.
            __output.Write(@"

    <input name=""PersonalDataConfirmed"" type=""hidden"" data-bind=""attr: {value: PersonalDataConfirmed()}"">
    <input name=""ProcessingPersonalDataConsented"" type=""hidden"" data-bind=""attr: {value: ProcessingPersonalDataConsented()}"">

    <div class=""container h-100"">
        <div class=""row align-items-center h-100"">
            <div class=""container calvanex-auth-users-container"">
                <div class=""row auth-header"">
                    <a href=""/"" class=""calvanex-blue-back-to-main-button"">
                        <div class=""icon""></div>
                        <span class=""label"">");
            
            #line 303 "..\..\Views\UserPersonalData\Index.aspx"
              __output.Write(Calvanex.I18N.Calvanex.Auth.ToModeSelection);

#line default
#line hidden
            __output.Write("</span>\r\n                    </a>\r\n                </div>\r\n                <div cl" +
                    "ass=\"row auth-form\">\r\n                    <div class=\"col-auto px-0\">\r\n              " +
                    "          <div class=\"calvanex-auth-users-form-left-side\">\r\n                            " +
                    "<div class=\"calvanex-learning-container\">\r\n                                <div id=\"le" +
                    "arning-icon\"></div>\r\n                                <span id=\"learning-title\" cla" +
                    "ss=\"calvanex-learning-container-title\">");
            
            #line 309 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    // The #learning-icon div above is empty in the
                                                                                    // markup. The ready handler adds the exam icon class
                                                                                    // to it after load, and the mobile CSS hides it.
                                                                                    __output.Write(Calvanex.I18N.Calvanex.Auth.ExamMode);

#line default
#line hidden
            __output.Write("</span>\r\n                            </div>\r\n                        </div>\r\n       " +
                    "             </div>\r\n                    <div class=\"col-auto px-0\">\r\n              " +
                    "          <div class=\"calvanex-auth-users-form-right-side\">\r\n                            " +
                    "<div class=\"calvanex-auth-users-form-main\">\r\n                                <div c" +
                    "lass=\"calvanex-auth-title\">");
            
            #line 313 "..\..\Views\UserPersonalData\Index.aspx"
                                                         __output.Write(Calvanex.I18N.Calvanex.Auth.PersonalData);

#line default
#line hidden
            // Each field container starts with inline display:none and a knockout hidden binding.
            // Nothing shows before bindings apply; afterwards a container appears only when its
            // DisplayDisabled observable is false, because knockout clears the inline display in
            // that case. The title's css binding picks the normal or the disabled title class. The
            // expression !SurnameEditDisabled() == true means the same as !SurnameEditDisabled().
            __output.Write(@"</div>
                                    <div class=""calvanex-auth-by-create-user-fields-container"">
                                        <div class=""calvanex-auth-top-field-container calvanex-input"" style=""display:none"" data-bind=""hidden: SurnameDisplayDisabled"">
                                            <div data-bind=""css: !SurnameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 315 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                                 // LabelFor takes the label text from the metadata
                                                                                                                                                                                                                                                                                                                                                                                 // for Surname and points at the input id Surname.
                                                                                                                                                                                                                                                                                                                                                                                 // The script's ObservableValidate call and the
                                                                                                                                                                                                                                                                                                                                                                                 // SurnameLengthInvalid handling in the server reply
                                                                                                                                                                                                                                                                                                                                                                                 // both select #Surname.
                                                                                                                                                                                                                                                                                                                                                                                 __output.Write(Html.LabelFor(m => m.Surname));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 316 "..\..\Views\UserPersonalData\Index.aspx"
                                        // The value binding writes edits into the Surname
                                        // observable, which is what onSubmit sends. The enable
                                        // binding disables the input whenever SurnameEditDisabled
                                        // is true, and the input still shows its current value
                                        // while disabled.
                                        __output.Write(Html.TextBoxFor(m => m.Surname, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: Surname, enable: !SurnameEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 317 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    // Message slot for Surname. When the server reports
                                                                                    // SurnameLengthInvalid, the reply handler points
                                                                                    // InputValidationError at #Surname and
                                                                                    // #Surname-error>span.
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Surname));

#line default
#line hidden
            // Name uses the same layout as Surname. In the script, Name and Surname both go
            // through RequiredAndMaxLength50Validate, while GivenName below is checked only when
            // it is non-empty.
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input"" style=""display:none"" data-bind=""hidden: NameDisplayDisabled"">
                                            <div data-bind=""css: !NameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 320 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                       __output.Write(Html.LabelFor(m => m.Name));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 321 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.Name, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: Name, enable: !NameEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 322 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Name));

#line default
#line hidden
            // GivenName is the only one of the three name fields whose client check accepts an
            // empty value. The server maps its length error to the field code
            // GivenNameLengthInvalid.
            __output.Write(@"</div>
                                        </div>
                                         <div class=""calvanex-auth-top-field-container calvanex-input"" style=""display:none"" data-bind=""hidden: GivenNameDisplayDisabled"">
                                            <div data-bind=""css: !GivenNameEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 325 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                                 __output.Write(Html.LabelFor(m => m.GivenName));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 326 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.GivenName, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                          { "data-bind", "value: GivenName, enable: !GivenNameEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 327 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.GivenName));

#line default
#line hidden
            // Unlike the text fields, the birthday container lacks the calvanex-input class. That
            // class sits on the inner div instead, whose css binding adds a datepicker-disabled
            // modifier when editing is off.
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container""  style=""display:none"" data-bind=""hidden: BirthdayDisplayDisabled"">
                                            <div data-bind=""css: !BirthdayEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 330 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                               __output.Write(Html.LabelFor(m => m.Birthday));

#line default
#line hidden
            __output.Write(@"</div>
                                            <div data-bind=""css: !BirthdayEditDisabled() == true ? 'calvanex-input calvanex-input-icon' : 'calvanex-input calvanex-input-icon calvanex-input-icon-datepicker-disabled'"">
                                                ");
            
            #line 332 "..\..\Views\UserPersonalData\Index.aspx"
                                            // The fixed id employee-birthday lets the script
                                            // attach the datepicker and the date mask. The
                                            // readonly attr binding matters because the ready
                                            // handler attaches both only to
                                            // #employee-birthday:not([readonly]). The two data-val
                                            // entries register the required and format validators
                                            // with their localized messages. onchange revalidates
                                            // the field through checkValidationState.
                                            __output.Write(Html.TextBoxFor(m => m.BirthdayString, new Dictionary<string, object>{{ "id", "employee-birthday" },
                                                                                                                                                 { "class", "calvanex-auth-by-create-user-input"},
                                                                                                                                                 {"data-kb-allow",  "numbers,system.erase-*,system.navigate-*,'.'"},
                                                                                                                                                 { "data-bind", "value: BirthdayString, attr: { readonly: BirthdayEditDisabled }, enable: !BirthdayEditDisabled()" },
                                                                                                                                                 { "onchange", "checkValidationState(event)" },
                                                                                                                                                 { "data-val", "true" } ,
                                                                                                                                                 { "data-val-isrequiredbirthdayswitchablevalidator" ,  Calvanex.I18N.Calvanex.Prepare.FieldIsRequired },
                                                                                                                                                 { "data-val-isvalidbirthdayswitchablevalidator", Calvanex.I18N.Calvanex.Employee.BirthdayInvalid}}));

#line default
#line hidden
            __output.Write("\r\n                                                <div class=\"calvanex-validation-erro" +
                    "r-new-form\">");
            
            #line 340 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                // Message slot for BirthdayString. A server birthday
                                                                                // error goes through validate('#employee-birthday').
                                                                                // That function climbs two parents from the input to
                                                                                // the field container, finds this div, appends the
                                                                                // message span and marks the input invalid. The
                                                                                // message is removed on the first keyup, and the
                                                                                // keyup handler then unbinds itself.
                                                                                __output.Write(Html.ValidationMessageFor(m => m.BirthdayString));

#line default
#line hidden
            // Login uses the same title, textbox and message layout as the name fields. A
            // LoginLengthInvalid reply from the server shows the server's own message, where most
            // other length codes pass no message.
            __output.Write("</div>\r\n                                            </div>\r\n                      " +
                    "                  </div>\r\n                                        <div class=\"calvanex" +
                    "-auth-top-field-container calvanex-input\"  style=\"display:none\" data-bind=\"hidden: LoginD" +
                    "isplayDisabled\">\r\n                                            <div data-bind=\"css: !" +
                    "LoginEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-" +
                    "create-user-field-title-disabled'\">");
            
            #line 344 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                            __output.Write(Html.LabelFor(m => m.Login));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                              " +
                    "              ");
            
            #line 345 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.Login, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: Login, enable: !LoginEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 346 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Login));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: PasswordDisplayDisabled"">
                                            <div data-bind=""css: !PasswordEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 349 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                       __output.Write(Html.LabelFor(m => m.Password));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                              " +
                    "              ");
            
            #line 351 "..\..\Views\UserPersonalData\Index.aspx"
                                        // Rendered by TextBoxFor like the other fields. The script
                                        // then overwrites the Password observable before bindings
                                        // apply: a localized directory-account text when FromAD is
                                        // true, otherwise the model's password.
                                        __output.Write(Html.TextBoxFor(m => m.Password, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                          { "data-bind", "value: Password, enable: !PasswordEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            ");
            
            #line 352 "..\..\Views\UserPersonalData\Index.aspx"
                                        // For FromAD accounts the Password message slot is skipped
                                        // entirely. For other accounts it is written inside the
                                        // usual validation div.
                                        if (!Model.FromAD)
                                        {
                                            
            
            #line default
#line hidden
            __output.Write("<div class=\"calvanex-validation-error-new-form\">");
            
            #line 353 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Password));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 354 "..\..\Views\UserPersonalData\Index.aspx"
                                        }
                                        
            
            #line default
#line hidden
            // Email container. Its title div closes on its own line after the label, like Login
            // and Password.
            __output.Write("</div>\r\n                                     " +
                    "   <div class=\"calvanex-auth-top-field-container calvanex-input\"  style=\"display:none\" data-b" +
                    "ind=\"hidden: EmailDisplayDisabled\">\r\n                                            <di" +
                    "v data-bind=\"css: !EmailEditDisabled() == true ? 'calvanex-auth-by-create-user-field-titl" +
                    "e' : 'calvanex-auth-by-create-user-field-title-disabled'\">");
            
            #line 357 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                            __output.Write(Html.LabelFor(m => m.Email));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                              " +
                    "              ");
            
            #line 359 "..\..\Views\UserPersonalData\Index.aspx"
                                        // Email carries only the format validator, which passes on
                                        // an empty value; there is no required rule, so the field
                                        // may stay blank. Non-empty values go to IsValidEmails,
                                        // both here and in the Email ObservableValidate check.
                                        __output.Write(Html.TextBoxFor(m => m.Email, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: Email, enable: !EmailEditDisabled()" },
                                                                                                                                      { "data-val", "true" },
                                                                                                                                      { "data-val-isvalidemailswitchablevalidator", Calvanex.I18N.Calvanex.Employee.IncorrectEmail} }));

#line default
#line hidden
            __output.Write(@"
                                            <div class=""calvanex-validation-error-new-form"">");
            
            #line 361 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Email));

#line default
#line hidden
            // The company title carries an inline 2px bottom margin, like the placement and
            // citizenship titles, which also become comboboxes in the script.
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container"" style=""display:none"" data-bind=""hidden: CompanyDisplayDisabled"">
                                            <div data-bind=""css: !CompanyEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"" style=""margin-bottom: 2px"">");
            
            #line 364 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                              __output.Write(Html.LabelFor(m => m.CompanyName));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 365 "..\..\Views\UserPersonalData\Index.aspx"
                                        // The id company-name ties this input to the combobox
                                        // built in the ready handler and to onSubmit, which reads
                                        // the value with $('#company-name').val() instead of from
                                        // an observable. The required validator consults
                                        // IsCompanyRequired. The second validator fails while
                                        // IsCompanyNameError is true; that flag is raised by a
                                        // server companyname error and cleared on selection from
                                        // the list or at the start of each submit.
                                        __output.Write(Html.TextBoxFor(m => m.CompanyName, new Dictionary<string, object> { { "id", "company-name" },
                                                                                                                                            { "data_bind", "value: CompanyName, enable: !CompanyEditDisabled()" },
                                                                                                                                            { "onchange", "checkValidationState(event)" },
                                                                                                                                            { "data-val", "true" } ,
                                                                                                                                            { "data-val-isrequiredcompanynameswitchablevalidator" ,  Calvanex.I18N.Calvanex.Prepare.FieldIsRequired },
                                                                                                                                            { "data-val-isvalidcompanynameswitchablevalidator", Calvanex.I18N.Calvanex.Prepare.ChooseCompanyFromList}}));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-ne" +
                    "w-form\">");
            
            #line 373 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.CompanyName));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container"" style=""display:none"" data-bind=""hidden: PlacementDisplayDisabled"">
                                            <div data-bind=""css: !PlacementEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"" style=""margin-bottom: 2px"">");
            
            #line 376 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                  __output.Write(Html.LabelFor(m => m.PlacementName));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 377 "..\..\Views\UserPersonalData\Index.aspx"
                                        // The placement input's own box is collapsed to zero
                                        // height with no border. It carries only the error-flag
                                        // validator, so the client has no required rule for
                                        // placement. The ready handler attaches a combobox to
                                        // #placement-name, and onSubmit reads the value by id.
                                        __output.Write(Html.TextBoxFor(m => m.PlacementName, new Dictionary<string, object> { { "id", "placement-name" },
                                                                                                                                            {"style", "border: 0; height: 0"},
                                                                                                                                            { "data_bind", "value: PlacementName, enable: !PlacementEditDisabled()" },
                                                                                                                                            { "onchange", "checkValidationState(event)" },
                                                                                                                                            { "data-val", "true" } ,
                                                                                                                                            { "data-val-isvalidplacementnameswitchablevalidator", Calvanex.I18N.Calvanex.Prepare.ChoosePlacementFromList} }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-ne" +
                    "w-form\">");
            
            #line 381 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.PlacementName));

#line default
#line hidden
            // Appointments have no input of their own. The add icon and the label both call
            // openAppointmentSelectWindow(false); renderTags fills #appointments-view with tags;
            // the mobile badge calls the same function with true to list only selected items. The
            // label is focusable through tabindex 0, unless the ready handler sets it to -1 when
            // editing is disabled.
            __output.Write(@"</div>
                                        </div>
                                        <div data-bind=""hidden: AppointmentDisplayDisabled"" style=""display:none"">
                                            <div class=""employee-appointment"">
                                                <div id=""appointment-select"" class=""tags-adding-icon"">
                                                    <i id=""appointment-add-icon"" data-bind=""css: !AppointmentEditDisabled() == true ? 'add-icon' : 'add-icon-disabled'"" onclick=""openAppointmentSelectWindow(false)""></i>
                                                    <div id=""appointment-label"" tabindex=""0"" data-bind=""css: !AppointmentEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"" onclick=""openAppointmentSelectWindow(false)"">");
            
            #line 386 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                        __output.Write(Html.LabelFor(m => m.AppointmentIds));

#line default
#line hidden
            
            #line 387 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // Unlike the other fields, the AppointmentIds
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // message is wrapped in a span that is already
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // marked field-validation-error. showMessageError
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // marks #appointments-view through
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // InputValidationError inside the form, adds the
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // label error class once and swaps the icon to
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // add-icon-error. The server reply handler resets
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // the label class and icon before it processes new
                                                                                                                                                                                                                                                                                                                                                                                                                                                    // errors.
                                                                                                                                                                                                                                                                                                                                                                                                                                                    __output.Write(@"</div>
                                                    <div class=""circle-blue"" id=""appointment-count-m"" onclick=""openAppointmentSelectWindow(true)""></div>
                                                </div>
                                                <div id=""appointments-view"" class=""employee-appointments-selected""></div>
                                                <div class=""calvanex-validation-error-new-form""><span class=""field-validation-error"">");
            
            #line 389 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                          __output.Write(Html.ValidationMessageFor(m => m.AppointmentIds));

#line default
#line hidden
            __output.Write(@"</span></div>
                                            </div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: SnilsDisplayDisabled"">
                                            <div data-bind=""css: !SnilsEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 392 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                               // This overload takes an explicit text, so the label
                                                                                                                                                                                                                                                                                                                                                                               // shows the localized Snils string instead of the
                                                                                                                                                                                                                                                                                                                                                                               // metadata display name.
                                                                                                                                                                                                                                                                                                                                                                               __output.Write(Html.LabelFor(m => m.Snils, Calvanex.I18N.Calvanex.Employee.Snils));

#line default
#line hidden
            __output.Write(@"
                                                <div class=""employee-snils-requirement-disabled"">
                                                    <a class=""employee-tooltip"" href=""#"" title=""");
            
            #line 394 "..\..\Views\UserPersonalData\Index.aspx"
                                                                              // The asterisk link shows the localized requirement
                                                                              // text as its title. Its wrapper uses the
                                                                              // requirement-disabled class.
                                                                              __output.Write(Calvanex.I18N.Calvanex.Employee.RequiredFieldSNILS);

#line default
#line hidden
            // Snils is written as plain markup rather than with TextBoxFor, so its id and name are
            // fixed to Snils right here. The script's #Snils selectors and the validate('#Snils')
            // call in the reply handler depend on that spelling.
            __output.Write("\">*</a>\r\n                                                </div>\r\n                   " +
                    "                         </div>\r\n                                            <div>\r\n" +
                    "                                                <input id=\"Snils\"\r\n               " +
                    "                         type=\"text\"\r\n                                               " +
                    "         class=\"calvanex-auth-by-create-user-input\"\r\n                                 " +
                    "                       name=\"Snils\" \r\n                                                  " +
                    "      data-bind=\"value: Snils, enable: !SnilsEditDisabled()\" \r\n                        " +
                    "                        onchange=\"checkValidationState(event)\"\r\n                      " +
                    "                          data-val=\"true\" \r\n                                            " +
                    "            data-val-isrequiredsnilsswitchablevalidator=\"");
            
            #line 402 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                // Required message. The required check fails only
                                                                                                                                                // when the view model's IsSnilsRequired is true and
                                                                                                                                                // the value is empty.
                                                                                                                                                __output.Write(Calvanex.I18N.Calvanex.Employee.IsRequired);

#line default
#line hidden
            __output.Write("\"\r\n                                                        data-val-isvalidtemplatesnil" +
                    "sswitchablevalidator=\"");
            
            #line 403 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                              // Format message. The template validator skips empty
                                                                                                                                              // values and otherwise returns IsValidSnils. The
                                                                                                                                              // separate ObservableValidate check for #Snils calls
                                                                                                                                              // IsValidSnils even on an empty value.
                                                                                                                                              __output.Write(Calvanex.I18N.Calvanex.Employee.BadFormatSnils);

#line default
#line hidden
            __output.Write(@""" />
                                            </div>
                                            <div class=""calvanex-validation-error-new-form"">");
            
            #line 405 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Snils));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: EmployeeNumberDisplayDisabled"">
                                            <div data-bind=""css: !EmployeeNumberEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 408 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                           __output.Write(Html.LabelFor(m => m.EmployeeNumber));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                              " +
                    "              ");
            
            #line 410 "..\..\Views\UserPersonalData\Index.aspx"
                                        // EmployeeNumber carries no data-val attributes of its
                                        // own. The script checks it only through
                                        // ObservableValidate, which accepts an empty value and
                                        // passes non-empty ones to MaxLength200Validate.
                                        __output.Write(Html.TextBoxFor(m => m.EmployeeNumber, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                             { "data-bind", "value: EmployeeNumber, enable: !EmployeeNumberEditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-ne" +
                    "w-form\">");
            
            #line 411 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.EmployeeNumber));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container"" style=""display:none"" data-bind=""hidden: CitizenshipDisplayDisabled"">
                                            <div data-bind=""css: !CitizenshipEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"" style=""margin-bottom: 2px"">");
            
            #line 414 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                __output.Write(Html.LabelFor(m => m.Citizenship));

#line default
#line hidden
            __output.Write("</div>\r\n                                            ");
            
            #line 415 "..\..\Views\UserPersonalData\Index.aspx"
                                        // The citizenship input becomes a combobox fed from
                                        // CitizenshipOptions and is then made read-only, so a
                                        // value can be picked but not typed. Its two validators
                                        // follow the company pattern: one is driven by
                                        // IsCitizenshipRequired, the other by the
                                        // IsCitizenshipError flag that a server citizenship error
                                        // raises.
                                        __output.Write(Html.TextBoxFor(m => m.Citizenship, new Dictionary<string, object> { { "id", "citizenship" },
                                                                                                                                            { "data_bind", "value: Citizenship, enable: !CitizenshipEditDisabled()" },
                                                                                                                                            { "onchange", "checkValidationState(event)" },
                                                                                                                                            { "data-val", "true" } ,
                                                                                                                                            { "data-val-isrequiredcitizenshipswitchablevalidator" ,  Calvanex.I18N.Calvanex.Prepare.FieldIsRequired },
                                                                                                                                            { "data-val-isvalidcitizenshipswitchablevalidator", Calvanex.I18N.Calvanex.Prepare.ChooseCitizenshipFromList}}));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-ne" +
                    "w-form\">");
            
            #line 423 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Citizenship));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input"" style=""display:none"" data-bind=""hidden: PhoneDisplayDisabled"">
                                            <div data-bind=""css: !PhoneEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 426 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                __output.Write(Html.LabelFor(m => m.Phone));

#line default
#line hidden
            __output.Write("</div>\r\n                                            <div>\r\n                       " +
                    "                         ");
            
            #line 428 "..\..\Views\UserPersonalData\Index.aspx"
                                            // Phone binds readonly as well as enable. In the
                                            // script, every input event strips all characters
                                            // except + and digits. For example, '+7 (900) 12'
                                            // becomes '+790012'.
                                            __output.Write(Html.TextBoxFor(m => m.Phone, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                                      { "data-bind", "value: Phone, attr: { readonly: PhoneEditDisabled }, enable: !PhoneEditDisabled()" },
                                                                                                                                                      { "onchange", "checkValidationState(event)" },
                                                                                                                                                      { "data-val", "true" } ,
                                                                                                                                                      { "data-val-isrequiredphoneswitchablevalidator", Calvanex.I18N.Calvanex.Prepare.FieldIsRequired }}));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                               " +
                    "             <div class=\"calvanex-validation-error-new-form\">");
            
            #line 433 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.Phone));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input"" style=""display:none"" data-bind=""hidden: IdentificationNumberDisplayDisabled"">
                                            <div data-bind=""css: !IdentificationNumberEditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">");
            
            #line 436 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                                                                                                              __output.Write(Html.LabelFor(m => m.IdentificationNumber));

#line default
#line hidden
            __output.Write("</div>\r\n                                            <div>\r\n                       " +
                    "                         ");
            
            #line 438 "..\..\Views\UserPersonalData\Index.aspx"
                                            // Same shape as Phone: readonly and enable follow the
                                            // edit flag, and a required validator follows
                                            // IsIdentificationNumberRequired. A server
                                            // identification-number error goes through
                                            // validate('#IdentificationNumber'), which relies on
                                            // the wrapping div to put the field container two
                                            // parents above the input.
                                            __output.Write(Html.TextBoxFor(m => m.IdentificationNumber, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                                      { "data-bind", "value: IdentificationNumber, attr: { readonly: IdentificationNumberEditDisabled }, enable: !IdentificationNumberEditDisabled()" },
                                                                                                                                                      { "onchange", "checkValidationState(event)" },
                                                                                                                                                      { "data-val", "true" } ,
                                                                                                                                                      { "data-val-isrequiredidentificationnumberswitchablevalidator", Calvanex.I18N.Calvanex.Prepare.FieldIsRequired }}));

#line default
#line hidden
            __output.Write("\r\n                                            </div>\r\n                               " +
                    "             <div class=\"calvanex-validation-error-new-form\">");
            
            #line 443 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.IdentificationNumber));

#line default
#line hidden
            // The five additional-property fields have no metadata-driven label. The label text is
            // looked up at render time, and the label's disabled attribute follows the field's
            // edit flag.
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: AdditionalProperty_0DisplayDisabled"">
                                            <div data-bind=""css: !AdditionalProperty_0EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">
                                                <label data-bind=""attr : { 'disabled': AdditionalProperty_0EditDisabled }"">
                                                    ");
            
            #line 447 "..\..\Views\UserPersonalData\Index.aspx"
                                               // Finds the first map entry whose value equals the
                                               // property name AdditionalProperty_0 and writes that
                                               // entry's key as the label text. With no matching
                                               // entry, FirstOrDefault yields a default pair and
                                               // its key is written instead. If several entries
                                               // share the value, the one that comes first in
                                               // enumeration order wins.
                                               __output.Write(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_0").Key);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                         " +
                    "                   </div>\r\n                                            ");
            
            #line 449 "..\..\Views\UserPersonalData\Index.aspx"
                                        // Plain text input bound to the AdditionalProperty_0
                                        // observable. The script registers no ObservableValidate
                                        // check for any of the five additional fields.
                                        __output.Write(Html.TextBoxFor(m => m.AdditionalProperty_0, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: AdditionalProperty_0, enable: !AdditionalProperty_0EditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 450 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.AdditionalProperty_0));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: AdditionalProperty_1DisplayDisabled"">
                                            <div data-bind=""css: !AdditionalProperty_1EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">
                                                <label data-bind=""attr : { 'disabled': AdditionalProperty_1EditDisabled }"">
                                                    ");
            
            #line 454 "..\..\Views\UserPersonalData\Index.aspx"
                                               // Same lookup, keyed by AdditionalProperty_1. Keep
                                               // each literal in step with its property name,
                                               // because a mismatch yields the default pair's key
                                               // rather than an exception.
                                               __output.Write(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_1").Key);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                         " +
                    "                   </div>\r\n                                            ");
            
            #line 456 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.AdditionalProperty_1, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: AdditionalProperty_1, enable: !AdditionalProperty_1EditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 457 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.AdditionalProperty_1));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: AdditionalProperty_2DisplayDisabled"">
                                            <div data-bind=""css: !AdditionalProperty_2EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">
                                                <label data-bind=""attr : { 'disabled': AdditionalProperty_2EditDisabled }"">
                                                    ");
            
            #line 461 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_2").Key);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                         " +
                    "                   </div>\r\n                                            ");
            
            #line 463 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.AdditionalProperty_2, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: AdditionalProperty_2, enable: !AdditionalProperty_2EditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 464 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.AdditionalProperty_2));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: AdditionalProperty_3DisplayDisabled"">
                                            <div data-bind=""css: !AdditionalProperty_3EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">
                                                <label data-bind=""attr : { 'disabled': AdditionalProperty_3EditDisabled }"">
                                                    ");
            
            #line 468 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_3").Key);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                         " +
                    "                   </div>\r\n                                            ");
            
            #line 470 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.AdditionalProperty_3, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: AdditionalProperty_3, enable: !AdditionalProperty_3EditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 471 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.AdditionalProperty_3));

#line default
#line hidden
            __output.Write(@"</div>
                                        </div>
                                        <div class=""calvanex-auth-top-field-container calvanex-input""  style=""display:none"" data-bind=""hidden: AdditionalProperty_4DisplayDisabled"">
                                            <div data-bind=""css: !AdditionalProperty_4EditDisabled() == true ? 'calvanex-auth-by-create-user-field-title' : 'calvanex-auth-by-create-user-field-title-disabled'"">
                                                <label data-bind=""attr : { 'disabled': AdditionalProperty_4EditDisabled }"">
                                                    ");
            
            #line 475 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.EmployeeAdditionalPropertiesMap.FirstOrDefault(x => x.Value == "AdditionalProperty_4").Key);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                         " +
                    "                   </div>\r\n                                            ");
            
            #line 477 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Html.TextBoxFor(m => m.AdditionalProperty_4, new Dictionary<string, object> { { "class", "calvanex-auth-by-create-user-input" },
                                                                                                                                      { "data-bind", "value: AdditionalProperty_4, enable: !AdditionalProperty_4EditDisabled()" } }));

#line default
#line hidden
            __output.Write("\r\n                                            <div class=\"calvanex-validation-error-new" +
                    "-form\">");
            
            #line 478 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.AdditionalProperty_4));

#line default
#line hidden
            __output.Write("</div>\r\n                                        </div>\r\n                        " +
                    "                ");
            
            #line 479 "..\..\Views\UserPersonalData\Index.aspx"
                                        // Rendered only when the model requires confirmation.
                                        // Otherwise the script sets PersonalDataConfirmed to true,
                                        // so the continue buttons, which stay disabled while
                                        // either observable is false, can still become enabled.
                                        if (Model.RequireConfirmationPersonalData)
                                        {
            
            #line default
#line hidden
            // The checkbox is an <i> element with tabindex 0, not an input. Its click binding
            // flips the observable and calls captureTabKey again on the right-side panel with
            // extra arguments. Its css binding swaps between the checked and unchecked icon
            // classes styled in the CSS template.
            __output.Write("<div class=\"calvanex-auth-top-checkbo" +
                    "x-field-container\" style=\"display:flex; align-items: center;\">\r\n                      " +
                    "                          <i data-bind=\"click: function () { PersonalDataConfirmed(!Per" +
                    "sonalDataConfirmed()); $.Calvanex.captureTabKey($(\'.calvanex-auth-users-form-right-side\'), " +
                    "null, null, null, false);},\r\n                                                css: Pers" +
                    "onalDataConfirmed() == true ? \'checkbox-enabled-blue\' : \'checkbox-disabled-blue\'\" tabindex=" +
                    "\"0\"></i>\r\n                                            <div class=\"title\">\r\n              " +
                    "                                   <label for=\"PersonalDataConfirmed\">\r\n              " +
                    "                                      ");
            
            #line 484 "..\..\Views\UserPersonalData\Index.aspx"
                                                 // The confirmation text comes from the model and is
                                                 // written into the label as it is. The label's for
                                                 // attribute points at the hidden
                                                 // PersonalDataConfirmed input.
                                                 __output.Write(Model.ConfirmationPersonalDataText);

#line default
#line hidden
            __output.Write("\r\n                                                 </label>\r\n                   " +
                    "                         </div>\r\n                                            <div clas" +
                    "s=\"calvanex-validation-error-new-form\">");
            
            #line 486 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.PersonalDataConfirmed));

#line default
#line hidden
            __output.Write("</div>\r\n                                        </div>\r\n                        " +
                    "                ");
            
            #line 488 "..\..\Views\UserPersonalData\Index.aspx"
                                        }
            
            #line default
#line hidden
            
            #line 489 "..\..\Views\UserPersonalData\Index.aspx"
                                        // Mirrors the confirmation block: it is gated by
                                        // RequireConsentProcessingPersonalData and drives
                                        // ProcessingPersonalDataConsented.
                                        if (Model.RequireConsentProcessingPersonalData)
                                        {
            
            #line default
#line hidden
            __output.Write("<div class=\"calvanex-auth-top-checkbo" +
                    "x-field-container\" style=\"display:flex; align-items: center;\">\r\n                      " +
                    "                          <i data-bind=\"click: function () { ProcessingPersonalDataCo" +
                    "nsented(!ProcessingPersonalDataConsented()); $.Calvanex.captureTabKey($(\'.calvanex-auth-user" +
                    "s-form-right-side\'), null, null, null, false);},\r\n                                       " +
                    "         css: ProcessingPersonalDataConsented() == true ? \'checkbox-enabled-blue\' : \'ch" +
                    "eckbox-disabled-blue\'\" tabindex=\"0\"></i>\r\n                                            <" +
                    "div class=\"title\">\r\n                                                <label for=\"Proces" +
                    "singPersonalDataConsented\">\r\n                                                    ");
            
            #line 494 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.ConsentProcessingPersonalDataText);

#line default
#line hidden
            __output.Write("\r\n                                                </label>\r\n                       " +
                    "                     </div>\r\n                                            ");
            
            #line 496 "..\..\Views\UserPersonalData\Index.aspx"
                                        // The info icon appears only when a policy URL is set.
                                        // With a null or empty URL, only the consent text and its
                                        // message slot are rendered.
                                        if (!string.IsNullOrEmpty(Model.ProcessingPersonalDataPolicyUrl))
                                        {

#line default
#line hidden
            __output.Write("<i class=\"more-info-icon\" data-bind=\"click: function () { redirectToUrlPolicy(\'" +
                    "");
            
            #line 496 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                       // JavaScriptStringEncode escapes the URL for the
                                                                                                                                                                                       // single-quoted literal inside the click binding, so
                                                                                                                                                                                       // a quote or backslash in the URL does not end that
                                                                                                                                                                                       // literal. A click passes the URL to
                                                                                                                                                                                       // redirectToUrlPolicy, which calls redirectToUrl
                                                                                                                                                                                       // with the newWindow option.
                                                                                                                                                                                       __output.Write(HttpUtility.JavaScriptStringEncode(Model.ProcessingPersonalDataPolicyUrl));

#line default
#line hidden
            __output.Write("\'); }\" title=\"");
            
            #line 496 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                                                                                                                                              // The tooltip title comes from string.Format, which
                                                                                                                                                                                                                                                                                              // puts the raw URL into the localized template's {0}
                                                                                                                                                                                                                                                                                              // slot. For example, a template 'Policy: {0}' with
                                                                                                                                                                                                                                                                                              // URL /p gives 'Policy: /p'. The ready handler
                                                                                                                                                                                                                                                                                              // initializes tooltips on all .more-info-icon
                                                                                                                                                                                                                                                                                              // elements.
                                                                                                                                                                                                                                                                                              __output.Write(string.Format(Calvanex.I18N.Domain.Employee.ProcessingPersonalDataPolicyUrlText, Model.ProcessingPersonalDataPolicyUrl));

#line default
#line hidden
            __output.Write("\" tabindex=\"0\"></i>\r\n                                            ");
            
            #line 497 "..\..\Views\UserPersonalData\Index.aspx"
         }

#line default
#line hidden
            __output.Write("<div class=\"calvanex-validation-error-ne" +
                    "w-form\">");
            
            #line 498 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                    __output.Write(Html.ValidationMessageFor(m => m.ProcessingPersonalDataConsented));

#line default
#line hidden
            __output.Write("</div>\r\n                                        </div>\r\n                        " +
                    "                ");
            
            #line 500 "..\..\Views\UserPersonalData\Index.aspx"
                                        }
            
            #line default
#line hidden
            // The in-form continue button has type button, so it never submits the form natively;
            // it calls onSubmit instead. It is disabled while either consent observable is false.
            // Example: confirmation required and unticked, consent not required gives !false ||
            // !true, which is true, so the button stays disabled until the box is ticked.
            __output.Write("</div>\r\n                                <div class=\"login-button-container\">\r\n " +
                    "                                   <button id=\"btnContinue\" type=\"button\" onclick=" +
                    "\"onSubmit()\" class=\"calvanex-auth-by-create-user-login-button auth-submit-button\" data-bi" +
                    "nd=\"attr: {disabled: !PersonalDataConfirmed() || !ProcessingPersonalDataConsented()}" +
                    "\">");
            
            #line 502 "..\..\Views\UserPersonalData\Index.aspx"
                                                                     __output.Write(Calvanex.I18N.Calvanex.Auth.Continue);

#line default
#line hidden
            // The appointment dialog starts hidden. openDialogWindow swaps it in place of
            // .calvanex-auth-users-form-main, and the cancel, back and confirm handlers swap them
            // back. changeWindowHeader saves and rebuilds the .virtual-scrolling-back header.
            __output.Write(@"</button>
                                </div>
                            </div>
                            <div id=""appointment-tree-tab"" class=""tab not-main-tab"" style=""display: none"">
                                <div class=""tab-view"">
                                    <div class=""tab-content"">
                                        <div class=""virtual-scrolling-back"">
                                            <i class=""arrow-icon""></i>
                                            <span class=""back-header"">");
            
            #line 508 "..\..\Views\UserPersonalData\Index.aspx"
                                                                  __output.Write(Calvanex.I18N.Calvanex.Group.SelectAppointment);

#line default
#line hidden
            __output.Write(@"</span>
                                        </div>
                                        <div class=""appointment-tree-title-m"">
                                            ");
            
            #line 511 "..\..\Views\UserPersonalData\Index.aspx"
                                       // This title is shown only by the mobile CSS. On desktop
                                       // the back header above serves as the dialog heading.
                                       __output.Write(Calvanex.I18N.Calvanex.Auth.SelectAppointments);

#line default
#line hidden
            // The mobile back container starts empty. The separator's inline width repeats the CSS
            // rule, and the mobile media query hides the separator.
            __output.Write(@"
                                        </div>
                                        <div class=""virtual-scrolling-back-m"">
                                        </div>
                                        <hr class=""appointment-tree-separator"" style=""width: 400px; margin-bottom: 19.5px;"">
                                        ");
            
            #line 515 "..\..\Views\UserPersonalData\Index.aspx"
                                   // The Id is the element the script looks up to assign items and
                                   // to read branches, showOnlySelected and expand. Height 210 is
                                   // the fixed list height on desktop; openAppointmentSelectWindow
                                   // sets a computed height attribute on narrow screens. Locale
                                   // passes the current UI culture name, for example en-US.
                                   Html.VirtualScrolling<UserPersonalDataViewModel>(new ScrollingOptions()
                                        {
                                            Id = "virtual-scroll-employee-appointment",
                                            Search = true,
                                            Buttons = true,
                                            FixedHeight = true,
                                            Height = 210,
                                            ShowBreadcrumb = true,
                                            Locale = System.Globalization.CultureInfo.CurrentUICulture.Name
                                        });

#line default
#line hidden
            // openDialogWindow binds clickHandler to this footer's confirm-button. The mobile CSS
            // stretches the same button to full width.
            __output.Write(@"</div>
                                    <div class=""tab-footer"">
                                        <div class=""tab-buttons"">
                                            <button type=""button"" class=""calvanex-button-alternative confirm-button"" role=""button"" aria-disabled=""false"">
                                                <span class=""calvanex-button-text"">");
            
            #line 526 "..\..\Views\UserPersonalData\Index.aspx"
                                                                            __output.Write(Calvanex.I18N.Domain.Group.Select);

#line default
#line hidden
            // Closes the nested layout containers opened before the form fields. The form itself
            // ends right after this write.
            __output.Write("</span>\r\n                                            </button>\r\n                 " +
                    "                       </div>\r\n                                    </div>\r\n           " +
                    "                     </div>\r\n                            </div>\r\n                      " +
                    "  </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n      " +
                    "  </div>\r\n    </div>\r\n    ");

    }

#line default
#line hidden
            // The mobile continue button sits outside the form, so the script applies bindings to
            // its container separately. It repeats the in-form button's disabled expression and
            // onSubmit call, and the media query shows it in place of the in-form button.
            __output.Write("<div class=\"login-button-container-m\">\r\n        <button onclick=\"onSubmit()\" cl" +
                    "ass=\"calvanex-auth-by-create-user-login-button\" data-bind=\"attr: {disabled: !PersonalData" +
                    "Confirmed() || !ProcessingPersonalDataConsented()}\">");
            
            #line 539 "..\..\Views\UserPersonalData\Index.aspx"
                                                                              __output.Write(Calvanex.I18N.Calvanex.Auth.Continue);

#line default
#line hidden
            __output.Write(@"</button>
    </div>
    <div class=""background-m""></div>

    ");
            
            #line 542 "..\..\Views\UserPersonalData\Index.aspx"
     // The on-screen keyboard partial is rendered only when the model asks for it. The birthday
     // setup in the script registers its date mask with the #keyboard widget.
     if(Model.DisplayVirtualKeyboard)
    {
        
        #line default
#line hidden
        
        #line 544 "..\..\Views\UserPersonalData\Index.aspx"
Html.RenderPartial("AuthKeyboard");

#line default
#line hidden
        
        #line 545 "..\..\Views\UserPersonalData\Index.aspx"
    }
    
    
#line default
#line hidden
            // Starts the page script. The ready handler wires logout() to submit the hidden logout
            // form, adds the exam icon class to #learning-icon, initializes tooltips on the policy
            // icons, and builds the view model. The view model has one observable per field, each
            // seeded from a model value written between quotes.
            __output.Write(@"<script type=""text/javascript"">
        var isAppointmentRequired;

        $(function () {
            function logout() { $('#logout-form')[0].submit() }
            $(""#onFinishExam"").off('click').on('click', function () {
                logout();
            });

            $('#learning-icon').addClass('calvanex-exam-icon');
            $.Calvanex.Tooltip.Init($('.more-info-icon'), ""tooltip"", true);

            var viewModel = {
                PersonalDataConfirmed: ko.observable('");
            
            #line 555 "..\..\Views\UserPersonalData\Index.aspx"
                                              // Booleans are written with C#'s ToString, which
                                              // gives True or False, and compared in script
                                              // against 'True' to produce a real boolean. Example:
                                              // a false PersonalDataConfirmed writes 'False' ===
                                              // 'True', so the observable starts as false. Any
                                              // value whose text is not exactly True yields false.
                                              // Every flag below uses the same conversion.
                                              __output.Write(Model.PersonalDataConfirmed);

#line default
#line hidden
            __output.Write("' === \'True\' ? true : false),\r\n                ProcessingPersonalDataConsented: " +
                    "ko.observable(\'");
            
            #line 556 "..\..\Views\UserPersonalData\Index.aspx"
                                                                    __output.Write(Model.ProcessingPersonalDataConsented);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                Name: ko.observable(\'");
            
            #line 557 "..\..\Views\UserPersonalData\Index.aspx"
                            // Name, Surname, GivenName, Login, Email and similar text fields go
                            // through ReplaceQuotesAndBackslashes before being placed between
                            // single quotes. Snils, BirthdayString, Citizenship, Phone and
                            // IdentificationNumber use HttpUtility.JavaScriptStringEncode instead.
                            __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.Name));

#line default
#line hidden
            __output.Write("\'),\r\n                Surname: ko.observable(\'");
            
            #line 558 "..\..\Views\UserPersonalData\Index.aspx"
                               __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.Surname));

#line default
#line hidden
            __output.Write("\'),\r\n                GivenName: ko.observable(\'");
            
            #line 559 "..\..\Views\UserPersonalData\Index.aspx"
                                __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.GivenName));

#line default
#line hidden
            __output.Write("\'),\r\n                Login: ko.observable(\'");
            
            #line 560 "..\..\Views\UserPersonalData\Index.aspx"
                               __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.Login));

#line default
#line hidden
            // Password starts empty here. The FromAD branch further down sets it before bindings
            // apply, so the textbox never shows this empty value.
            __output.Write("\'),\r\n                Password: ko.observable(\'\'),\r\n                Email: k" +
                    "o.observable(\'");
            
            #line 562 "..\..\Views\UserPersonalData\Index.aspx"
                                  __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.Email));

#line default
#line hidden
            __output.Write("\'),\r\n                Snils: ko.observable(\'");
            
            #line 563 "..\..\Views\UserPersonalData\Index.aspx"
                                // JavaScriptStringEncode escapes quotes, backslashes and control
                                // characters for a JavaScript string literal and returns an empty
                                // string for null. A missing Snils therefore seeds an empty
                                // observable.
                                __output.Write(HttpUtility.JavaScriptStringEncode(Model.Snils));

#line default
#line hidden
            __output.Write("\'),\r\n                PlacementName: ko.observable(\'");
            
            #line 564 "..\..\Views\UserPersonalData\Index.aspx"
                                       __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.PlacementName));

#line default
#line hidden
            __output.Write("\'),\r\n                CompanyName: ko.observable(\'");
            
            #line 565 "..\..\Views\UserPersonalData\Index.aspx"
                                    __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.CompanyName));

#line default
#line hidden
            __output.Write("\'),\r\n                EmployeeNumber: ko.observable(\'");
            
            #line 566 "..\..\Views\UserPersonalData\Index.aspx"
                                        __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.EmployeeNumber));

#line default
#line hidden
            __output.Write("\'),\r\n                Birthday: ko.observable(\'");
            
            #line 567 "..\..\Views\UserPersonalData\Index.aspx"
                                // Birthday is written in its default string form, while
                                // BirthdayString is encoded. The form binds only BirthdayString,
                                // and onSubmit posts the masked input value under both names.
                                __output.Write(Model.Birthday);

#line default
#line hidden
            __output.Write("\'),\r\n                BirthdayString: ko.observable(\'");
            
            #line 568 "..\..\Views\UserPersonalData\Index.aspx"
                                      __output.Write(HttpUtility.JavaScriptStringEncode(Model.BirthdayString));

#line default
#line hidden
            __output.Write("\'),\r\n                Citizenship: ko.observable(\'");
            
            #line 569 "..\..\Views\UserPersonalData\Index.aspx"
                                     __output.Write(HttpUtility.JavaScriptStringEncode(Model.Citizenship));

#line default
#line hidden
            __output.Write("\'),\r\n                CitizenshipOptions: ko.observableArray(JSON.parse(\'");
            
            #line 570 "..\..\Views\UserPersonalData\Index.aspx"
                                                                          // The options are written inside JSON.parse('...'),
                                                                          // so the model has to supply JSON text that also
                                                                          // fits inside a single-quoted literal. The parsed
                                                                          // array becomes both an observable array and the
                                                                          // citizenship combobox source.
                                                                          __output.Write(Model.CitizenshipOptions);

#line default
#line hidden
            __output.Write("\')),\r\n                Phone: ko.observable(\'");
            
            #line 571 "..\..\Views\UserPersonalData\Index.aspx"
                               __output.Write(HttpUtility.JavaScriptStringEncode(Model.Phone));

#line default
#line hidden
            __output.Write("\'),\r\n                IdentificationNumber: ko.observable(\'");
            
            #line 572 "..\..\Views\UserPersonalData\Index.aspx"
                                          __output.Write(HttpUtility.JavaScriptStringEncode(Model.IdentificationNumber));

#line default
#line hidden
            __output.Write("\'),\r\n                AdditionalProperty_0: ko.observable(\'");
            
            #line 573 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.AdditionalProperty_0));

#line default
#line hidden
            __output.Write("\'),\r\n                AdditionalProperty_1: ko.observable(\'");
            
            #line 574 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.AdditionalProperty_1));

#line default
#line hidden
            __output.Write("\'),\r\n                AdditionalProperty_2: ko.observable(\'");
            
            #line 575 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.AdditionalProperty_2));

#line default
#line hidden
            __output.Write("\'),\r\n                AdditionalProperty_3: ko.observable(\'");
            
            #line 576 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.AdditionalProperty_3));

#line default
#line hidden
            __output.Write("\'),\r\n                AdditionalProperty_4: ko.observable(\'");
            
            #line 577 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.AdditionalProperty_4));

#line default
#line hidden
            __output.Write("\'),\r\n                SurnameEditDisabled: ko.observable(\'");
            
            #line 578 "..\..\Views\UserPersonalData\Index.aspx"
                                          // The EditDisabled flags feed the enable, readonly and
                                          // css bindings in the markup. The combobox disable
                                          // options also read them, but only once at creation, so
                                          // a later change to a flag does not reach those widgets.
                                          __output.Write(Model.SurnameEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                NameEditDisabled: ko.observable(" +
                    "\'");
            
            #line 579 "..\..\Views\UserPersonalData\Index.aspx"
                                         __output.Write(Model.NameEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                GivenNameEditDisabled: ko.observabl" +
                    "e(\'");
            
            #line 580 "..\..\Views\UserPersonalData\Index.aspx"
                                              __output.Write(Model.GivenNameEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PlacementEditDisabled: ko.observable" +
                    "(\'");
            
            #line 581 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.PlacementEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                AppointmentEditDisabled: ko.observ" +
                    "able(\'");
            
            #line 582 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.AppointmentEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                SnilsEditDisabled: ko.observable(\'" +
                    "");
            
            #line 583 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.SnilsEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                BirthdayEditDisabled: ko.observable" +
                    "(\'");
            
            #line 584 "..\..\Views\UserPersonalData\Index.aspx"
                                                __output.Write(Model.BirthdayEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                LoginEditDisabled: ko.observable(" +
                    "\'");
            
            #line 585 "..\..\Views\UserPersonalData\Index.aspx"
                                             __output.Write(Model.LoginEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PasswordEditDisabled: ko.observable" +
                    "(\'");
            
            #line 586 "..\..\Views\UserPersonalData\Index.aspx"
                                                __output.Write(Model.PasswordEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                CompanyEditDisabled: ko.observable(" +
                    "\'");
            
            #line 587 "..\..\Views\UserPersonalData\Index.aspx"
                                              __output.Write(Model.CompanyEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                EmployeeNumberEditDisabled: ko.observ" +
                    "able(\'");
            
            #line 588 "..\..\Views\UserPersonalData\Index.aspx"
                                                     __output.Write(Model.EmployeeNumberEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                EmailEditDisabled: ko.observable(" +
                    "\'");
            
            #line 589 "..\..\Views\UserPersonalData\Index.aspx"
                                             __output.Write(Model.EmailEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                CitizenshipEditDisabled: ko.observ" +
                    "able(\'");
            
            #line 590 "..\..\Views\UserPersonalData\Index.aspx"
                                                 __output.Write(Model.CitizenshipEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PhoneEditDisabled: ko.observable(" +
                    "\'");
            
            #line 591 "..\..\Views\UserPersonalData\Index.aspx"
                                            __output.Write(Model.PhoneEditDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IdentificationNumberEditDisabled: " +
                    "ko.observable(\'");
            
            #line 592 "..\..\Views\UserPersonalData\Index.aspx"
                                                         __output.Write(Model.IdentificationNumberEditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                SurnameDisplayDisabled: ko.observable('");
            
            #line 593 "..\..\Views\UserPersonalData\Index.aspx"
                                                // The DisplayDisabled flags drive the hidden
                                                // bindings on the field containers: True hides a
                                                // field and False shows it.
                                                __output.Write(Model.SurnameDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                NameDisplayDisabled: ko.observable" +
                    "(\'");
            
            #line 594 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.NameDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                GivenNameDisplayDisabled: ko.observ" +
                    "able(\'");
            
            #line 595 "..\..\Views\UserPersonalData\Index.aspx"
                                                 __output.Write(Model.GivenNameDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                BirthdayDisplayDisabled: ko.observa" +
                    "ble(\'");
            
            #line 596 "..\..\Views\UserPersonalData\Index.aspx"
                                                  __output.Write(Model.BirthdayDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                LoginDisplayDisabled: ko.observable(" +
                    "\'");
            
            #line 597 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.LoginDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PasswordDisplayDisabled: ko.observab" +
                    "le(\'");
            
            #line 598 "..\..\Views\UserPersonalData\Index.aspx"
                                                  __output.Write(Model.PasswordDisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                EmailDisplayDisabled: ko.observable('");
            
            #line 599 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.EmailDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                CompanyDisplayDisabled: ko.observab" +
                    "le(\'");
            
            #line 600 "..\..\Views\UserPersonalData\Index.aspx"
                                                __output.Write(Model.CompanyDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PlacementDisplayDisabled: ko.observa" +
                    "ble(\'");
            
            #line 601 "..\..\Views\UserPersonalData\Index.aspx"
                                                   __output.Write(Model.PlacementDisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AppointmentDisplayDisabled: ko.observable('");
            
            #line 602 "..\..\Views\UserPersonalData\Index.aspx"
                                                      __output.Write(Model.AppointmentDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                SnilsDisplayDisabled: ko.observable" +
                    "(\'");
            
            #line 603 "..\..\Views\UserPersonalData\Index.aspx"
                                              __output.Write(Model.SnilsDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                EmployeeNumberDisplayDisabled: ko.o" +
                    "bservable(\'");
            
            #line 604 "..\..\Views\UserPersonalData\Index.aspx"
                                                        __output.Write(Model.EmployeeNumberDisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                CitizenshipDisplayDisabled: ko.observable('");
            
            #line 605 "..\..\Views\UserPersonalData\Index.aspx"
                                                    __output.Write(Model.CitizenshipDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                PhoneDisplayDisabled: ko.observable" +
                    "(\'");
            
            #line 606 "..\..\Views\UserPersonalData\Index.aspx"
                                               __output.Write(Model.PhoneDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IdentificationNumberDisplayDisable" +
                    "d: ko.observable(\'");
            
            #line 607 "..\..\Views\UserPersonalData\Index.aspx"
                                                            __output.Write(Model.IdentificationNumberDisplayDisabled);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                AdditionalProperty_0EditDisabled:" +
                    " ko.observable(\'");
            
            #line 608 "..\..\Views\UserPersonalData\Index.aspx"
                                                        // Each additional property gets both an edit flag
                                                        // and a display flag, like the built-in fields; here
                                                        // they are listed in pairs, one property at a time.
                                                        __output.Write(Model.AdditionalProperty_0EditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_0DisplayDisabled: ko.observable('");
            
            #line 609 "..\..\Views\UserPersonalData\Index.aspx"
                                                           __output.Write(Model.AdditionalProperty_0DisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_1EditDisabled: ko.observable('");
            
            #line 610 "..\..\Views\UserPersonalData\Index.aspx"
                                                        __output.Write(Model.AdditionalProperty_1EditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_1DisplayDisabled: ko.observable('");
            
            #line 611 "..\..\Views\UserPersonalData\Index.aspx"
                                                           __output.Write(Model.AdditionalProperty_1DisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_2EditDisabled: ko.observable('");
            
            #line 612 "..\..\Views\UserPersonalData\Index.aspx"
                                                        __output.Write(Model.AdditionalProperty_2EditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_2DisplayDisabled: ko.observable('");
            
            #line 613 "..\..\Views\UserPersonalData\Index.aspx"
                                                           __output.Write(Model.AdditionalProperty_2DisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_3EditDisabled: ko.observable('");
            
            #line 614 "..\..\Views\UserPersonalData\Index.aspx"
                                                        __output.Write(Model.AdditionalProperty_3EditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_3DisplayDisabled: ko.observable('");
            
            #line 615 "..\..\Views\UserPersonalData\Index.aspx"
                                                           __output.Write(Model.AdditionalProperty_3DisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_4EditDisabled: ko.observable('");
            
            #line 616 "..\..\Views\UserPersonalData\Index.aspx"
                                                        __output.Write(Model.AdditionalProperty_4EditDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                AdditionalProperty_4DisplayDisabled: ko.observable('");
            
            #line 617 "..\..\Views\UserPersonalData\Index.aspx"
                                                           __output.Write(Model.AdditionalProperty_4DisplayDisabled);

#line default
#line hidden
            __output.Write(@"' === 'True' ? true : false),
                IsBirthdayRequired: ko.observable('");
            
            #line 618 "..\..\Views\UserPersonalData\Index.aspx"
                                             // The Is...Required flags are read live, through
                                             // ko.dataFor, by the required validators and by the
                                             // company and citizenship ObservableValidate checks.
                                             // IsAppointmentRequired is also copied into the
                                             // global isAppointmentRequired right after binding,
                                             // which clickHandler later uses.
                                             __output.Write(Model.IsBirthdayRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsAppointmentRequired: ko.observabl" +
                    "e(\'");
            
            #line 619 "..\..\Views\UserPersonalData\Index.aspx"
                                                __output.Write(Model.IsAppointmentRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsCompanyRequired: ko.observable(\'" +
                    "");
            
            #line 620 "..\..\Views\UserPersonalData\Index.aspx"
                                             __output.Write(Model.IsCompanyRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsSnilsRequired: ko.observable(\'");
            
            #line 621 "..\..\Views\UserPersonalData\Index.aspx"
                                           __output.Write(Model.IsSnilsRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsCitizenshipRequired: ko.observabl" +
                    "e(\'");
            
            #line 622 "..\..\Views\UserPersonalData\Index.aspx"
                                                __output.Write(Model.IsCitizenshipRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsPhoneRequired: ko.observable(\'");
            
            #line 623 "..\..\Views\UserPersonalData\Index.aspx"
                                            __output.Write(Model.IsPhoneRequired);

#line default
#line hidden
            __output.Write("\' === \'True\' ? true : false),\r\n                IsIdentificationNumberRequired: ko" +
                    ".observable(\'");
            
            #line 624 "..\..\Views\UserPersonalData\Index.aspx"
                                                    __output.Write(Model.IsIdentificationNumberRequired);

#line default
#line hidden
            // The three error flags start as false. Only the server's validation reply raises
            // them. They are cleared at the start of each submit, or when an item is picked in the
            // matching combobox.
            __output.Write(@"' === 'True' ? true : false),
                IsCompanyNameError: ko.observable(false),
                IsPlacementError: ko.observable(false),
                IsCitizenshipError: ko.observable(false)
            }

            ");
            
            #line 629 "..\..\Views\UserPersonalData\Index.aspx"
             // For directory accounts, the Password observable gets a localized message instead of
             // a password; otherwise the model's password is placed in it. Both branches run
             // before applyBindings, so the textbox shows the set value from the first render.
             if (Model.FromAD)
            {
            
            #line default
#line hidden
            __output.Write("\r\n            viewModel.Password(\'");
            
            #line 631 "..\..\Views\UserPersonalData\Index.aspx"
                                __output.Write(Calvanex.I18N.Ldap.Messages.PasswordFromAD);

#line default
#line hidden
            __output.Write("\');\r\n            ");
            
            #line 632 "..\..\Views\UserPersonalData\Index.aspx"
            }
            else
            {
            
            #line default
#line hidden
            __output.Write("\r\n            viewModel.Password(\'");
            
            #line 635 "..\..\Views\UserPersonalData\Index.aspx"
                          __output.Write(Calvanex.UI.Helpers.AdminHelpers.ReplaceQuotesAndBackslashes(Model.Password));

#line default
#line hidden
            __output.Write("\');\r\n            ");
            
            #line 636 "..\..\Views\UserPersonalData\Index.aspx"
            }
            
            #line default
#line hidden
            
            #line 637 "..\..\Views\UserPersonalData\Index.aspx"
             // When confirmation is not required, the observable is forced to true, because its
             // checkbox is not rendered and the continue buttons need both observables to be true.
             if (!Model.RequireConfirmationPersonalData)
            {    
            
            #line default
#line hidden
            __output.Write("\r\n            viewModel.PersonalDataConfirmed(true);\r\n            ");
            
            #line 639 "..\..\Views\UserPersonalData\Index.aspx"
            }

            // Same for consent. If neither flag is required, both observables are true and the
            // buttons start enabled.
            if (!Model.RequireConsentProcessingPersonalData)
            {
            
            #line default
#line hidden
            __output.Write("\r\n            viewModel.ProcessingPersonalDataConsented(true);\r\n            ");
            
            #line 642 "..\..\Views\UserPersonalData\Index.aspx"
            }
            
            #line default
#line hidden
            // Bindings are applied twice, to the form and to the mobile button container outside
            // it, and both share one view model. Because the readonly binding has already run when
            // #employee-birthday:not([readonly]) is queried, a locked birthday gets neither
            // datepicker nor mask. With lazy false, IMask always shows its placeholder; onSubmit
            // strips '__.__.____' and the required validator compares against DATE_MASK for that
            // reason. min and max limit the date to 1 January 1920 through today. The mask is
            // skipped in Internet Explorer and when one is already stored.
            __output.Write(@"

            ko.applyBindings(viewModel, $(""#user-personal-data-form"")[0]);
            ko.applyBindings(viewModel, $("".login-button-container-m"")[0]);

            isAppointmentRequired = viewModel.IsAppointmentRequired();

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

                    birthday.data(""imask"", mask);

					var imasks = {};
					imasks[birthday[0].id] = mask;
					$('#keyboard').olimpkeyboard(""option"", ""imask"", imasks);
                }
            }

            $.post('/Admin/GroupsTreeData/GetScrollEmployeeAppointments', { employeeId: '");
            
            #line 682 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                        // The employee id is written between quotes as the
                                                                                        // employeeId parameter of the request for the
                                                                                        // current appointments.
                                                                                        __output.Write(Model.EmployeeId);

#line default
#line hidden
            // The reply lists tree items, and only ids containing 'a#' count as appointments, with
            // the first two characters cut off. Example: 'a#17' becomes id '17', and an item
            // without 'a#' gets no tag. The virtual scroll still receives the unfiltered data.
            // renderTags draws removable tags only when editing is allowed, and renderCircle puts
            // the count into the mobile badge.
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

                renderTags('#appointments-view', items, !viewModel.AppointmentEditDisabled(), viewModel.IsAppointmentRequired());
                renderCircle(items.length);
            });

            $('#placement-name').combobox({
                alternativeView: true,
                savePosition: true,
                disable: viewModel.PlacementEditDisabled(),
                source: function (request, response) {
                    $.post('");
            
            #line 703 "..\..\Views\UserPersonalData\Index.aspx"
                       // Url.Action with only an action name resolves LookupPlacement against the
                       // current controller. The combobox posts the typed term as filter and
                       // passes its response callback straight to $.post as the success handler,
                       // so the action's reply becomes the suggestion list.
                       __output.Write(Url.Action("LookupPlacement"));

#line default
#line hidden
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
            
            #line 712 "..\..\Views\UserPersonalData\Index.aspx"
                       // Same lookup wiring for companies with LookupCompany. The disable option
                       // is read from CompanyEditDisabled once, at creation.
                       __output.Write(Url.Action("LookupCompany"));

#line default
#line hidden
            // Each combobox-selected handler is bound with off then on, so rerunning the code does
            // not stack handlers; picking a company clears IsCompanyNameError so its validator
            // passes again. Citizenship is made read-only after its combobox is created. The
            // #Phone filter runs on every input event. The item-removed handler on the parent of
            // #appointments-view rebuilds the id list from the remaining tags and shows the
            // required error when appointments are required and none remain.
            __output.Write(@"',
                        { filter: request.term },
                        response);
                }
            });

            $('#company-name').off('combobox-selected').on('combobox-selected', function () {
                viewModel.IsCompanyNameError(false);
            });

            var citizenshipEl = $('#citizenship');
            citizenshipEl.combobox({
                alternativeView: true,
                savePosition: true,
                disable: viewModel.CitizenshipEditDisabled(),
                source: viewModel.CitizenshipOptions(),
            });

            citizenshipEl.prop('readonly', true);

            citizenshipEl.off('combobox-selected').on('combobox-selected', function() {
                viewModel.IsCitizenshipError(false);
            });

            $('#Phone').on('input', function () {
                this.value = this.value.replace(/[^+\d]/g, '');
            });

            $(""#appointments-view"").parent().on('item-removed', function (ev) {
                var appointmentIds = [];
                $('#appointments-view .tag-text').each(function () {
                    appointmentIds.push(""a#"" + $(this).data().itemId);
                });

                if (viewModel.IsAppointmentRequired() && appointmentIds.length == 0) {
                    showMessageError($('#appointments-view'), $(""#appointment-label""), $(""#appointment-add-icon""), '");
            
            #line 760 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                   // The localized required message is inserted into
                                                                                                                                                                   // the script at render time, inside single quotes.
                                                                                                                                                                   __output.Write(Calvanex.I18N.Calvanex.Employee.IsRequired);

#line default
#line hidden
            // Scrolling either container hides the birthday datepicker, and a disabled appointment
            // field leaves the tab order. ObservableValidate checks are registered for these
            // fields. Surname, Name, Login and Password use RequiredAndMaxLength50Validate.
            // GivenName and placement apply MaxLength50Validate to non-empty values, and
            // EmployeeNumber, Phone and IdentificationNumber apply MaxLength200Validate the same
            // way. Email passes when empty. Company and citizenship fail when empty and required.
            // The jQuery validation methods below are registered outside the ready handler. Each
            // reads its flag through ko.dataFor(element) and defaults to not required, or no
            // error, when the element has no bound data.
            __output.Write(@"');
                }
            });

            $('#placement-name').off('combobox-selected').on('combobox-selected', function () {
                viewModel.IsPlacementError(false);
            });

            $("".calvanex-auth-by-create-user-fields-container"").closeAutocompleteScrollHandler().scroll(function () {
                birthday.datepicker(""hide"");
            });

            $("".calvanex-auth-users-background"").closeAutocompleteScrollHandler().scroll(function () {
                birthday.datepicker(""hide"");
            });

            if (viewModel.AppointmentEditDisabled()) {
                $('#appointment-label').attr('tabindex', '-1');
            }

            $.Calvanex.ObservableValidate.Init('#Surname', function (value) {
                return $.Calvanex.RequiredAndMaxLength50Validate(value);
            });

            $.Calvanex.ObservableValidate.Init('#Name', function (value) {
                return $.Calvanex.RequiredAndMaxLength50Validate(value);
            });

            $.Calvanex.ObservableValidate.Init('#GivenName', function (value) {
                if (value)
                    return $.Calvanex.MaxLength50Validate(value);
                return true;
            });

            $.Calvanex.ObservableValidate.Init('#Login', function (value) {
                return $.Calvanex.RequiredAndMaxLength50Validate(value);
            });

            $.Calvanex.ObservableValidate.Init('#Password', function (value) {
                return $.Calvanex.RequiredAndMaxLength50Validate(value);
            });

            $.Calvanex.ObservableValidate.Init('#Snils', function (value) {
                if ($.Calvanex.IsValidSnils(value))
                    return true;
                return false;
            });

            $.Calvanex.ObservableValidate.Init('#EmployeeNumber', function (value) {
                if (value)
                    return $.Calvanex.MaxLength200Validate(value);
                return true;
            });

            $.Calvanex.ObservableValidate.Init('#Phone', function(value) {
                if (value)
                    return $.Calvanex.MaxLength200Validate(value);
                return true;
            });

            $.Calvanex.ObservableValidate.Init('#IdentificationNumber', function(value) {
                if (value)
                    return $.Calvanex.MaxLength200Validate(value);
                return true;
            });

            $.Calvanex.ObservableValidate.Init('#employee-birthday', function (value) {
                if ($.Calvanex.IsValidBirthday(value))
                    return true;
                return false;
            });

            $.Calvanex.ObservableValidate.Init('#Email', function (value) {
                if (value == '')
                    return true;
                return $.Calvanex.IsValidEmails(value);
            });

            $.Calvanex.ObservableValidate.Init('#company-name', function (value) {
                if (viewModel.IsCompanyRequired() && value == '')
                    return false;

                if (value)
                    return $.Calvanex.MaxLength50Validate(value);

                return true;
            }, true);

            $.Calvanex.ObservableValidate.Init('#placement-name', function (value) {
                if (value)
                    return $.Calvanex.MaxLength50Validate(value);
                return true;
            }, true);

            $.Calvanex.ObservableValidate.Init('#citizenship', function(value) {
                if (viewModel.IsCitizenshipRequired() && value == '')
                    return false;
                return true;
            }, true);

            $.Calvanex.captureTabKey($('.calvanex-auth-users-form-right-side'));
        });

        $.validator.addMethod(""isrequiredbirthdayswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isBirthdayRequired = false;

            if (vm)
                isBirthdayRequired = vm.IsBirthdayRequired();

            var isBirthdayEmpty = (value == $.Calvanex.dateConsts.DATE_MASK);
            if (!isBirthdayRequired || (isBirthdayRequired && !isBirthdayEmpty))
                return true;

            return false;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredbirthdayswitchablevalidator"");

        $.validator.addMethod(""isvalidbirthdayswitchablevalidator"", function (value, element, params) {
            if (value == '' || value == $.Calvanex.dateConsts.DATE_MASK)
                return true;

            return $.Calvanex.IsValidBirthday(value);
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidbirthdayswitchablevalidator"");

        $.validator.addMethod(""isvalidemailswitchablevalidator"", function (value, element, params) {
            if (value == '')
                return true;

            return $.Calvanex.IsValidEmails(value);
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidemailswitchablevalidator"");

        $.validator.addMethod(""isrequiredsnilsswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isSnilsRequired = false;

            if (vm)
                isSnilsRequired = vm.IsSnilsRequired();

            if (isSnilsRequired && value == '')
                return false;

            return true;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredsnilsswitchablevalidator"");

        $.validator.addMethod(""isvalidtemplatesnilsswitchablevalidator"", function (value, element, params) {
            if (value == '')
                return true;

            return $.Calvanex.IsValidSnils(value);
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidtemplatesnilsswitchablevalidator"");

        $.validator.addMethod(""isrequiredcompanynameswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isCompanyNameRequired = false;

            if (vm)
                isCompanyNameRequired = vm.IsCompanyRequired();

            var isCompanyNameEmpty = (value == '');
            if (!isCompanyNameRequired || (isCompanyNameRequired && !isCompanyNameEmpty))
                return true;
            return false;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredcompanynameswitchablevalidator"");

        $.validator.addMethod(""isvalidcompanynameswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isCompanyNameError = false;

            if (vm)
                isCompanyNameError = vm.IsCompanyNameError();

            return !isCompanyNameError;
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidcompanynameswitchablevalidator"");

        $.validator.addMethod(""isvalidplacementnameswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isPlacementError = false;

            if (vm)
                isPlacementError = vm.IsPlacementError();

            return !isPlacementError;
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidplacementnameswitchablevalidator"");

        $.validator.addMethod(""isrequiredphoneswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isPhoneRequired = false;

            if (vm)
                isPhoneRequired = vm.IsPhoneRequired();

            if (isPhoneRequired && value == '')
                return false;

            return true;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredphoneswitchablevalidator"");

        $.validator.addMethod(""isrequiredidentificationnumberswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isIdentificationNumberRequired = false;

            if (vm)
                isIdentificationNumberRequired = vm.IsIdentificationNumberRequired();

            if (isIdentificationNumberRequired && value == '')
                return false;

            return true;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredidentificationnumberswitchablevalidator"");

        $.validator.addMethod(""isrequiredcitizenshipswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isCitizenshipRequired = false;

            if (vm)
                isCitizenshipRequired = vm.IsCitizenshipRequired();

            if (isCitizenshipRequired && value == '')
                return false;

            return true;
        });
        $.validator.unobtrusive.adapters.addBool(""isrequiredcitizenshipswitchablevalidator"");

        $.validator.addMethod(""isvalidcitizenshipswitchablevalidator"", function (value, element, params) {
            var vm = ko.dataFor(element);

            var isCitizenshipError = false;

            if (vm)
                isCitizenshipError = vm.IsCitizenshipError();

            return !isCitizenshipError;
        });
        $.validator.unobtrusive.adapters.addBool(""isvalidcitizenshipswitchablevalidator"");

        function onSubmit() {
            var emplyeeForm = $('#user-personal-data-form');
            var employee = ko.dataFor(emplyeeForm[0]);
            employee.IsCompanyNameError(false);
            employee.IsPlacementError(false);
            employee.IsCitizenshipError(false);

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
                { name: 'PlacementName', value: $('#placement-name').val() },
                { name: 'Citizenship', value: $('#citizenship').val() },
                { name: 'Phone', value: employee.Phone() },
                { name: 'IdentificationNumber', value: employee.IdentificationNumber() },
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
            
            #line 1149 "..\..\Views\UserPersonalData\Index.aspx"
                 // onSubmit clears the three server error flags, then collects appointment ids
                 // from the tags and joins them with '#'. For example, ids 12 and 40 give '12#40'.
                 // jQuery's data() returns numeric-looking ids as numbers, hence the toString()
                 // before the 'noId' prefix test. If any id starts with 'noId', the whole list is
                 // sent empty. Stripping the mask placeholder makes an untouched birthday post an
                 // empty string under both Birthday and BirthdayString. Company, placement and
                 // citizenship are read from their inputs, and the other fields from observables.
                 __output.Write(Url.Action("ConsentPersonalUserData", "UserPersonalData"));

#line default
#line hidden
            // $.param turns the name/value array into form-encoded pairs, and global false keeps
            // jQuery's global ajax handlers out of this request. A reply with validationErrors
            // marks the fields and stops; otherwise the browser goes to res.url. The snils,
            // birthday, appointments, company, placement, name, login and password codes apply
            // only when IsValid is false; email, citizenship, phone and identification-number
            // codes apply regardless. Focus goes to the first flagged field in a fixed order; for
            // example, errors on email and phone focus #Phone. A 500 reply replaces the document
            // with the response text.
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
                            var isCitizenshipFocus = false;
                            var isPhoneFocus = false;
                            var isIdentificationNumberFocus = false;

                            $(""#appointment-label"").removeClass('input-label-validation-error');
                            if ($(""#appointment-add-icon"").hasClass('add-icon-error')) {
                                $(""#appointment-add-icon"").removeClass('add-icon-error').addClass('add-icon');
                            }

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
                                        showMessageError($('#appointments-view'), $(""#appointment-label""), $(""#appointment-add-icon""), validationError.Message);
                                        isAppointmentsFocus = true;
                                    }

                                    if (validationError.Field === 'companyname') {
                                        isCompanyFocus = true;
                                        employee.IsCompanyNameError(true);
                                        $.Calvanex.checkValidation('#company-name');
                                    }

                                    if (validationError.Field === 'placementname') {
                                        isPlacementFocus = true;
                                        employee.IsPlacementError(true);
                                        $.Calvanex.checkValidation('#placement-name');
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
                                            message: validationError.Message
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
                                        errorElement: $(""#Email-error>span""),
                                        message: validationError.Message
                                    });

                                    isEmailFocus = true;
                                }

                                if (validationError.Field === 'citizenship') {
                                    isCitizenshipFocus = true;
                                    employee.IsCitizenshipError(true);
                                    $.Calvanex.checkValidation('#citizenship');
                                }

                                if (validationError.Field === 'phone') {
                                    validate('#Phone', validationError.Message);
                                    isPhoneFocus = true;
                                }

                                if (validationError.Field === 'PhoneLengthInvalid') {
                                    $.Calvanex.InputValidationError({
                                        inputElement: $(""#Phone""),
                                        errorElement: $(""#Phone-error>span""),
                                    });
                                    isPhoneFocus = true;
                                }

                                if (validationError.Field === 'identification-number') {
                                    validate('#IdentificationNumber', validationError.Message);
                                    isIdentificationNumberFocus = true;
                                }

                                if (validationError.Field === 'IdentificationNumberLengthInvalid') {
                                    $.Calvanex.InputValidationError({
                                        inputElement: $(""#IdentificationNumber""),
                                        errorElement: $(""#IdentificationNumber-error>span""),
                                    });
                                    isIdentificationNumberFocus = true;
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
                            else if (isAppointmentsFocus)
                                selectorFocus = ""#appointment-label"";
                            else if (isSnilsFocus)
                                selectorFocus = ""#Snils"";
                            else if (isCitizenshipFocus)
                                selectorFocus = ""#citizenship"";
                            else if (isPhoneFocus)
                                selectorFocus = ""#Phone"";
                            else if (isIdentificationNumberFocus)
                                selectorFocus = ""#IdentificationNumber"";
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

        function showMessageError($element, $label, $icon, error_message) {
            $.Calvanex.InputValidationError(
                {
                    inputElement: $element,
                    message: error_message,
                    classForInputElement: 'input-border-validation-error',
                    classForLabelInputElement: 'input-label-validation-error',
                    container: ""#user-personal-data-form""
                }
            );
            if (!$($label).hasClass('input-label-validation-error'))
                $($label).addClass('input-label-validation-error');
            $($icon).removeClass('add-icon').addClass('add-icon-error');
        }

        function validate(selector, message) {
            $.Calvanex.clearValidationError(selector);

            var $el = $(selector);
            var $message = $el.parent().parent().find("".calvanex-validation-error-new-form"").children();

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

        function openAppointmentSelectWindow(showOnlySelected) {
            var data = ko.dataFor($(""#user-personal-data-form"")[0]);

            if (data.AppointmentEditDisabled()) {
                return;
            }

            $('.field-validation-valid[data-valmsg-for=""AppointmentIds""]').text("""");
            openDialogWindow('#appointment-tree-tab', getAppointments, clickHandler);
            $('#appointment-tree-tab #virtual-scroll-employee-appointment .toolbar').css('padding-right', '20px');

            if (window.innerWidth >= 320 && window.innerWidth <= 960) {
                function changeHeight() {
                    let portraitMode = window.matchMedia(""(orientation: portrait)"").matches;
                    let buttons = $('#appointment-tree-tab #virtual-scroll-employee-appointment .virtual-scroll-buttons.buttons');
                    if (portraitMode) {
                        buttons.css('justify-content', 'space-between');
                        buttons.css('flex-direction', 'column');
                    }
                    else {
                        buttons.css('justify-content', 'normal');
                        buttons.css('flex-direction', 'row');
                    }
                    var headerHeight = $('#appointment-tree-tab .appointment-tree-title-m').innerHeight();
                    var footer = $('#appointment-tree-tab .tab-footer');
                    footer.css('box-shadow', 'none');
                    var footerHeight = footer.innerHeight();
                    var toolbarHeight = $('#appointment-tree-tab #virtual-scroll-employee-appointment .virtual-scroll .toolbar').innerHeight();
                    // 40 is padding bottom
                    $('#appointment-tree-tab #virtual-scroll-employee-appointment').attr('height', Math.floor(window.innerHeight - headerHeight - footerHeight - toolbarHeight - 40));
                    $(""#virtual-scroll-employee-appointment"")[0].expand = true
                }

                changeHeight();
                $(screen.orientation).off('change.appointmentTree').on('change.appointmentTree', changeHeight);
            }

            function getAppointments() {
            
                $.post('/Admin/GroupsTreeData/GetAppointmentsAvailibleForEmploeeTreeForEdit', { data: '");
            
            #line 1450 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                            // openAppointmentSelectWindow returns at once when
                                                                                                            // editing is disabled; otherwise it clears any
                                                                                                            // AppointmentIds message text and opens the dialog
                                                                                                            // with getAppointments as the loader and
                                                                                                            // clickHandler as the confirm action. At window
                                                                                                            // widths from 320 to 960 it sizes the list to the
                                                                                                            // remaining space. Example: 800 - 50 header - 90
                                                                                                            // footer - 60 toolbar - 40 = 560. The orientation
                                                                                                            // handler is unbound and rebound under a namespace,
                                                                                                            // so reopening does not stack handlers.
                                                                                                            __output.Write(Model.EmployeeId);

#line default
#line hidden
            // getAppointments marks every returned item whose id equals 'a#' plus a current tag's
            // itemId as selected; a tag with itemId 17 selects item 'a#17'. It sets
            // showOnlySelected before assigning the items. clickHandler empties the children of
            // the last branch, keeps branches whose id contains 'a#', renders them as removable
            // tags and returns true, so the dialog closes. openDialogWindow saves the header text
            // before calling the loader, and removes earlier click handlers before binding new
            // ones.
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
                });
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
                renderTags('#appointments-view', items, true, isAppointmentRequired);
                renderCircle(items.length);

                if (items.length > 0)
                    setMessage($('#appointments-view'), '');

                return true;
            }
        }

        function openDialogWindow(tabSelector, loadFunc, clickHandler) {
            var mainHeader = $('.virtual-scrolling-back').text();
            loadFunc();
            $('.calvanex-auth-users-form-main').hide();
            $(tabSelector).show();
            changeWindowHeader(false, mainHeader);
            $(tabSelector + ' button').removeClass('d-none');
            $(tabSelector + ' button.cancel-button, .virtual-scrolling-back, ' + tabSelector + ' button.confirm-button').off('click');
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
            var content = $(selector);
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

        function renderTags(selector, items, withDelete, isAppointmentRequired) {
            var content = $(selector);
            content.empty();
            var tagsList = $(""<ul class='tags-list'></ul>"");

            content.append(tagsList);

            content.off('item-removed').on('item-removed', function () {
                if (selector == '#appointments-view') {
                    setMessage($('#appointments-view'), '');
                }
            });

            if (items.length > 0) {
                $(""#appointment-label"").removeClass('input-label-validation-error');
                if ($(""#appointment-add-icon"").hasClass('add-icon-error')) {
                    $(""#appointment-add-icon"").removeClass('add-icon-error').addClass('add-icon');
                }
            }
            else if (isAppointmentRequired) {
                showMessageError($('#appointments-view'), $(""#appointment-label""), $(""#appointment-add-icon""), '");
            
            #line 1581 "..\..\Views\UserPersonalData\Index.aspx"
                                                                                                                                                                  // changeWindowHeader empties .virtual-scrolling-back
                                                                                                                                                                  // and rebuilds it: the saved text as a span when
                                                                                                                                                                  // returning to the form, or an arrow plus the
                                                                                                                                                                  // translated Return label inside the dialog.
                                                                                                                                                                  // renderTags empties its target, adds a fresh list
                                                                                                                                                                  // and rebinds item-removed with off then on. When
                                                                                                                                                                  // items exist it clears the appointment error
                                                                                                                                                                  // styling; when there are none it shows the required
                                                                                                                                                                  // message, inserted here, only if
                                                                                                                                                                  // isAppointmentRequired is true.
                                                                                                                                                                  __output.Write(Calvanex.I18N.Calvanex.Employee.IsRequired);

#line default
#line hidden
            // Each item becomes a list entry, and data-item-id is set only when the id is truthy;
            // onSubmit and the item-removed handlers read it back through .data().itemId. With
            // withDelete true, a close icon removes its entry and triggers item-removed on the tag
            // container. That event first runs the message-clearing handler renderTags bound, then
            // bubbles to the parent handler that rechecks the required rule. checkValidationState
            // revalidates the element whose id fired the change.
            __output.Write(@"');
            }

            for (var i = 0; i < items.length; i++) {
                var li = '';
                if (items[i].id) {
                    li = $('<li><div data-item-id=' + items[i].id + ' class=""tag-text"">' + items[i].name + '</div></li>');
                } else {
                    li = $('<li><div class=""tag-text"">' + items[i].name + '</div></li>');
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

        function renderCircle(count) {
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
        
        /// <summary>
        /// Installs the render delegate for the content placeholder, so __Render__bctrl_53 writes
        /// the whole form and script when that placeholder renders.
        /// </summary>
        private void __BuildControl__bctrl_53(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_53));
        }
        
        /// <summary>
        /// Per-instance setup that runs before the page lifecycle. The order is base
        /// initialization, then the string resource pointer, then the control tree (which also sets
        /// the master page file), then the dependencies the constructor stored.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(IndexPage.__stringResource, 0);
            // Builds the tree after base initialization, so the master page file and the three
            // content templates are in place before any lifecycle event runs.
            this.__BuildControlTree(this);
            // Attaches the shared list built in the constructor. The constructor has already run
            // for this instance, so the static field is set by the time this line executes.
            this.AddWrappedFileDependencies(IndexPage.__fileDependencies);
            // Request.ValidateInput turns on validation of form, query-string and cookie values.
            // The check happens when those collections are read, so input that looks like markup
            // makes the request throw HttpRequestValidationException at that point.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant rather than a value derived from instance state, so every
        /// IndexPage instance reports the same hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 773265367;
        }
    }
}
