/*
 * Renders a touch-oriented numeric keypad for narrow screens, built the same way as the desktop
 * keypad: the user control adds one literal holding styles, buttons and a script. All styles sit
 * inside a media query for widths up to 991px, so on wider screens the markup still renders but
 * none of these rules apply. Several rules also restyle page elements outside the keypad, such as
 * the panel, the PIN form, the content footer and the content table. The script defines a global
 * MobileKeyboardPanelInput whose Init takes the same arguments as the desktop one and binds only
 * ids ending in -mobile. If both keypads are initialised, each binds its own document-level Enter
 * handler, so one Enter press runs both submit callbacks.
 */
using System.Web.UI;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// Like the desktop control, this is an MVC view user control with no properties or model
    /// handling; its content is the Markup constant.
    /// </summary>
    public class NumberKeyboardPanelMobileVersionUserControl : System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Digit buttons carry their digit in the value attribute, and the click handler reads
        /// e.currentTarget.value instead of the id. Rules prefixed with #mobile-number-keyboard
        /// take effect only when the host wraps this markup in an element with that id, since the
        /// markup has none. Digit buttons are calc(24px + 12vw) square, so on a 400px-wide viewport
        /// they are 24 + 48 = 72px. A later #panel rule sets margin-top to 0, but
        /// "#pin-edit-dialog-error + #panel" has two ids and wins, giving 10px when the panel
        /// directly follows the error element. Add, correct, cancel and the key filter behave as on
        /// the desktop keypad.
        /// </summary>
        private const string Markup = @"<style type=""text/css"">

@media only screen and (max-width: 991px) {

    #display-mobile {
        height: 87px;
        background-color: white;
        border: 2px solid #385072;
    }

    #buttons-container-mobile {
        display: flex;
        flex-direction: column;
        align-items: center;
        overflow: hidden;
        margin-left: 2px;
        margin-right: 2px;
        margin-bottom: 2px;
    }

    #mobile-number-keyboard .number-button {
        float: left;
        font-size: 40px;
        color: black;
        outline: none;
        cursor: pointer;
        margin: 5px;
        width: calc(24px + 12vw);
        height: calc(24px + 12vw);
    }

    #mobile-number-keyboard .control-button {
        float: right;
        width: 100%;
        font-size: 22px;
        height: 59px;
        margin-top: 0px;
        font-size: 22px;
        color: black;
        position: relative;
        margin-bottom: 10px;
    }
    
    #mobile-number-keyboard .zero {
        margin-left: 107px;
        margin-right: 107px;
    }

    #mobile-number-keyboard .number {
        padding-left: 0px;
        padding-right: 0px;
        font-size: 42px;
        text-align: left;
        line-height: 49px;
        height: 100%;
        width: 100%;
    }

    #mobile-number-keyboard .number::-ms-clear {
        display: none;
    }

    #cancel-icon-mobile {
        background: url(/Content/Images/number-cancel.png) no-repeat center center;
    }

    #backspace-icon-mobile {
        background: url(/Content/Images/number-backspace.png) no-repeat center center;
    }

    #enter-icon-mobile {
        background: url(/Content/Images/number-enter.png) no-repeat center center;
    }

    #mobile-number-keyboard .enter-number-icon {
        width: 25px;
        height: 25px;
        position: absolute;
        top: 17px;
        left: 22px;
    }

    #mobile-number-keyboard .my-button-wrapper {
        padding: 7px;
        border-radius: 10px;
        border: solid 1px #676a6f;
        background: linear-gradient(to bottom, #ffffff 0%, #c1bfbe 42%, #000000 100%);
    }

    #mobile-number-keyboard .text-wrapper {
        height: 100%;
        border: solid 1px #a3a8ae;
        border-radius: 10px;
        background: linear-gradient(to bottom, #e5eef5 0%, #dae5ee 50%, #f0f4f5 100%);
        display: flex;
        justify-content: center;
        align-items: center;
    }

    #mobile-number-keyboard .wrapper-blue {
        background: linear-gradient(to bottom, #2a73af 0%, #1e6299 50%, #2b83c2 100%);
        color: white;
    }

    #mobile-number-keyboard .control-text {
        line-height: 69px;
    }

    #padding-mobile {
        height: 20px;
    }

    #select-worker-form-mobile {
        margin: 0;
        padding: 0;
        height: 100%;
        width: 100%;
    }

    #controls-mobile {
        display: flex;
        flex-direction: column;
        width: 100%;
        align-items: center;
        padding: 30px 15px 20px 15px;
    }

    #panel {
        width: 100%;
    }

    #pin-edit-dialog-error + #panel {
        margin-top: 10px;
    }

    #pin-edit-dialog-error{
        margin-top: 14px;
        margin-bottom: 0px;
        font-size: 24px;
    }

    #numbers-mobile {
        display: flex;
        flex-direction: row;
        flex-wrap: wrap;
        justify-content: center;
        padding-right: 25px;
        padding-left: 25px;
        padding-top: 20px;
    }

    #content {
        padding: 0px;
        margin: 0px;
    }

    #pin-form {
        padding-right: 14px;
        padding-left: 14px;
    }

    #pin-form input {
        font-size: 40px;
    }

    .dialog-title {
        margin-bottom: 20px;
        font-size: 26px;
    }

    .content-footer {
        display:none;
    }

    .global-container {
        margin-left: 16px;
        margin-right: 16px;
    }

    #briefing-content {
        margin-bottom: 20px;
    }

    #content-table {
        display: block;
    }

    .content-row {
        display: block;
    }

    #container {
        display: block;
    }

    #pin-edit-dialog {
        display: block;
    }

    #panel {
        margin-top: 0px;
        padding-top: 31px;
    }

    #enter-mobile span.control-text {
        color: #fff;
    }

    .briefing-button-text {
        font-size: 12px;
        color: #343233;
        font-family: Arial;
    }
}
</style>

