/*
 * Renders an on-screen numeric keypad as one fixed block of styles, button markup and script, with
 * no server-side data. The user control adds the whole markup as a literal child during framework
 * initialization, so the page emits it exactly as written. The script defines a global
 * KeyboardPanelInput whose Init the hosting page must call with a jQuery-wrapped text input; until
 * then no button has a handler. After Init, digit buttons append to that input, cancel clears it,
 * correct drops its last character, and the enter button or the Enter key runs the submit
 * callback. Init adds handlers without removing earlier ones, so a second call makes each press
 * act twice.
 */
using System.Web.UI;

namespace Calvanex.Views.Shared
{
    /// <summary>
    /// Derives from the MVC view user control, so it can be rendered as a partial view; the class
    /// has no properties or model handling, and its content is the Markup constant.
    /// </summary>
    public class NumberKeyboardPanelUserControl : System.Web.Mvc.ViewUserControl
    {
        /// <summary>
        /// Each digit button's id is its digit, and the click handler passes that id to add. add
        /// appends the digit, trims, and keeps the result only if its length is within the limit:
        /// with a limit of 4, "123" becomes "1234", and a further 5 is dropped. The .zero left
        /// margin of 107px is one button width plus its right margin (87 + 20), which places 0
        /// under 8. The keypress filter passes codes up to 31 and 48–57, so '5' (53) and Backspace
        /// (8) pass while 'a' (97) is blocked. On focus, a zero-delay timeout moves the caret to
        /// the end after the browser has placed it.
        /// </summary>
        private const string Markup = @"<style type=""text/css"">
    #panel {
        width: 620px;
        margin: auto;
        overflow: hidden;
        margin-top: 25px;
    }

    #display {
        height: 87px;
        background-color: white;
        border: 2px solid #385072;
    }

    #buttons-container {
        overflow: hidden;
        margin-left: 2px;
        margin-right: 2px;
        margin-bottom: 2px;
    }

    .number-button {
        float: left;
        width: 87px;
        margin-right: 20px;
        height: 87px;
        font-size: 42px;
        margin-top: 20px;
        color: black;
        outline: none;
        cursor: pointer;
    }

    .control-button {
        float: right;
        width: 279px;
        font-size: 22px;
        height: 87px;
        margin-top: 20px;
        font-size: 22px;
        color: black;
        position: relative;
    }

    .zero {
        margin-left: 107px;
    }

    .number {
        padding-left: 15px;
        padding-right: 15px;
        font-size: 42px;
        text-align: left;
        line-height: 49px;
        height: 100%;
        width: 100%;
    }

    .number::-ms-clear {
        display: none;
    }

    #cancel-icon {
        background: url(/Content/Images/number-cancel.png) no-repeat center center;
    }

    #backspace-icon {
        background: url(/Content/Images/number-backspace.png) no-repeat center center;
    }

    #enter-icon {
        background: url(/Content/Images/number-enter.png) no-repeat center center;
    }

    .enter-number-icon {
        width: 25px;
        height: 25px;
        position: absolute;
        top: 30px;
        left: 25px;
    }

    .my-button-wrapper {
        padding: 8px;
        border-radius: 14px;
        border: solid 1px #676a6f;
        background: linear-gradient(to bottom, #ffffff 0%, #c1bfbe 42%, #000000 100%);
    }

    .text-wrapper {
        height: 100%;
        border: solid 1px #a3a8ae;
        border-radius: 10px;
        background: linear-gradient(to bottom, #e5eef5 0%, #dae5ee 50%, #f0f4f5 100%);
    }

    .wrapper-blue {
        background: linear-gradient(to bottom, #2a73af 0%, #1e6299 50%, #2b83c2 100%);
        color: white;
    }

    .control-text {
        line-height: 69px;
    }

    #padding {
        height: 20px;
    }

    #select-worker-form {
        margin: 0;
        padding: 0;
        height: 100%;
        width: 100%;
    }
</style>


<div id=""buttons-container"">
    <div id=""padding""></div>
    <button id=""1"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">1</div>
    </button>
    <button id=""2"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">2</div>
    </button>
    <button id=""3"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">3</div>
    </button>
    <button id=""cancel"" class=""control-button my-button-wrapper"">
        <div id=""cancel-icon"" class=""enter-number-icon""></div>
        <div class=""text-wrapper"">
            <span class=""control-text"">ОТМЕНА</span>
        </div>
    </button>
    <button id=""4"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">4</div>
    </button>
    <button id=""5"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">5</div>
    </button>
    <button id=""6"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">6</div>
    </button>
    <button id=""correct"" class=""control-button my-button-wrapper"">
        <div id=""backspace-icon"" class=""enter-number-icon""></div>
        <div class=""text-wrapper"">
            <span class=""control-text"">КОРРЕКТИРОВКА</span>
        </div>
    </button>
    <button id=""7"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">7</div>
    </button>
    <button id=""8"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">8</div>
    </button>
    <button id=""9"" class=""number-button my-button-wrapper"">
        <div class=""text-wrapper"">9</div>
    </button>
    <button id=""enter"" class=""control-button my-button-wrapper"">
        <div id=""enter-icon"" class=""enter-number-icon""></div>
        <div class=""text-wrapper wrapper-blue"">
            <span class=""control-text"">ВВОД</span>
        </div>
    </button>
    <button id=""0"" class=""number-button my-button-wrapper zero"">
        <div class=""text-wrapper"">0</div>
    </button>
</div>

<script>
    KeyboardPanelInput = new function () {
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

            $('#buttons-container > button.number-button')
                .click(function (e) {
                    add(e.currentTarget.id);
                });

            $(""#correct"").click(correct);
            $(""#cancel"").click(cancel);
            $(""#enter"").click(_submit);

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
        /// The constructor only records the virtual path the control answers to. Rendering content
        /// is attached later, when the framework builds the control tree.
        /// </summary>
        public NumberKeyboardPanelUserControl()
        {
            // This app-relative path starts with "~/" and is resolved against the application
            // root. It names the shared NumberKeyboardPanel view.
            AppRelativeVirtualPath = "~/Views/Shared/NumberKeyboardPanel.ascx";
        }

        /// <summary>
        /// The framework runs this while it builds the control's children, before rendering. As a
        /// result, the literal added here is present in every render of the control.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // The base call comes first, so the framework's own initialization runs before the
            // child is added. AddParsedSubObject then appends one LiteralControl whose text is
            // written out without HTML encoding. This lets the style block, the buttons and the
            // script reach the browser as live markup.
            base.FrameworkInitialize();
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl(Markup));
        }
    }
}
