/*
 * Renders the server activation page inside the ServerManagement master page by registering one
 * content template. The template emits, in a fixed order, literal HTML and script fragments mixed
 * with localized Activation resource strings and values from the ActivationViewModel. The HTML is
 * a form table whose rows Knockout shows, hides and restyles. The script seeds a Knockout view
 * model with the model's values, defines computed observables, and applies the bindings once the
 * document is ready. The browser starts an activation by posting to ActivateByPhone or
 * ActivateByInternet, then polls GetState every two seconds until the server reports that the
 * activation is no longer in progress.
 */
namespace Calvanex.ServerManagement.Views.GenerateBinding {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.SessionState;
    using System.Web.UI;

    /// <summary>
    /// A view page typed to ActivationViewModel, so Model carries the binding key, trial flag,
    /// state, terminal limit, activation number and expiry that are written into the script. The
    /// IRequiresSessionState marker gives the handler read and write access to session state.
    /// </summary>
    public class GeneratePage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.ActivationViewModel>, IRequiresSessionState {
        /// <summary>
        /// Exposes the HttpApplication of the current request context.
        /// </summary>
        protected HttpApplication ApplicationInstance {
            get { return this.Context.ApplicationInstance; }
        }

        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws InvalidCastException if the
        /// configured profile is of another type.
        /// </summary>
        protected DefaultProfile Profile {
            get { return (DefaultProfile)this.Context.Profile; }
        }

