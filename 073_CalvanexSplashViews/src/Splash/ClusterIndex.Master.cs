/*
 * Renders the cluster entry page as a view over SplashViewModel inside Popup.master, filling its
 * Calvanex_Head, Calvanex_Css and Calvanex_Body slots with render delegates that write straight to
 * the output. The head part sets the title, writes two meta tags and pulls in script bundles. The
 * body part renders an optional error script, banners, the header partial, the current node's
 * sections list and the footer, then a large inline script. That script manages the UI locale
 * through cookies and i18n, and binds a Knockout view model to #header that lists nodes and, on
 * selection, reloads #nodes-menu-wrapper from the chosen node over JSONP.
 */
namespace Calvanex.Splash.Views.Splash
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml.Linq;
    using Helpers;
    using Calvanex.Models;
    using Calvanex;
    using Calvanex.Configuration;
    using Calvanex.Core;
    using Calvanex.Core.Mvc;
    using Calvanex.Helpers;
    using Calvanex.I18N;
    using Calvanex.Splash;
    using Calvanex.Splash.ViewModels;
    using Calvanex.UI.Helpers;
    using Views.Shared;
    
    
    /// <summary>
    /// Also declared as an IHttpHandler that requires session state, so requests handled by this
    /// page get read-write session access.
    /// </summary>
    public class ClusterIndexPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Splash.ViewModels.SplashViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Static list of the files this page depends on, built once in the constructor and
        /// attached to every instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static object @__stringResource;
        
        private static int @__autoHandlers;
        
        [global::System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return ClusterIndexPage.@__autoHandlers;
            }
            set {
                ClusterIndexPage.@__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Only the first instance builds the dependency list; later instances skip the block
        /// because __initialized is static.
        /// </summary>
        public ClusterIndexPage() {
            this.AppRelativeVirtualPath = "~/Views/Splash/ClusterIndex.aspx";
            if ((ClusterIndexPage.@__initialized == false)) {
                // Two entries: the master and this page's own markup file.
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/Splash/ClusterIndex.aspx";
                ClusterIndexPage.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ClusterIndexPage.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Sets Popup.master and calls InitializeCulture before registering the three content
        /// templates. Each bctrl method only hooks a render delegate, so nothing is written until
        /// the master renders that slot.
        /// </summary>
        private void __BuildControlTree(ClusterIndexPage __ctrl) {
            this.MasterPageFile = "~/Views/Shared/Popup.master";
            this.InitializeCulture();
            this.AddContentTemplate("Calvanex_Head", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_8)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Css", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_9)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_Body", new global::System.Web.UI.CompiledTemplateBuilder(new global::System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_10)));
        }
        
        /// <summary>
        /// Head render: sets the page title from the shared resource, writes the distribution meta
        /// tags and renders the bundles.
        /// </summary>
        private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");



            this.Page.Title = Calvanex.I18N.Calvanex.Shared.Calvanex;

            __output.Write("<meta name=\"calvanex.distribution-id\"\tcontent=\"");
            // HtmlEncode stops quotes and angle brackets in the value from breaking out of the
            // content attribute; a null value writes nothing and leaves the attribute empty.
            __output.Write(System.Web.HttpUtility.HtmlEncode(this.Model.DistributionId));
            __output.Write("\" />\n    <meta name=\"calvanex.distribution-owner\" content=\"");
            __output.Write(System.Web.HttpUtility.HtmlEncode(this.Model.DistributionOwner));
            __output.Write("\" />\n    ");
            // Bundles render in the order listed. The inline body scripts rely on $ and $.Calvanex
            // already being defined.
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/only-jquery/js");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/browser/detect");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/valritia-webcomponents");
        }
        
        private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_8));
        }
        
        /// <summary>
        /// Css slot: the splash layout stylesheet bundle, followed by an inline rule that forces
        /// the Roboto font on .calvanex-button-text.
        /// </summary>
        private void __Render__bctrl_9(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/splash/layout/css");
            __output.Write("<style>\n        .calvanex-button-text { font-family: Roboto, Sans-serif !important; }\n    </style>\n");
        }
        
        private void __BuildControl__bctrl_9(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_9));
        }
        
        /// <summary>
        /// Body render; the order of writes here is the order of elements on the page.
        /// </summary>
        private void __Render__bctrl_10(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            
            // The error script is emitted only for a non-null, non-empty ErrorMessage, and it runs
            // on document ready.
            if (!String.IsNullOrEmpty(this.Model.ErrorMessage)) {

            
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n            $.Calvanex.showNewError(");
            // The true argument makes JavaScriptStringEncode add the surrounding double quotes, so
            // the message arrives as one escaped string literal.
            __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.ErrorMessage, true));
            __output.Write(");\n        });\n    </script>\n    ");
            
            }
            
            AdminHelpers.TryRenderSubscriptionBanner(this.Html, false);
            AdminHelpers.RenderIEBanner(this.Html, false);

            __output.Write("<calvanex-notify id=\"notify-calvanex-admin\" zIndex=\"9999\" top=\"20px\" width=\"100%\" margin=\"0 100px\"></calvanex-notify>\n    <div id=\"header\">\n        ");
            // Each hide flag passes through only when AppliesToWholeSystem is also true. For
            // example, HideChangeNodeButton true with AppliesToWholeSystem false gives
            // HideChangeNodeButton false in the header model.
            System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(this.Html, "CalvanexHeaderMain", new HeaderMainViewModel {
                    HideChangeNodeButton = (this.Model.AppliesToWholeSystem && this.Model.HideChangeNodeButton),
                    HideSystemManagementButton = (this.Model.AppliesToWholeSystem && this.Model.HideSystemManagementButton)
                });
            __output.Write("</div>\n    <div id=\"nodes-menu-wrapper\">\n        ");
            
            // The server renders the current node's sections list into #nodes-menu-wrapper;
            // selectNode later replaces it with the same action's jsonp-html output fetched from
            // another node.
            this.Html.RenderAction("SectionsList", new { format = "html" });
            
            __output.Write("</div>\n    <div id=\"foot\">\n        ");
            PlatformExtensions.RenderExtensions(((Calvanex.Core.Mvc.PlatformHelper)(this.Platform)), "/calvanex/layout/footer");
            // setActiveLocale marks en active only when the i18next cookie equals en-US; any other
            // value, including a missing cookie, marks ru active.
            __output.Write("</div>\n\n    <script>\n        function setActiveLocale() {\n            var i18next = $.Calvanex.getCookie('i18next');\n\n            var enLocale = $('#en-locale');\n            var ruLocale = $('#ru-locale');\n\n            if (i18next === '");
            __output.Write("en-US");
            // changeLocale does nothing unless the user-language cookie differs from the requested
            // locale or force is true; in that case it switches i18n, rewrites the cookie, updates
            // the marker and retranslates. refreshLanguage builds keys under the
            // Calvanex.Splash.I18N: prefix. For banners, the value is split on '|', numeric parts
            // are kept as they are and the rest are translated, so "3|Key" becomes "3 " plus the
            // translation of Key plus a space. The footer text "{0}", together with its double
            // quotes, is replaced by the value of #programm-number-id.
            __output.Write("') {\n                enLocale.addClass('active-locale');\n                ruLocale.removeClass('active-locale');\n            } else {\n                ruLocale.addClass('active-locale');\n                enLocale.removeClass('active-locale');\n            }\n        }\n\n        function changeLocale(locale, force) {\n            force = force || false;\n\n            if ($.Calvanex.getCookie($.Calvanex.defaults.calvanexUserLanguage) !== locale || force) {\n                $.i18n.setLng(locale);\n                $.Calvanex.setCookie($.Calvanex.defaults.calvanexUserLanguage, locale, 7305);\n\n                setActiveLocale();\n                refreshLanguage();\n            }\n        }\n\n        function refreshLanguage() {\n            var namespace = 'Calvanex.Splash.I18N:';\n\n            $('.refresh-language').each(function () {\n                var langKey = namespace + $(this).attr('value');\n\n                if ($(this).find('.icon-lock-button').length > 0)\n                    $(this).html('<i class=\"icon-lock-button\"></i>' + $.i18n.t(langKey));\n                else\n                    $(this).text($.i18n.t(langKey));\n                \n            });\n\n            $('.refresh-dropdown-language').each(function (index, value) {\n                var elemValue = $(value).val();\n                if (elemValue) {\n                    var langKey = namespace + elemValue;\n                    $(value).text($.i18n.t(langKey));\n                }\n            });\n\n            $('.refresh-banner-language').each(function (index, value) {\n                var elemValues = $(value).attr('value').split('|');\n                var message = '';\n\n                $(elemValues).each(function (index, value) {\n                    if (!isNaN(value))\n                        message += value + ' ';\n                    else \n                        message += $.i18n.t(namespace + value) + ' ';\n                });\n\n                $(value).text(message);\n            });\n            \n\n            var footerElem = $('#footer-id');\n            var footerLangKey = namespace + footerElem.attr('value');\n            var programVersion = $('#programm-number-id').val();\n\n            footerElem.html($.i18n.t(footerLangKey).replace(\"\\\"{0}\\\"\", programVersion));\n        }\n\n        $(function () {\n            $('.ui-locale').show();\n\n            var urlLangParam = $.Calvanex.getUrlParam('lang');\n\n            if (urlLangParam) {\n                if (urlLangParam === 'ru')\n                    changeLocale('");
            // On load, a lang URL parameter of ru or en switches to ru-RU or en-US; any other
            // value is ignored.
            __output.Write("ru-RU");
            __output.Write("');\n                else if (urlLangParam === 'en')\n                    changeLocale('");
            __output.Write("en-US");
            // After the URL parameter is handled, a stored user language that differs from the
            // i18next cookie is forced in; otherwise only the marker is refreshed. The node
            // mapping keys nodes by Id and keeps each raw object as it is.
            __output.Write("');\n            }\n\n            var calvanexUserLanguage = $.Calvanex.getCookie($.Calvanex.defaults.calvanexUserLanguage);\n            var i18next = $.Calvanex.getCookie('i18next');\n\n            if (calvanexUserLanguage != undefined && calvanexUserLanguage != i18next)\n                changeLocale(calvanexUserLanguage, true);\n            else\n                setActiveLocale();\n\n            function viewModel() {\n                var self = this,\n                    nodesMapping = {\n                        create: function (o) { return o.data; },\n                        key: function (o) { return ko.utils.unwrapObservable(o.Id); }\n                    };\n                self.nodes = ko.mapping.fromJS(");
            // Nodes and SelectedNode are written without encoding, so they must already be
            // JavaScript expressions, such as a JSON array and an object or null; getNodeName and
            // getNodeValue handle a null selection.
            __output.Write(this.Model.Nodes);
            __output.Write(", nodesMapping);\n                self.selectedNode = ko.observable(");
            __output.Write(this.Model.SelectedNode);
            __output.Write(");\n                self.DefaultNodeAlternativeName = ko.observable('");
            // Encoded without added quotes, because the literal's quotes are in the surrounding
            // text.
            __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.Model.DefaultNodeAlternativeName));
            __output.Write("');\n                self.DefaultNodeId = ko.observable('");
            // DefaultNodeId is placed inside quotes unencoded; getNodeName strips its hyphens
            // before comparing, so an Id written as ab-cd matches a node whose Id is abcd.
            __output.Write(this.Model.DefaultNodeId);
            __output.Write("');\n                self.selectNode = function (data) {\n                    $('#custom-style').remove();\n                    self.selectedNode(data);\n                    var action = '");
            // Url.Action gives the SectionsList path with format=jsonp-html; selectNode prefixes
            // it with the node's Url and appends callback=?, which makes jQuery send the json
            // request as JSONP.
            __output.Write(this.Url.Action("SectionsList", "Splash", new { format = "jsonp-html" }));
            __output.Write("&callback=?',\n                        strUrl = data.Url + action,\n                        wrapper = $('#nodes-menu-wrapper'),\n                        timeout = setTimeout(function () { $.Calvanex.showWarning('");
            // Warning text shown if the node has not answered within the 5000 ms timer; the done
            // handler clears that timer.
            __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Splash.NodeHasntRespond));
            // After a successful load, a user with no language cookie adopts the node's
            // #node-ui-locale when it differs from i18next, and refreshLanguage then retranslates
            // the new menu. linkRedirect acts only when #nodes-menu is hidden and #admin-link-btn
            // is an anchor. It drops the last character of the node Url before prefixing the href,
            // so a Url ending in / and an href starting with / join with a single slash.
            __output.Write("'); }, 5000);\n\n                    wrapper.addClass(\"cluster-menu-disabled\");\n\n                    $.ajax({\n                        dataType: \"json\",\n                        url: strUrl,\n                        global: false\n                    }).done(function (html) {\n                        clearTimeout(timeout);\n                        wrapper.html(html);\n                        wrapper.removeClass(\"cluster-menu-disabled\");\n\n                        var calvanexUserLanguage = $.Calvanex.getCookie($.Calvanex.defaults.calvanexUserLanguage);\n\n                        if (!calvanexUserLanguage) {\n                            var language = $('#node-ui-locale').val();\n                            var currentLanguage = $.Calvanex.getCookie('i18next');\n\n                            if (language !== currentLanguage) {\n                                $.i18n.setLng(language);\n                                setActiveLocale();\n                            }\n                        }\n                        refreshLanguage();\n                    }).fail(function (jqXHR, textStatus, thrownError) {\n                        var excludeErrorText = \"error\";\n                        $.Calvanex.showErrorExt(jqXHR, {}, thrownError, excludeErrorText);\n                    });\n                };\n                self.linkRedirect = function () {\n                    var link = $('#admin-link-btn');\n                    if (!$('#nodes-menu').is(\":visible\") && link.is(\"a\")) {\n                        var nodeurl = self.selectedNode() ? self.selectedNode().Url.slice(0, -1) : '';\n                        window.location.href = nodeurl + link.attr(\"href\");\n                    }\n                };\n                self.getNodeName = function (node) {\n                    if (!node)\n                        return $.i18n.t('Calvanex.Splash.I18N:' + 'UnknownNode');\n\n                    if (node.Id === self.DefaultNodeId().replace(/-/g, \"\")) {\n                        var altName = self.DefaultNodeAlternativeName();\n                        return (!altName || !altName.trim()) ? node.Text : altName;\n                    }\n                    return node.Text;\n                };\n                self.getNodeValue = function (node) {\n                    if (!node)\n                        return 'UnknownNode';\n\n                    if (node.Text === '");
            // getNodeValue returns DefaultNodeTitle only when the node text equals this localized
            // default title and no alternative name is set. Every other node gets '', which
            // refreshLanguage skips, so those labels keep their bound text.
            __output.Write(System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.Splash.DefaultNodeTitle));
            // Bindings apply only under #header; refreshLanguage runs again once the
            // Calvanex.Splash.I18N namespace has loaded.
            __output.Write("' && !self.DefaultNodeAlternativeName().trim())\n                        return 'DefaultNodeTitle';\n\n                    return '';\n                };\n            }\n\n            ko.applyBindings(new viewModel(), $('#header')[0]);\n\n            $.i18n.loadNamespace(\"Calvanex.Splash.I18N\", function () {\n                refreshLanguage();\n            });\n            $.Calvanex.captureTabKey($('.wrapper'));\n        })\n    </script>\n");
        }
        
        private void __BuildControl__bctrl_10(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_10));
        }
        
        /// <summary>
        /// Builds the tree, attaches the static dependency list, then calls Request.ValidateInput
        /// so request collections are checked for dangerous input when they are read.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(ClusterIndexPage.@__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ClusterIndexPage.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value for this type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1895616836;
        }
    }
}
