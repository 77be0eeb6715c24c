/*
 * Renders the authentication-scheme admin page as three blocks for the master page's content
 * placeholders: a CSS rule, a script block and the page body. The script block reads the view
 * model and writes a Knockout view model into the page, with the scheme list, the selected scheme,
 * an edit-form scheme and three collapse flags. The body writes the markup those bindings target.
 * Choosing another scheme submits a GET form so the server renders the page again for that scheme.
 * Saving validates the LDAP filter pairs and the form on the client, then posts the Save form. The
 * constructor must run before FrameworkInitialize, which consumes the dependency set it builds.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.AuthScheme
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Calvanex;
    using Calvanex.Core.Mvc;
    using Calvanex.ServerManagement;
    using System.Web.Mvc.Html;
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.I18N;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// View page typed on AuthSchemeViewModel; IRequiresSessionState gives each request read/write
    /// session access.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        /// <summary>
        /// Static, so it is shared by every instance; the first constructed instance sets it, and
        /// later instances skip rebuilding the dependency set.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Handed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Built once in the constructor and attached to every request in FrameworkInitialize, so
        /// it must be set before the first FrameworkInitialize call.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Static backing store for the obsolete AutoHandlers property; one value is shared by all
        /// instances.
        /// </summary>
        private static int @__autoHandlers;
        
        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/AuthScheme/Index.aspx";
            if ((global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__initialized == false)) {
                // Lists the master page and the page's own markup, so a change to either file
                // counts as a dependency change.
                string[] dependencies = new string[] {
                        "/Views/Shared/ServerManagement.master",
                        "~/Views/AuthScheme/Index.aspx"};
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__autoHandlers;
            }
            set {
                global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Direct cast of the context's application object to HttpApplication.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Direct cast, so a profile of any other type than DefaultProfile throws
        /// InvalidCastException when read.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize: sets the master first, then registers one template per
        /// named placeholder. The templates are for CSS, JS and content; each builder method only
        /// installs a render delegate, and output is written later at render time.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage __ctrl) {
            // Set here because FrameworkInitialize runs before PreInit, the last stage at which a
            // page's master may be assigned.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_ServerManagement_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_14)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_ServerManagement_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_15)));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_16)));
        }
        
        /// <summary>
        /// Defines hide-elements, which toggleLdapMappingCollapse strips from every element on the
        /// page the first time it runs, so those elements never hide again.
        /// </summary>
        private void @__BuildControl__bctrl_14(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n" +
                    "    </style>\n"));
        }
        
        /// <summary>
        /// Writes two scripts. The first shows the outcome of the last save. The second builds the
        /// Knockout view model, applies it to #auth-scheme-block and wires the dialogs, buttons and
        /// comboboxes once the DOM is ready.
        /// </summary>
        private void @__Render__bctrl_15(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // Turns on client validation for helpers rendered after this point in the request; the
            // Save handler relies on the form's validate data through
            // $("#auth-scheme-form").valid().
            this.Html.EnableClientValidation();
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n            ");
            // SaveSuccess is nullable and null counts as false. For example, SaveSuccess null with
            // SaveMessage "x" shows an error, and SaveSuccess true shows a success even with a
            // blank message. No success flag with a blank message shows nothing.
            if (this.Model.SaveSuccess.GetValueOrDefault())
            {
                __output.Write("\n                $.Calvanex.showNewSuccess(");
                // The true argument makes the encoder wrap the text in double quotes, so it
                // arrives as one JavaScript string argument.
                __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
                __output.Write(", null, true);\n            ");
            } else if (!string.IsNullOrWhiteSpace(this.Model.SaveMessage))
            {
                __output.Write("\n                $.Calvanex.showNewError(");
                __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.SaveMessage, true));
                __output.Write(", null, true);\n            ");
            }
            // defaultAuthScheme is the blank template for a new scheme, with one empty GroupDN
            // pair. authSchemesMapping keys items by Id, which ko.mapping uses both to match items
            // and for mappedIndexOf.
            __output.Write("\n        });\n    </script>\n\n    <script type=\"text/javascript\">\n        var defaultAuthScheme = {\n            Id: " +
                    "0,\n            Name: \'\',\n            AuthProvider: \'AD\',\n            ServerName: \'\',\n            " +
                    "ServerPort: 636,\n            BaseDN: \'\',\n            Login: \'\',\n            Password: \'" +
                    "\',\n            UseSsl: true,\n            GroupDN: [{\n                Key: \'\',\n          " +
                    "      Value: \'\'\n            }]},\n            authSchemesMapping = {\n                key: fu" +
                    "nction (o) { return ko.utils.unwrapObservable(o.Id); }\n            },\n            viewModel =" +
                    " {\n                authSchemes: ko.mapping.fromJS(");
            // Written without encoding, so AuthSchemeString must already be a JavaScript array
            // literal whose items carry at least Id and Name.
            __output.Write(this.Model.AuthSchemeString);
            // addAuthScheme maps a fresh copy of the template each time, so edits from an earlier
            // dialog do not carry over. renameAuthScheme does nothing with no selection. Otherwise
            // it resets the name to the server value and points the edit form at the selected
            // object itself rather than a copy. Typing in the rename dialog therefore changes the
            // name shown in the list at once.
            __output.Write(", authSchemesMapping),\n                currentAuthScheme: ko.observable(),\n        " +
                    "        currentEditFormAuthScheme: ko.observable(ko.mapping.fromJS(defaultAuthScheme, auth" +
                    "SchemesMapping)),\n                showLdapMappingSettings: ko.observable(false),\n          " +
                    "      showLdapFilterSettings: ko.observable(false),\n                showLdapServiceSettings: " +
                    "ko.observable(false),\n                addAuthScheme: function () {\n                    thi" +
                    "s.currentEditFormAuthScheme(ko.mapping.fromJS(defaultAuthScheme, authSchemesMapping));\n\n      " +
                    "              $(\'#auth-scheme-edit-dialog\').olimpsyncformdialog({ clearValidationErrorOnClose: " +
                    "true });\n                    $(\'#auth-scheme-edit-dialog\').olimpsyncformdialog(\'open\');\n     " +
                    "           },\n                renameAuthScheme: function () {\n                    if (!this." +
                    "currentAuthScheme())\n                        return;\n\n                    viewModel.curren" +
                    "tAuthScheme().Name(\'");
            // Encoded without added quotes because the surrounding script already wraps the value
            // in single quotes.
            __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(((Calvanex.Domain.Catalogue.Entities.LdapAuthScheme)(this.Model)).Name));
            // addNewFilter appends an empty Key/Value pair and deleteExistingFilter removes the
            // pair at the given index; both act on the edit-form scheme. Each toggle flips its
            // flag and returns false, which stops the anchor's default navigation.
            __output.Write("\');\n                    this.currentEditFormAuthScheme(this.currentAuthScheme());\n\n    " +
                    "                $(\'#auth-scheme-rename-dialog\').olimpsyncformdialog({ clearValidationErro" +
                    "rOnClose: true });\n                    $(\'#auth-scheme-rename-dialog\').olimpsyncformdialog(" +
                    "\'open\');\n                },\n                addNewFilter: function() {\n                    this" +
                    ".currentEditFormAuthScheme().GroupDN.push(ko.mapping.fromJS({\n                        Key: \'\',\n" +
                    "                        Value: \'\'\n                    }));\n                },\n                " +
                    "deleteExistingFilter: function(index) {\n                    this.currentEditFormAuthScheme" +
                    "().GroupDN.splice(index, 1);\n                },\n                toggleLdapMappingCollapse: f" +
                    "unction () {\n                    $(\'.hide-elements\').removeClass(\'hide-elements\');\n          " +
                    "          this.showLdapMappingSettings(!this.showLdapMappingSettings());\n                    " +
                    "return false;\n                },\n                toggleLdapFilterCollapse: function () {\n       " +
                    "             this.showLdapFilterSettings(!this.showLdapFilterSettings());\n                    r" +
                    "eturn false;\n                },\n                toggleLdapServiceCollapse: function () {\n    " +
                    "                this.showLdapServiceSettings(!this.showLdapServiceSettings());\n              " +
                    "      return false;\n                }\n            },\n            currentAuthSchemeIndex = vie" +
                    "wModel.authSchemes.mappedIndexOf({ Id: ");
            // Written as a bare number. If no item has this Id, mappedIndexOf gives -1 and
            // authSchemes()[-1] is undefined, so no scheme is selected and currentAuthSchemeId
            // computes 0.
            __output.Write(((Calvanex.Domain.Catalogue.Entities.LdapAuthScheme)(this.Model)).Id);
            // currentAuthSchemeId feeds the hidden authSchemeId field, and its subscription below
            // submits the switch form. Picking another scheme in the select therefore reloads the
            // page for that Id.
            __output.Write("});\n    \n        viewModel.currentAuthScheme(viewModel.authSchemes()[currentAuthSc" +
                    "hemeIndex]);\n        viewModel.currentAuthSchemeId = ko.computed(function() {\n            v" +
                    "ar current = this.currentAuthScheme();\n            return current ? current.Id() : 0;\n     " +
                    "   }, viewModel);\n\n        viewModel.renameAuthSchemeClass = ko.computed(function() {\n    " +
                    "        return this.currentAuthScheme() ? \'icon icon-pencil-active\' : \'icon icon-pencil-inactive\'" +
                    ";\n        }, viewModel);\n\n        viewModel.toggleLdapMappingText = ko.computed(function() {" +
                    "\n            return this.showLdapMappingSettings() ? \'");
            // The localized Show and Hide texts are placed inside single quotes without encoding,
            // so they must not contain an apostrophe or line break.
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Hide);
            __output.Write("\' : \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Show);
            __output.Write("\';\n        }, viewModel);\n\n        viewModel.toggleLdapFilterText = ko.computed(funct" +
                    "ion() {\n            return this.showLdapFilterSettings() ? \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Hide);
            __output.Write("\' : \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Show);
            __output.Write("\';\n        }, viewModel);\n\n        viewModel.toggleLdapServiceText = ko.computed(" +
                    "function() {\n            return this.showLdapServiceSettings() ? \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Hide);
            __output.Write("\' : \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.Show);
            // Collapsed sections get block hidden-block and expanded ones get block.
            // isFilterInvalid builds a new computed per call; a pair whose Key or Value is empty
            // or only whitespace counts as invalid.
            __output.Write("\';\n        }, viewModel);\n\n        viewModel.toggleLdapServiceClass = ko.computed(" +
                    "function() {\n            return this.showLdapServiceSettings() ? \'block\' : \'block hidden-b" +
                    "lock\';\n        }, viewModel);\n\n        viewModel.toggleLdapMappingClass = ko.computed(fun" +
                    "ction() {\n            return this.showLdapMappingSettings() ? \'block\' : \'block hidden-block\';" +
                    "\n        }, viewModel);\n\n        viewModel.toggleLdapFilterClass = ko.computed(function() " +
                    "{\n            return this.showLdapFilterSettings() ? \'block\' : \'block hidden-block\';\n        }" +
                    ", viewModel);\n        viewModel.isFilterInvalid = function(context) {\n            return k" +
                    "o.computed(function() {\n                return !context.Key().trim() || !context.Value().trim" +
                    "();\n            }, viewModel);\n        }\n                \n        $(function () {\n     " +
                    "       var addNewFilterPseudoButton = $(\'#add-new-filter\'),\n                submitAuthSchemePs" +
                    "eudoButton = $(\'#submit-auth-scheme-params\');\n\n            ko.applyBindings(viewModel, $(" +
                    "\'#auth-scheme-block\')[0]);\n            viewModel.currentAuthSchemeId.subscribe(function() {\n  " +
                    "              $(\'#switch-auth-scheme-form\').submit();\n            });\n\n            if (v" +
                    "iewModel.currentAuthScheme()) {\n                viewModel.currentEditFormAuthScheme(viewMode" +
                    "l.currentAuthScheme());\n            }\n\n            submitAuthSchemePseudoButton.olimpbutt" +
                    "on();\n            submitAuthSchemePseudoButton.on(\'click\', function() {\n                var" +
                    " filters = viewModel.currentEditFormAuthScheme().GroupDN();\n                var filtersAreVali" +
                    "d = true;\n                if (filters) {\n                    $.each(filters, function(i, f" +
                    "ilter) {\n                        if (!filter.Key().trim() || !filter.Value().trim()) {\n      " +
                    "                      filtersAreValid = false;\n                            return false;\n " +
                    "                       }\n                    });\n                }\n\n                va" +
                    "r isValidForm = $(\"#auth-scheme-form\").valid();\n                if (filtersAreValid && isValidF" +
                    "orm) {\n                    var oldPass =  $(\'#encryptPass\').val();\n                    $(\'#en" +
                    "cryptPass\').val(encrypt(oldPass));\n                    $(\'#ldap-filters\').val(ko.mapping.toJS" +
                    "ON(filters));\n                    $(\'#auth-scheme-form\').submit();\n                }\n      " +
                    "      });\n\n            addNewFilterPseudoButton.olimpbutton();\n            addNewFilterPseud" +
                    "oButton.on(\'click\', function() {\n                viewModel.addNewFilter();\n            });\n  " +
                    "          $(\'#auth-scheme-edit-dialog\').olimpsyncformdialog({ title: \'");
            // Subscribing after applyBindings means only later changes fire a submit, not the
            // initial selection. On Save, the $.each scan returns false at the first bad pair to
            // stop early. The form's valid() still runs so its errors display. Only when both
            // checks pass are the password field, the filters JSON and the form submitted.
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.AuthScheme);
            __output.Write("\', width: 650 });\n            $(\'#auth-scheme-rename-dialog\').olimpsyncformdialog({ " +
                    "title: \'");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.AuthScheme);
            // Both dialogs share the same title and a width of 650; the scheme select and the
            // provider options become combobox widgets.
            __output.Write("\', width: 650 });\n            $(\'#current-auth-scheme\').combobox();\n            $(\".auth" +
                    "-provider-option-combobox\").combobox();\n        });\n    </script>\n");
        }
        
        private void @__BuildControl__bctrl_15(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_15));
        }
        
        /// <summary>
        /// Writes the Knockout row template for filter pairs, the title, the scheme chooser, both
        /// hidden dialogs and, for a saved scheme, the edit form with its Save link.
        /// </summary>
        private void @__Render__bctrl_16(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <script type=\"text/html\" id=\"filter-setting-template\">\n        <tr>\n            <td>" +
                    "\n                <div class=\"calvanex-validation-error\">\n                    <span class=\"inp" +
                    "ut-legend field-validation-valid\" data-bind=\"visible: $root.isFilterInvalid($data)\">\n        " +
                    "                ");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.FilterIsNotValid);
            __output.Write("\n                    </span>\n                </div>\n            </td>\n        </" +
                    "tr>\n        <tr>\n            <td>\n                <input class=\"filter-input\" type=\"te" +
                    "xt\" placeholder=\"");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.FilterNamePlaceholder);
            __output.Write("\" data-bind=\"value: Key\" />\n            </td>\n            <td>\n                <input " +
                    "class=\"filter-input\" type=\"text\" placeholder=\"");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.GroupDNPlaceholder);
            __output.Write("\" data-bind=\"value: Value\" />\n            </td>\n            <td class=\"delete-filter" +
                    "-button-wrapper\">\n                <a data-bind=\"click: $root.deleteExistingFilter.bind(" +
                    "$root, $index())\"\n                    class=\"icon icon-delete-active delete-filter-butt" +
                    "on\"\n                    href=\"#\"  \n                    title=\"");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.DeleteLdapFilter);
            __output.Write("\">\n                </a>\n            </td>\n        </tr>\n    </script>\n\n " +
                    "   <h1>");
            __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.AuthSchemeTitle);
            __output.Write("</h1>\n\n    <div id=\"auth-scheme-block\">\n        ");
            // A GET form, so switching schemes puts authSchemeId in the query string of the Index
            // request; the using block writes the closing form tag on dispose.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Index", "AuthScheme", FormMethod.Get, HtmlHelper.AnonymousObjectToHtmlAttributes(new { @id = "switch-auth-scheme-form", @class = "block", @autocomplete = "off" })))
            {
                // The initial value 0 is replaced by the currentAuthSchemeId binding once bindings
                // apply; the underscore in data_bind is emitted as a hyphen.
                __output.Write(this.Html.Hidden("authSchemeId", 0, new { data_bind = "value: currentAuthSchemeId" }));
                __output.Write("\n            <table class=\"form-table\">\n                <tr class=\"first la" +
                        "st\">\n                    <th><label>");
                __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.ChooseAuthScheme);
                __output.Write("</label></th>\n                    <td>\n                        <table class=\"" +
                        "inplace-wrapper\">\n                            <tr>\n                                " +
                        "<td>\n                                    <select id=\"current-auth-scheme\" data-bin" +
                        "d=\"\r\n                                        options: authSchemes,\r\n                " +
                        "                        optionsText: \'Name\',\r\n                                       " +
                        " value: currentAuthScheme\">\n                                    </select>\n      " +
                        "                          </td>\n                                <td style=\"width: " +
                        "1px;\">\n                                    <a data-bind=\"click: addAuthScheme\"\r\n       " +
                        "                                 href=\"#\" \r\n                                        cla" +
                        "ss=\"action icon icon-add\" \r\n                                        style=\"margin-left" +
                        ":10px;\" \r\n                                        title=\"");
                __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.AddAuthScheme);
                __output.Write("\">\n                                    </a>\n                                </td>\n     " +
                        "                           <td style=\"width: 1px;\">\n                                    " +
                        "<a data-bind=\"click: renameAuthScheme, attr: { \'class\': renameAuthSchemeClass }\"\r\n      " +
                        "                                  href=\"#\" \r\n                                        st" +
                        "yle=\"margin-left:10px;\" \r\n                                        title=\"");
                __output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.EditAuthScheme);
                __output.Write("\">\n                                    </a>\n                                </td>\n  " +
                        "                          </tr>\n                        </table>\n                 " +
                        "   </td>\n                </tr>\n            </table>\n        ");
            }
            // Both dialogs start hidden inline until olimpsyncformdialog opens them. Their
            // partials render with this page's model, and their bindings point at
            // currentEditFormAuthScheme.
            __output.Write("<div id =\"auth-scheme-edit-dialog\" style=\"display:none\">\n            ");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "EditAuthScheme");
            __output.Write("</div>\n\n        <div id =\"auth-scheme-rename-dialog\" style=\"display:none\">\n       " +
                    "     ");
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "RenameAuthScheme");
            __output.Write("</div>\n    ");
            // With Id 0 or less the edit form and the Save link are not written. The script's
            // lookups of #auth-scheme-form and #submit-auth-scheme-params then match nothing, and
            // their handlers do nothing.
            if (this.Model.Id > 0)
            {
                __output.Write("<div id=\"auth-scheme-manage-block\">\n            ");
                using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "Save", "AuthScheme", FormMethod.Post, HtmlHelper.AnonymousObjectToHtmlAttributes(new { @id = "auth-scheme-form", @autocomplete = "off" })))
                {
                    __output.Write("<div id=\"auth-scheme-params\">\n                    ");
                    System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "AuthSchemeForm");
                    __output.Write("</div>\n            ");
                }
                // The Save link sits outside the form and has no href; only the script's click
                // handler submits the form.
                __output.Write("</div>\n        \n        <div class=\"button-float-container\">\n            <a i" +
                        "d=\"submit-auth-scheme-params\">");
                __output.Write(PlatformShared.Save);
                __output.Write("</a>\n        </div>\n    ");
            }
            __output.Write("</div>\n    \n    ");
            this.Platform.RenderExtensions("/calvanex/auth/aes");
        }
        
        private void @__BuildControl__bctrl_16(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_16));
        }
        
        /// <summary>
        /// Order matters: the base setup runs first, then string resources, then the control tree
        /// (which sets the master and templates), then the file dependencies. ValidateInput enables
        /// request validation on request collections read after this point.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::Calvanex.ServerManagement.Views.AuthScheme.IndexPage.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance of this page type reports the same hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1000592493;
        }
    }
}

#pragma warning restore 1591
