/*
 * Renders the licence activation page inside the server-management master page. The server writes
 * a hidden form table carrying Knockout data-bind attributes, then an inline script whose view
 * model is seeded from ActivationViewModel values and ActivationState constants. Knockout computed
 * properties decide which rows are visible, which row carries the 'last' class and which localized
 * state text shows. Activation either posts an entered key to ActivateByPhone or posts to
 * ActivateByInternet. Each request is followed by polling GetState every two seconds while
 * activation is in progress. The view model is then refreshed from the returned data and the user
 * is alerted to success or failure.
 */
using Calvanex.I18N;
using System.Web.Mvc;
using System.Web.UI;
using Calvanex.Core.Activation;
using Calvanex.Core.Mvc;
using Calvanex.ServerManagement.ViewModels;
using I18NText = Calvanex.I18N.Calvanex;

namespace Calvanex.ServerManagement.Views.GenerateBinding
{
    public class GeneratePage : CalvanexViewPage<ActivationViewModel>
    {
        private const string MasterPage = "/Views/Shared/ServerManagement.master";

        public GeneratePage()
        {
            AppRelativeVirtualPath = "~/Views/GenerateBinding/Generate.aspx";
        }

        /// <summary>
        /// Two templates are registered. The styles template adds a fixed LiteralControl as a
        /// child, while the content template renders through a delegate.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            MasterPageFile = MasterPage;
            InitializeCulture();
            AddContentTemplate("Calvanex_ServerManagement_Css", new CompiledTemplateBuilder(BuildStyles));
            AddContentTemplate("Calvanex_ServerManagement_Content", new CompiledTemplateBuilder(BuildContent));

            Request.ValidateInput();
        }