        /// <summary>
        /// ASP.NET calls this before PreInit, which is the last point where MasterPageFile may be
        /// set, so the master page assignment in BuildControlTree is legal here. The base call runs
        /// first so the page is initialized before the tree is configured.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree() {
            // Root-relative path; the content name registered below must match a placeholder in
            // this master.
            this.MasterPageFile = "/Views/Shared/ServerManagement.master";
            // Gives the page, or an override in a base class, the chance to set the culture before
            // BuildContent reads the localized resource properties.
            this.InitializeCulture();
            // Registers the content by placeholder name. BuildContent is not run here; the
            // CompiledTemplateBuilder calls it only when the master page instantiates the template
            // into its placeholder.
            this.AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(new BuildTemplateMethod(BuildContent)));
        }

        /// <summary>
        /// Appends child controls to the container one after another, and that order is the output
        /// order. The fragments only form valid HTML and JavaScript when concatenated, so inserting
        /// or reordering a call can split a tag or a string literal.
        /// </summary>
        private void BuildContent(System.Web.UI.Control container) {
            System.Web.UI.IParserAccessor parser = ((System.Web.UI.IParserAccessor)(container));

            parser.AddParsedSubObject(new LiteralControl("\n\n    <h1>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationHeader));
            // Opens the form table; the first row shows the bindingKey observable.
            parser.AddParsedSubObject(new LiteralControl("</h1>\n\n    <div class=\"block\">\n        <table class=\"form-table\">\n            <tr class=\"first\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.BindingKey));
            // This row's class comes from activationStateClass, which yields 'last' when the
            // information fields are hidden, making this row the final visible one.
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td data-bind=\"text: bindingKey\"></td>\n            </tr>\n            <tr data-bind=\"attr: { \'class\': activationStateClass }\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationState));
            // Activation number row, visible unless the state is Exclusive.
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td data-bind=\"text: activationState\"></td>\n            </tr>\n            <tr data-bind=\"visible: informationFieldsVisible\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationNumber));
            // Expiry row, visible only when the information fields are visible and the licence is
            // a trial.
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td data-bind=\"text: activationNumber\"></td>\n            </tr>\n            <tr data-bind=\"visible: expirationFieldVisible\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.LicenseExpires));
            // Terminal limit row, shown only once activated; it displays maxTerminalsString, not
            // the raw number.
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td data-bind=\"text: licenceExpires\"></td>\n            </tr>\n            <tr data-bind=\"attr: { \'class\': maxTerminalsClass }, visible: isActivated\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.TerminalsCount));
            // Containerless ko comment blocks switch the header between ActivationType and
            // Reactivation depending on isActivated.
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td data-bind=\"text: maxTerminalsString\"></td>\n            </tr>\n            <tr data-bind=\"attr: { \'class\': activationTypeClass }, visible: activationFormVisible\">\n                <th>\n                    <!-- ko ifnot: isActivated -->\n                    "));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationType));
            parser.AddParsedSubObject(new LiteralControl("<!-- /ko -->\n                    <!-- ko if: isActivated -->\n                    "));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Reactivation));
            // Both radios share the name activation-type and bind checked to activationType, so
            // choosing one sets it to 'phone' or 'internet', and the byPhone and byInternet
            // computeds follow from that.
            parser.AddParsedSubObject(new LiteralControl("<!-- /ko -->\n                </th>\n                <td class=\"table\">\n                    <table class=\"form-table\">\n                        <tr class=\"first\">\n                            <td style=\"width: 1px;\" class=\"checkbox\">\n                                <input id=\"by-phone\" type=\"radio\" name=\"activation-type\" value=\"phone\"\r\n                                    data-bind=\"checked: activationType\" />\n                            </td>\n                            <td>\n                                <label for=\"by-phone\">"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ByEmailOrPhone));
            parser.AddParsedSubObject(new LiteralControl("</label>\n                            </td>\n                        </tr>\n                        <tr class=\"last\">\n                            <td style=\"width: 1px;\" class=\"checkbox\">\n                                <input id=\"by-internet\" type=\"radio\" name=\"activation-type\" value=\"internet\"\r\n                                    data-bind=\"checked: activationType\" />\n                            </td>\n                            <td>\n                                <label for=\"by-internet\">"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ByInternet));
            // The step rows that follow are shown only for the matching activation type.
            parser.AddParsedSubObject(new LiteralControl("</label>\n                            </td>\n                        </tr>\n                    </table>\n                </td>\n            </tr>\n            <tr data-bind=\"visible: byPhone\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Step1));
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Message1));
            // A contact mail link sits between the two localized halves of the first phone-step
            // message.
            parser.AddParsedSubObject(new LiteralControl(" <a href=\"mailto:hotline@vendor.example\">hotline@vendor.example</a>, "));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Message2));
            parser.AddParsedSubObject(new LiteralControl("</td>\n            </tr>\n            <tr data-bind=\"visible: byPhone\" class=\"last\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Step2));
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td>\n                    <div>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Message3));
            parser.AddParsedSubObject(new LiteralControl("</div>\n                    <div style=\"margin-top: 24px;\">\n                        <label>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationKey));
            // The textarea fills activationKey, which the phone activation posts as key. The
            // button id is used by the script to disable and re-enable it.
            parser.AddParsedSubObject(new LiteralControl("</label>\n                    </div>\n                    <div>\n                        <textarea data-bind=\"value: activationKey\"></textarea>\n                    </div>\n                    <div style=\"margin-top: 6px;\">\n                        <button id=\"activateByPhoneBtn\" data-bind=\"click: activate\">"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivatonText));
            parser.AddParsedSubObject(new LiteralControl("</button>\n                    </div>\n                </td>\n            </tr>\n            <tr data-bind=\"visible: byInternet\" class=\"last\">\n                <th>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Step1));
            parser.AddParsedSubObject(new LiteralControl("</th>\n                <td>\n                    <div>"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Message4));
            // The internet activation needs no key; only the button is offered.
            parser.AddParsedSubObject(new LiteralControl("</div>\n                    <div style=\"margin-top: 24px;\">\n                        <button id=\"activateByInternetBtn\" data-bind=\"click: activate\">"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivatonText));
            // Opens the inline script. Model values are written verbatim into the JavaScript, some
            // inside single quotes as strings and some bare as literals.
            parser.AddParsedSubObject(new LiteralControl("</button>\n                    </div>\n                </td>\n            </tr>\n        </table>\n    </div>\n\n    <script type=\"text/javascript\">\n        $(function() {\n            var viewModel = {\n                bindingKey: ko.observable(\'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Model.BindingKey));
            parser.AddParsedSubObject(new LiteralControl("\'),\n                isTrial: ko.observable("));
            // Boolean.ToString gives "True" or "False", so it is lowercased into a JavaScript
            // literal; for example, true becomes "True" and then true.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Model.IsTrial.ToString().ToLower()));
            parser.AddParsedSubObject(new LiteralControl("),\n                state: ko.observable(\'"));
            // The state is sent as the enum member name. The computeds compare it with names of
            // Calvanex.Core.Security.ActivationState members, so both enums must share member
            // names.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Model.ActivationState.ToString()));
            parser.AddParsedSubObject(new LiteralControl("\'),\n                maxTerminals: ko.observable("));
            // Written unquoted as a number. If the value is null, Convert.ToString yields an empty
            // string and the observable starts undefined.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Convert.ToString(this.Model.MaxTerminals)));
            parser.AddParsedSubObject(new LiteralControl("),\n                activationNumber: ko.observable("));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Convert.ToString(this.Model.ActivationNumber)));
            parser.AddParsedSubObject(new LiteralControl("),\n                licenceExpires: ko.observable(\'"));
            // Quoted and formatted by Convert.ToString, so the shown date format follows the
            // server's current culture.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Convert.ToString(this.Model.LicenceExpires)));
            // handleResult returns false while the server reports activationIsInProgress. On the
            // first finished response, intervalId is non-zero: it stops polling, hides the loader,
            // re-enables both buttons, maps json.data onto the view model and alerts success or
            // failure. After that, intervalId is 0, so a late poll response returns true without
            // alerting a second time.
            parser.AddParsedSubObject(new LiteralControl("\'),\n                activationType: ko.observable(),\n                activationKey: ko.observable(),\n                activate: function() {\n                    var intervalId = 0;\n                    var self = this;\n                    var handleResult = function(json) {\n                        if (!!json.activationIsInProgress)\n                            return false;\n\n                        if (intervalId !== 0) {\n                            clearInterval(intervalId);\n                            intervalId = 0;\n                        } else {\n                            return true;\n                        }\n\n                        $.Calvanex.hideLoader();\n                        $(\'#activateByPhoneBtn\').prop(\"disabled\", false);\n                        $(\'#activateByInternetBtn\').prop(\"disabled\", false);\n\n                        ko.mapping.fromJS(json.data, {}, self);\n\n                        if (json.success) {\n                            alert(\'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationSuccess));
            parser.AddParsedSubObject(new LiteralControl("\');\n                        } else {\n                            alert(\'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationFailed));
            // Each branch disables its own button and shows the loader before posting. The post
            // itself has no success handler; the result is learned only through the GetState
            // polling. global: false keeps jQuery's global ajax events from firing for these
            // requests.
            parser.AddParsedSubObject(new LiteralControl("\');\n                        }\n                        return true;\n                    };\n\n                    if (this.byPhone()) {\n                        $(\'#activateByPhoneBtn\').attr(\"disabled\", \"disabled\");\n\n                        $.Calvanex.showLoader();\n\n                        $.ajax({\n                            url: \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Url.Action("ActivateByPhone")));
            // The internet branch posts no data.
            parser.AddParsedSubObject(new LiteralControl("\',\n                            data: { key: this.activationKey() },\n                            type: \'POST\',\n                            global: false\n                        });\n                    } else if (this.byInternet()) {\n                        $(\'#activateByInternetBtn\').attr(\"disabled\", \"disabled\");\n\n                        $.Calvanex.showLoader();\n\n                        $.ajax({\n                            url: \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Url.Action("ActivateByInternet")));
            // Polling starts right after the post is sent and repeats every 2000 ms, with
            // handleResult deciding when to stop.
            parser.AddParsedSubObject(new LiteralControl("\',\n                            type: \'POST\',\n                            global: false\n                        });\n                    }\n\n                    intervalId = setInterval(\n                        function() {\n                            $.ajax({\n                                url: \'"));
            // The poll URL names the GenerateBinding controller and passes an area route value of
            // Admin.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    this.Url.Action("GetState", "GenerateBinding", new RouteValueDictionary(new { area = "Admin" }))));
            // A positive limit is shown as is; 0, a negative value or a missing value shows the
            // localized Unlimited text. For example, 25 shows 25 and 0 shows Unlimited.
            parser.AddParsedSubObject(new LiteralControl("\',\n                                success: handleResult,\n                                dataType: \'json\',\n                                type: \'POST\',\n                                global: false\n                            });\n                        }, 2000);\n                }\n            };\n\n            viewModel.maxTerminalsString = ko.computed(function() {\n                var users = this.maxTerminals();\n                if (users > 0)\n                    return users;\n\n                return \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.Unlimited));
            parser.AddParsedSubObject(new LiteralControl("\';\n            }, viewModel);\n\n            viewModel.isExclusive = ko.computed(function() {\n                return this.state() === \'"));
            // Enum names are emitted so the client comparisons match the state string written
            // above.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Calvanex.Core.Security.ActivationState.Exclusive.ToString()));
            parser.AddParsedSubObject(new LiteralControl("\';\n            }, viewModel);\n\n            viewModel.isActivated = ko.computed(function() {\n                return this.state() === \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Calvanex.Core.Security.ActivationState.Activated.ToString()));
            // An Exclusive state hides both the information fields and the activation form. The
            // expiry row additionally needs isTrial. activationState checks the cases in order:
            // Exclusive gives ExclusiveMode, TrialExpired gives TrialPeriodExpired, Activated
            // gives TrialPeriod or ActivationAccomplished depending on isTrial, and any other
            // state gives ActivationIsNotAccomplished.
            parser.AddParsedSubObject(new LiteralControl("\';\n            }, viewModel);\n\n            viewModel.informationFieldsVisible = ko.computed(function() {\n                var exclusive = this.isExclusive();\n\n                return !exclusive;\n            }, viewModel);\n\n            viewModel.expirationFieldVisible = ko.computed(function() {\n                var infoVisible = this.informationFieldsVisible(),\n                    isTrial = this.isTrial();\n\n                return infoVisible && isTrial;\n            }, viewModel);\n\n            viewModel.activationFormVisible = ko.computed(function() {\n                return !this.isExclusive();\n            }, viewModel);\n\n            viewModel.activationState = ko.computed(function() {\n                var state = this.state();\n                if (this.isExclusive())\n                    return \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ExclusiveMode));
            parser.AddParsedSubObject(new LiteralControl("\';\n\n                if (state === \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Calvanex.Core.Security.ActivationState.TrialExpired.ToString()));
            parser.AddParsedSubObject(new LiteralControl("\')\n                    return \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.TrialPeriodExpired));
            parser.AddParsedSubObject(new LiteralControl("\';\n\n                return state === \'"));
            // Example: with state Activated and isTrial false, the text resolves to
            // ActivationAccomplished.
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    Calvanex.Core.Security.ActivationState.Activated.ToString()));
            parser.AddParsedSubObject(new LiteralControl("\'\n                    ? (this.isTrial() ? \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.TrialPeriod));
            parser.AddParsedSubObject(new LiteralControl("\' : \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationAccomplished));
            parser.AddParsedSubObject(new LiteralControl("\')\n                    : \'"));
            parser.AddParsedSubObject(
                new System.Web.UI.LiteralControl(
                    global::Calvanex.ServerManagement.I18N.Activation.ActivationIsNotAccomplished));
            // The class computeds move 'last' onto whichever row ends the visible table, such as
            // the activation type row when no method is chosen. ko.applyBindings runs only after
            // every computed is defined, because the markup binds to them. olimpbutton is then
            // applied to every button on the page.
            parser.AddParsedSubObject(new LiteralControl("\';\n            }, viewModel);\n\n            viewModel.byPhone = ko.computed(function () { return this.activationType() === \'phone\' }, viewModel);\n\n            viewModel.byInternet = ko.computed(function () { return this.activationType() === \'internet\' }, viewModel);\n\n            viewModel.activationTypeClass = ko.computed(function () {\n                return this.byPhone() || this.byInternet() ? \'\' : \'last\';\n            }, viewModel);\n\n            viewModel.activationStateClass = ko.computed(function() {\n                return this.informationFieldsVisible() ? \'\' : \'last\';\n            }, viewModel);\n\n            viewModel.maxTerminalsClass = ko.computed(function() {\n                return !this.isExclusive() ? \'\' : \'last\';\n            }, viewModel);\n\n            ko.applyBindings(viewModel);\n\n            $(\'button\').olimpbutton();\n        });\n    </script>\n"));
        }
    }
}