<div id=""buttons-container-mobile"">
    <div id=""numbers-mobile"">
        <button value=""1"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">1</div>
        </button>
        <button value=""2"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">2</div>
        </button>
        <button value=""3"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">3</div>
        </button>
        <button value=""4"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">4</div>
        </button>
        <button value=""5"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">5</div>
        </button>
        <button value=""6"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">6</div>
        </button>
        <button value=""7"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">7</div>
        </button>
        <button value=""8"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">8</div>
        </button>
        <button value=""9"" class=""number-button my-button-wrapper"">
            <div class=""text-wrapper"">9</div>
        </button>
        <button value=""0"" class=""number-button my-button-wrapper zero"">
            <div class=""text-wrapper"">0</div>
        </button>
    </div>
    <div id=""controls-mobile"">
        <button id=""cancel-mobile"" class=""control-button my-button-wrapper"">
            <div id=""cancel-icon-mobile"" class=""enter-number-icon""></div>
            <div class=""text-wrapper"">
                <span class=""control-text"">ОТМЕНА</span>
            </div>
        </button>
        <button id=""correct-mobile"" class=""control-button my-button-wrapper"">
            <div class=""text-wrapper"">
                <div id=""backspace-icon-mobile"" class=""enter-number-icon""></div>
                <span class=""control-text"">КОРРЕКТИРОВКА</span>
            </div>
        </button>
        <button id=""enter-mobile"" class=""control-button my-button-wrapper"">
            <div id=""enter-icon-mobile"" class=""enter-number-icon""></div>
            <div class=""text-wrapper wrapper-blue"">
                <span class=""control-text"">ВВОД</span>
            </div>
        </button>
    </div>
</div>

<script>
    MobileKeyboardPanelInput = new function () {
        var self = this,
            _numberInputField,
            _maxNumberLength = 30,
            _afterCorrectFunc = null,
            _afterClearFunc = null,
            _submited = false,
            _submit = function () {
                var form = _numberInputField.closest('form');
                form.submit();
            };
        self.Init = function (numberInputField, maxNumberLength, submit, afterCorrectFunc, afterClearFunc) {
            _numberInputField = numberInputField;
            _maxNumberLength = maxNumberLength;
            _afterCorrectFunc = afterCorrectFunc;
            _afterClearFunc = afterClearFunc;
            if (typeof submit === ""function"")
                _submit = submit;

            $(document).keydown(function (e) {
                if (e.which === 13) {
                    e.preventDefault()
                    _submit();
                }
            });

            _numberInputField
                .attr(""maxlength"", maxNumberLength)
                .focus(function () {
                    setTimeout((function (el) {
                        var strLength = el.value.length;
                        return function () {
                            if (el.setSelectionRange !== undefined) {
                                el.setSelectionRange(strLength, strLength);
                            } else {
                                $(el).val(el.value);
                            }
                        }
                    }(this)), 0);
                });

            _numberInputField.keypress(function (evt) {
                var charCode = (evt.which) ? evt.which : evt.keyCode
                if (charCode > 31 && (charCode < 48 || charCode > 57))
                    return false;
                return true;
            });

            _numberInputField.focus();

            $('#numbers-mobile > button.number-button')
                .click(function (e) {
                    add(e.currentTarget.value);
                });

            $(""#correct-mobile"").click(correct);
            $(""#cancel-mobile"").click(cancel);
            $(""#enter-mobile"").click(_submit);

            function cancel() {
                _numberInputField.val('');
                if (_afterClearFunc)
                    _afterClearFunc();
            }

            function correct() {
                _numberInputField.val(_numberInputField.val().slice(0, -1));
                if (_afterCorrectFunc)
                    _afterCorrectFunc();
            }

            function add(number) {
                if (_submited) return;

                var val = (_numberInputField.val() + number).trim();

                if (val.length <= _maxNumberLength) {
                    _numberInputField.val(val);
                }
            }
        }
    }
</script>";

        /// <summary>
        /// The constructor only sets the virtual path. The keypad content is attached later, in
        /// FrameworkInitialize.
        /// </summary>
        public NumberKeyboardPanelMobileVersionUserControl()
        {
            // Points at the mobile .ascx in the shared views folder. This keeps the path distinct
            // from the desktop keypad's path, so the two controls report different paths.
            AppRelativeVirtualPath = "~/Views/Shared/NumberKeyboardPanelMobileVersion.ascx";
        }

        /// <summary>
        /// Runs while the framework builds the control tree, ahead of rendering. This ensures the
        /// keypad markup is part of the control whenever it is rendered as a partial.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Base initialization runs first. One LiteralControl carrying the whole Markup
            // constant is then appended, and its text is written out unencoded so the media query,
            // buttons and script arrive as live markup. Each render emits all of it again.
            // Rendering the control twice on one page therefore duplicates every -mobile id, and
            // the second script replaces the global MobileKeyboardPanelInput with a fresh object
            // whose Init has not yet been called.
            base.FrameworkInitialize();
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl(Markup));
        }
    }
}