        private void BuildStyles(Control container)
        {
            // The hide-elements class keeps the whole form block hidden while its Knockout markup
            // is still unbound. The class is removed when the script first evaluates
            // activationTypeClass, just before ko.applyBindings runs.
            container.Controls.Add(new LiteralControl(
                "\n" +
                "    <style>\n" +
                "        .hide-elements {\n" +
                "            display: none;\n" +
                "        }\n" +
                "    </style>\n"));
        }

        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\n    <h1>");
            output.Write(I18NText.Activation.ActivatonHeader);
            output.Write("</h1>\n" +
                         "\n" +
                         "    <div class=\"block hide-elements\">\n" +
                         "        <table class=\"form-table\">\n" +
                         "            <tr class=\"first\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.BindingKey);
            // activationStateClass gives this row the 'last' class when the information rows below
            // it are hidden, so it is styled as the final visible row.
            output.Write("</th>\n" +
                         "                <td data-bind=\"text: bindingKey\"></td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"attr: { 'class': activationStateClass }\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.ActivationState);
            // Shown only while informationFieldsVisible is true, that is, activated and not
            // exclusive.
            output.Write("</th>\n" +
                         "                <td data-bind=\"text: activationState\"></td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"visible: informationFieldsVisible\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.ActivationNumber);
            // The expiry row additionally needs isTrial, so it shows only for an activated trial
            // licence.
            output.Write("</th>\n" +
                         "                <td data-bind=\"text: activationNumber\"></td>\n" +
                         "            </tr>\n" +
                         "\t\t\t<tr data-bind=\"visible: expirationFieldVisible\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.LicenceExpires);
            // Visible only when activated. maxUsersClass marks it 'last' in exclusive mode. Its
            // text comes from maxUsersString, not from the raw maxUsers value.
            output.Write("</th>\n" +
                         "                <td data-bind=\"text: licenceExpires\"></td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"attr: { 'class': maxUsersClass }, visible: isActivated\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.UsersCount);
            // Hidden in exclusive mode. The Knockout containerless if/ifnot comments switch the
            // header between the ActivationType and Reactivation texts depending on isActivated.
            output.Write("</th>\n" +
                         "                <td data-bind=\"text: maxUsersString\"></td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"attr: { 'class': activationTypeClass }, visible: activationFormVisible\">\n" +
                         "                <th>\n" +
                         "                    <!-- ko ifnot: isActivated -->\n" +
                         "                    ");
            output.Write(I18NText.Activation.ActivationType);
            output.Write("<!-- /ko -->\n" +
                         "                    <!-- ko if: isActivated -->\n" +
                         "                    ");
            output.Write(I18NText.Activation.Reactivation);
            // Both radios write their value, 'phone' or 'internet', into activationType through
            // the checked binding. The first radio also binds click to byPhoneClick. It focuses
            // the key textarea and returns true, which lets Knockout allow the default click so
            // the radio still becomes checked.
            output.Write("<!-- /ko -->\n" +
                         "                </th>\n" +
                         "                <td class=\"table\">\n" +
                         "                    <table class=\"form-table\">\n" +
                         "                        <tr class=\"first\">\n" +
                         "                            <td style=\"width: 1px;\" class=\"checkbox\">\n" +
                         "                                <input id=\"by-phone\" type=\"radio\" name=\"activation-type\" value=\"phone\"\r\n" +
                         "                                    data-bind=\"checked: activationType, click: byPhoneClick\" />\n" +
                         "                            </td>\n" +
                         "                            <td>\n" +
                         "                                <label for=\"by-phone\">");
            output.Write(I18NText.Activation.ByEmail);
            output.Write("</label>\n" +
                         "                            </td>\n" +
                         "                        </tr>\n" +
                         "                        <tr class=\"last\">\n" +
                         "                            <td style=\"width: 1px;\" class=\"checkbox\">\n" +
                         "                                <input id=\"by-internet\" type=\"radio\" name=\"activation-type\" value=\"internet\"\r\n" +
                         "                                    data-bind=\"checked: activationType\" />\n" +
                         "                            </td>\n" +
                         "                            <td>\n" +
                         "                                <label for=\"by-internet\">");
            output.Write(I18NText.Activation.ByInternet);
            output.Write("</label>\n" +
                         "                            </td>\n" +
                         "                        </tr>\n" +
                         "                    </table>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"visible: byPhone\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.Step1);
            output.Write("</th>\n" +
                         "                <td>");
            output.Write(I18NText.Activation.Message1);
            output.Write(" <a href=\"mailto:hotline@vendor.example\">hotline@vendor.example</a></td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"visible: byPhone\" class=\"last\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.Step2);
            output.Write("</th>\n" +
                         "                <td>\n" +
                         "                    <div>");
            output.Write(I18NText.Activation.Message3);
            output.Write("</div>\n" +
                         "                    <div style=\"margin-top: 24px;\">\n" +
                         "                        <label>");
            output.Write(I18NText.Activation.ActivationKey);
            // The textarea's value binding fills activationKey, which activate sends as the key
            // parameter.
            output.Write("</label>\n" +
                         "                    </div>\n" +
                         "                    <div>\n" +
                         "                        <textarea id=\"by-phone-textarea\" data-bind=\"value: activationKey\"></textarea>\n" +
                         "                    </div>\n" +
                         "                    <div style=\"margin-top: 6px;\">\n" +
                         "                        <button id=\"activateByPhoneBtn\" data-bind=\"click: activate\">");
            output.Write(I18NText.Activation.ActivatonText);
            // Both buttons bind click to the same activate function, which chooses its request by
            // checking byPhone and then byInternet.
            output.Write("</button>\n" +
                         "                    </div>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "            <tr data-bind=\"visible: byInternet\" class=\"last\">\n" +
                         "                <th>");
            output.Write(I18NText.Activation.Step1);
            output.Write("</th>\n" +
                         "                <td>\n" +
                         "                    <div>");
            output.Write(I18NText.Activation.Message4);
            output.Write("</div>\n" +
                         "                    <div style=\"margin-top: 24px;\">\n" +
                         "                        <button id=\"activateByInternetBtn\" data-bind=\"click: activate\">");
            output.Write(I18NText.Activation.ActivatonText);
            output.Write("</button>\n" +
                         "                    </div>\n" +
                         "                </td>\n" +
                         "            </tr>\n" +
                         "        </table>\n" +
                         "    </div>\n" +
                         "\n");

            // The script is written after the markup, and it also waits for DOM ready before
            // building the view model and applying bindings.
            RenderScript(output);
        }

        private void RenderScript(HtmlTextWriter output)
        {
            // checkState posts to GetState of the GenerateBinding controller in the Admin area and
            // hands the JSON to the callback. If the request fails, it schedules itself again two
            // seconds later, so it keeps retrying until one request succeeds. checkStateAfter2Sec
            // is the 2000 ms delay used for every poll.
            output.Write("    <script type=\"text/javascript\">\n" +
                         "        function checkState(success_callback) {\n" +
                         "            $.ajax({\n" +
                         "                url: '");
            output.Write(Url.Action("GetState", "GenerateBinding", new { area = "Admin" }));
            output.Write("',\n" +
                         "                success: success_callback,\n" +
                         "                dataType: 'json',\n" +
                         "                type: 'POST',\n" +
                         "                global: false\n" +
                         "            }).fail(function () {\n" +
                         "                checkStateAfter2Sec(success_callback);\n" +
                         "            });\n" +
                         "        }\n" +
                         "\n" +
                         "        function checkStateAfter2Sec(success_callback) {\n" +
                         "            setTimeout(function () {\n" +
                         "                checkState(success_callback);\n" +
                         "            }, 2000);\n" +
                         "        }\n" +
                         "\n" +
                         "        function byPhoneClick() {\n" +
                         "            $('#by-phone-textarea').focus();\n" +
                         "\n" +
                         "            return true;\n" +
                         "        }\n" +
                         "\n" +
                         "        $(function () {\n" +
                         "            var viewModel = {\n" +
                         "                bindingKey: ko.observable('");
            // Model values are written straight into the script text. BindingKey, ActivationState
            // and LicenceExpires go inside quotes, while MaxUsers and ActivationNumber go in bare.
            // IsTrial.ToString() yields True or False, which is lowercased into the JavaScript
            // literal true or false.
            output.Write(Model.BindingKey);
            output.Write("'),\n" +
                         "                isTrial: ko.observable(");
            output.Write(Model.IsTrial.ToString().ToLower());
            output.Write("),\n" +
                         "                state: ko.observable('");
            output.Write(Model.ActivationState);
            output.Write("'),\n" +
                         "                maxUsers: ko.observable(");
            output.Write(Model.MaxUsers);
            output.Write("),\n" +
                         "                activationNumber: ko.observable(");
            output.Write(Model.ActivationNumber);
            output.Write("),\n" +
                         "                licenceExpires: ko.observable('");
            output.Write(Model.LicenceExpires);
            // activationType and activationKey start empty, so no key rows show until a radio is
            // chosen. Inside activate, self is the view model. handle_result is the polling
            // callback: while json.activationIsInProgress is true it schedules another check and
            // returns. Otherwise it hides the loader, re-enables both buttons, and copies
            // json.data onto the view model with ko.mapping.fromJS, which updates observables such
            // as state. After that mapping, the state comparison decides which alert is shown.
            output.Write("'),\n" +
                         "                activationType: ko.observable(),\n" +
                         "                activationKey: ko.observable(),\n" +
                         "                activate: function () {\n" +
                         "                    var self = this;\n" +
                         "\n" +
                         "                    var handle_result = function (json) {\n" +
                         "                        if (json.activationIsInProgress === true) {\n" +
                         "                            checkStateAfter2Sec(handle_result);\n" +
                         "                            return false;\n" +
                         "                        }\n" +
                         "\n" +
                         "                        $.Calvanex.hideLoader();\n" +
                         "\n" +
                         "                        $('#activateByPhoneBtn').prop(\"disabled\", false);\n" +
                         "                        $('#activateByInternetBtn').prop(\"disabled\", false);\n" +
                         "\n" +
                         "                        ko.mapping.fromJS(json.data, {}, self);\n" +
                         "\n" +
                         "                        if (self.state() === '");
            output.Write(ActivationState.Activated);
            // The constant is written as text, so the comparison is against the string form of
            // ActivationState.Activated. On success, activationType is cleared, which hides the
            // key rows again.
            output.Write("') {\n" +
                         "                            self.activationType(null);\n" +
                         "                            alert('");
            output.Write(I18NText.Activation.ActivationSuccess);
            output.Write("');\n" +
                         "                        } else {\n" +
                         "                            alert('");
            output.Write(I18NText.Activation.ActivationFailed1);
            output.Write("');\n" +
                         "                        }\n" +
                         "\n" +
                         "                        return true;\n" +
                         "                    };\n" +
                         "\n" +
                         "                    var checkResult = function (data) {\n" +
                         "                        if (data && data.InvalidKey === true) {\n" +
                         "                            $.Calvanex.hideLoader();\n" +
                         "\n" +
                         "                            if (data.ErrorMessage)\n" +
                         "                                alert(data.ErrorMessage);\n" +
                         "                            else\n" +
                         "                                alert('");
            output.Write(I18NText.Activation.InvalidKey);
            // checkResult checks the first response. When data.InvalidKey is true, it hides the
            // loader and alerts the server's ErrorMessage, or the localized InvalidKey text if
            // there is none. It then re-enables only the phone button and returns false, so no
            // polling starts. Any other response, including empty data, returns true.
            output.Write("');\n" +
                         "\n" +
                         "                            $('#activateByPhoneBtn').prop(\"disabled\", false);\n" +
                         "\n" +
                         "                            return false\n" +
                         "                        }\n" +
                         "\n" +
                         "                        return true;\n" +
                         "                    }\n" +
                         "\n" +
                         "                    if (this.byPhone()) {\n" +
                         "                        $('#activateByPhoneBtn').attr(\"disabled\", \"disabled\");\n" +
                         "\n" +
                         "                        $.Calvanex.showLoader();\n" +
                         "\n" +
                         "                        $.ajax({\n" +
                         "                            url: '");
            output.Write(Url.Action("ActivateByPhone"));
            // Phone branch: the button is disabled, the loader is shown and the entered key is
            // posted. A valid response, or any failed request, starts polling through
            // handle_result after two seconds. If neither radio is chosen, activate sends nothing.
            output.Write("',\n" +
                         "                            data: { key: this.activationKey() },\n" +
                         "                            success: function (data) {\n" +
                         "                                if (checkResult(data)) \n" +
                         "                                    checkStateAfter2Sec(handle_result);\n" +
                         "                            },\n" +
                         "                            type: 'POST',\n" +
                         "                            global: false\n" +
                         "                        }).fail(function() {\n" +
                         "                            checkStateAfter2Sec(handle_result);\n" +
                         "                        });\n" +
                         "                    } else if (this.byInternet()) {\n" +
                         "                        $('#activateByInternetBtn').attr(\"disabled\", \"disabled\");\n" +
                         "\n" +
                         "                        $.Calvanex.showLoader();\n" +
                         "\n" +
                         "                        $.ajax({\n" +
                         "                            url: '");
            output.Write(Url.Action("ActivateByInternet"));
            // Internet branch: same flow, but it posts no data. An invalid-key response re-enables
            // only the phone button, so this button stays disabled.
            output.Write("',\n" +
                         "                            type: 'POST',\n" +
                         "                            global: false,\n" +
                         "                            success: function (data) {\n" +
                         "                                if (checkResult(data))\n" +
                         "                                    checkStateAfter2Sec(handle_result);\n" +
                         "                            }\n" +
                         "                        }).fail(function () {\n" +
                         "                            checkStateAfter2Sec(handle_result);\n" +
                         "                        });\n" +
                         "\n" +
                         "                    }\n" +
                         "                }\n" +
                         "            };\n" +
                         "\n" +
                         "            viewModel.maxUsersString = ko.computed(function () {\n" +
                         "                var users = this.maxUsers();\n" +
                         "                if (users > 0)\n" +
                         "                    return users;\n" +
                         "\n" +
                         "                return '");
            output.Write(I18NText.Activation.NotLimited);
            // maxUsersString returns the number when it is above zero, otherwise the NotLimited
            // text. For example, maxUsers 25 shows 25, while 0 shows NotLimited.
            output.Write("';\n" +
                         "            }, viewModel);\n" +
                         "\n" +
                         "            viewModel.isExclusive = ko.computed(function() { return this.state() == '");
            output.Write(ActivationState.Exclusive);
            output.Write("' }, viewModel);\n" +
                         "            viewModel.isActivated = ko.computed(function () { return this.state() == '");
            output.Write(ActivationState.Activated);
            // isExclusive and isActivated compare state with the text form of the matching
            // ActivationState values. informationFieldsVisible requires activated and not
            // exclusive, and expirationFieldVisible further requires isTrial. For example, state
            // Activated with isTrial true shows the number, expiry and users rows.
            output.Write("' }, viewModel);\n" +
                         "            viewModel.informationFieldsVisible = ko.computed(function() {\n" +
                         "                var activated = this.isActivated(),\n" +
                         "                    exclusive = this.isExclusive();\n" +
                         "\n" +
                         "                return activated && !exclusive;\n" +
                         "            }, viewModel);\n" +
                         "            viewModel.expirationFieldVisible = ko.computed(function() {\n" +
                         "                var infoVisible = this.informationFieldsVisible(),\n" +
                         "                    isTrial = this.isTrial();\n" +
                         "\n" +
                         "                return infoVisible && isTrial;\n" +
                         "            }, viewModel);\n" +
                         "            viewModel.activationFormVisible = ko.computed(function() { return !this.isExclusive() }, viewModel);\n" +
                         "            viewModel.activationState = ko.computed(function() {\n" +
                         "                var state = this.state();\n" +
                         "                if (this.isExclusive())\n" +
                         "                    return '");
            output.Write(I18NText.Activation.ExclusiveMode);
            // activationState checks exclusive mode first, then Expired, then Activated, where it
            // picks Trial or ActivationCompleted by isTrial. Any other state shows
            // ActivationFailed2. For example, Activated with isTrial false displays
            // ActivationCompleted.
            output.Write("';\n" +
                         "\n" +
                         "                if (state === '");
            output.Write(ActivationState.Expired);
            output.Write("')\n" +
                         "                    return '");
            output.Write(I18NText.Activation.Expired);
            output.Write("';\n" +
                         "\n" +
                         "                return state === '");
            output.Write(ActivationState.Activated);
            output.Write("'\n" +
                         "                    ? (this.isTrial() ? '");
            output.Write(I18NText.Activation.Trial);
            output.Write("' : '");
            output.Write(I18NText.Activation.ActivationCompleted);
            output.Write("')\n" +
                         "                    : '");
            output.Write(I18NText.Activation.ActivationFailed2);
            // byPhone and byInternet are exact comparisons with the radio values.
            // activationTypeClass removes hide-elements from the page on every evaluation and
            // returns 'last' while no type is chosen, when that row ends the table.
            // activationStateClass and maxUsersClass return 'last' when informationFieldsVisible
            // is false or the mode is exclusive, respectively. ko.applyBindings binds the view
            // model to the whole document, and then every button on the page gets the button
            // plugin.
            output.Write("';\n" +
                         "            }, viewModel);\n" +
                         "            viewModel.byPhone = ko.computed(function () { return this.activationType() === 'phone' }, viewModel);\n" +
                         "            viewModel.byInternet = ko.computed(function () { return this.activationType() === 'internet' }, viewModel);\n" +
                         "            viewModel.activationTypeClass = ko.computed(function () {\n" +
                         "                $('.hide-elements').removeClass('hide-elements');\n" +
                         "                return this.byPhone() || this.byInternet() ? '' : 'last';\n" +
                         "            }, viewModel);\n" +
                         "            viewModel.activationStateClass = ko.computed(function () {\n" +
                         "                return this.informationFieldsVisible() ? '' : 'last';\n" +
                         "            }, viewModel);\n" +
                         "            viewModel.maxUsersClass = ko.computed(function() { return !this.isExclusive() ? '' : 'last'; }, viewModel);\n" +
                         "\n" +
                         "            ko.applyBindings(viewModel);\n" +
                         "\n" +
                         "            $('button').olimpbutton();\n" +
                         "        });\n" +
                         "    </script>\n");
        }
    }
}
