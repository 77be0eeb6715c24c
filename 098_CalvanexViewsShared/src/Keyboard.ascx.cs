/*
 * Renders a fixed on-screen keyboard as a single block of HTML that is built into this MVC user
 * control's child controls. The keyboard has two layouts: a letters layout whose keys carry
 * Russian and sometimes English values, and a second wrapper marked keyboard-wrapper-disable that
 * holds digits and punctuation. Each key is a div whose data-kb-class attribute names its kind
 * (letters, numbers, chars, system or stub) and whose value or data-kb-subclass says what it does.
 * The framework calls FrameworkInitialize when an instance is set up, and that call adds the
 * markup through __BuildControlTree. The control emits markup only and attaches no behavior to the
 * keys.
 */
using System;
using System.Web;
using System.Data.SqlTypes;
using System.Web.Configuration;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Calvanex.Views.Shared {
    /// <summary>
    /// A user control with no server-side logic of its own. Its output is whatever
    /// __BuildControlTree adds, and it is bound to the ~/Views/Shared/Keyboard.ascx path set in the
    /// constructor.
    /// </summary>
    public class KeyboardUserControl : System.Web.Mvc.ViewUserControl {
        /// <summary>
        /// Static, so it is shared by every instance in the application domain. It is set to true
        /// the first time any instance is constructed and is never reset. Nothing else in the class
        /// reads it.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Static, and passed to SetStringResourcePointer together with a maximum offset of 0
        /// during FrameworkInitialize.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// every other instance.
        /// </summary>
        private static int __autoHandlers;

        /// <summary>
        /// Setting AppRelativeVirtualPath ties the instance to its .ascx location. The control uses
        /// that path to resolve app-relative ("~/") paths and to identify itself. The guarded block
        /// runs its body only once per application domain, because __initialized is static.
        /// </summary>
        public KeyboardUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/Keyboard.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }

        /// <summary>
        /// Overrides the base property with get and set methods that work on the shared static
        /// field instead of per-instance state, so assigning it on one instance changes it for all
        /// of them.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        /// <summary>
        /// Looks up the application object through the current request context on every access, so
        /// it needs a live HttpContext and returns nothing cached.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// The cast is a direct cast, not an "as" cast. If the configured profile is not a
        /// DefaultProfile or a type derived from it, reading this property throws
        /// InvalidCastException. A null Context.Profile passes through as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Adds the whole keyboard as one LiteralControl child of __ctrl, which is the instance
        /// itself when FrameworkInitialize calls it. A LiteralControl writes its text to the
        /// response without HTML-encoding it. Any quote, ampersand or angle bracket in a key value
        /// must therefore already be written as an HTML entity in the string. The literal's content
        /// is fixed, so every request gets identical markup.
        /// </summary>
        private void __BuildControlTree(KeyboardUserControl __ctrl) {
            // AddParsedSubObject comes from the IParserAccessor interface, so the control has to
            // be reached through that interface to append a parsed child.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The outer div#keyboard holds an empty keyboard-shortcut container, then two
            // keyboard-wrapper blocks of five rows each. The first wrapper holds letters: keys
            // with both data-kb-val-ru and data-kb-val-en have a value in both languages, and keys
            // with only data-kb-val-ru have none for English. The second wrapper replaces the
            // letters with symbols and fills the gaps with data-kb-class="stub" cells styled as
            // disabled. Function keys carry no value, only data-kb-subclass, such as shift, lang,
            // enter or navigate-left. The symbols-toggle label differs between the two wrappers so
            // the key shows which layout it switches to.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<div id=\"keyboard\" class=\"keyboard\">\n    <div class=\"keyboard-shortcut-wrapper\">\n   " +
                        "     <div class=\"keyboard-shortcut\"></div>\n    </div>\n    <div class=\"keyboard-wra" +
                        "pper\">\n\t    <div class=\"keyboard-row row-1\">\n\t        <div class=\"kb-button\" data-" +
                        "kb-class=\"letters\" data-kb-val-ru=\"ё\"></div>\n\t        <div class=\"kb-button\" dat" +
                        "a-kb-class=\"numbers\" data-kb-val=\"1\"></div>\n\t        <div class=\"kb-button\" data-" +
                        "kb-class=\"numbers\" data-kb-val=\"2\"></div>\n\t        <div class=\"kb-button\" data-k" +
                        "b-class=\"numbers\" data-kb-val=\"3\"></div>\n\t        <div class=\"kb-button\" data-kb" +
                        "-class=\"numbers\" data-kb-val=\"4\"></div>\n\t        <div class=\"kb-button\" data-kb-" +
                        "class=\"numbers\" data-kb-val=\"5\"></div>\n\t        <div class=\"kb-button\" data-kb-c" +
                        "lass=\"numbers\" data-kb-val=\"6\"></div>\n\t        <div class=\"kb-button\" data-kb-cl" +
                        "ass=\"numbers\" data-kb-val=\"7\"></div>\n\t        <div class=\"kb-button\" data-kb-clas" +
                        "s=\"numbers\" data-kb-val=\"8\"></div>\n\t        <div class=\"kb-button\" data-kb-class" +
                        "=\"numbers\" data-kb-val=\"9\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"" +
                        "numbers\" data-kb-val=\"0\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"ch" +
                        "ars\" data-kb-val=\"-\"></div>\n\t        <div class=\"kb-button keyboard-functional keyb" +
                        "oard-backspace kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"erase-backspace\"" +
                        "></div>\n\t        <div class=\"kb-button keyboard-functional keyboard-delete\" data-k" +
                        "b-class=\"system\" data-kb-subclass=\"erase-delete\">Del</div>\n        </div>\n        " +
                        "<div class=\"keyboard-row row-2\">\n\t        <div class=\"kb-button\" data-kb-class=\"le" +
                        "tters\" data-kb-val-ru=\"й\" data-kb-val-en=\"q\"></div>\n\t        <div class=\"kb-button" +
                        "\" data-kb-class=\"letters\" data-kb-val-ru=\"ц\" data-kb-val-en=\"w\"></div>\n\t        <d" +
                        "iv class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"у\" data-kb-val-en=\"e" +
                        "\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"к" +
                        "\" data-kb-val-en=\"r\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letter" +
                        "s\" data-kb-val-ru=\"е\" data-kb-val-en=\"t\"></div>\n\t        <div class=\"kb-button\" da" +
                        "ta-kb-class=\"letters\" data-kb-val-ru=\"н\" data-kb-val-en=\"y\"></div>\n\t        <div c" +
                        "lass=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"г\" data-kb-val-en=\"u\"></d" +
                        "iv>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"ш\" da" +
                        "ta-kb-val-en=\"i\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" d" +
                        "ata-kb-val-ru=\"щ\" data-kb-val-en=\"o\"></div>\n\t        <div class=\"kb-button\" data" +
                        "-kb-class=\"letters\" data-kb-val-ru=\"з\" data-kb-val-en=\"p\"></div>\n\t        <div cla" +
                        "ss=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"х\"></div>\n\t        <div cl" +
                        "ass=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"ъ\"></div>\n\t        <div c" +
                        "lass=\"kb-button keyboard-functional keyboard-home\" data-kb-class=\"system\" data-kb-s" +
                        "ubclass=\"navigate-home\">Home</div>\n        </div>\n        <div class=\"keyboard-row r" +
                        "ow-3\">\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"ф" +
                        "\" data-kb-val-en=\"a\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\"" +
                        " data-kb-val-ru=\"ы\" data-kb-val-en=\"s\"></div>\n\t        <div class=\"kb-button\" data-" +
                        "kb-class=\"letters\" data-kb-val-ru=\"в\" data-kb-val-en=\"d\"></div>\n\t        <div cla" +
                        "ss=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"а\" data-kb-val-en=\"f\"></div" +
                        ">\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"п\" data-k" +
                        "b-val-en=\"g\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-k" +
                        "b-val-ru=\"р\" data-kb-val-en=\"h\"></div>\n\t        <div class=\"kb-button\" data-kb-cla" +
                        "ss=\"letters\" data-kb-val-ru=\"о\" data-kb-val-en=\"j\"></div>\n\t        <div class=\"kb" +
                        "-button\" data-kb-class=\"letters\" data-kb-val-ru=\"л\" data-kb-val-en=\"k\"></div>\n\t  " +
                        "      <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"д\" data-kb-v" +
                        "al-en=\"l\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb" +
                        "-val-ru=\"ж\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb" +
                        "-val-ru=\"э\"></div>\n            <div class=\"kb-button keyboard-functional keyboard-ent" +
                        "er kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"enter\"></div>\n            <div " +
                        "class=\"kb-button keyboard-functional keyboard-end\" data-kb-class=\"system\" data-kb-s" +
                        "ubclass=\"navigate-end\">End</div>\n        </div>\n        <div class=\"keyboard-row row" +
                        "-4\">\n\t        <div class=\"kb-button keyboard-functional keyboard-shift keyboard-shift" +
                        "-left kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"shift\"></div>\n\t        <div" +
                        " class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"я\" data-kb-val-en=\"z\"></" +
                        "div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"ч\" data" +
                        "-kb-val-en=\"x\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-" +
                        "kb-val-ru=\"с\" data-kb-val-en=\"c\"></div>\n\t        <div class=\"kb-button\" data-kb-cla" +
                        "ss=\"letters\" data-kb-val-ru=\"м\" data-kb-val-en=\"v\"></div>\n\t        <div class=\"kb" +
                        "-button\" data-kb-class=\"letters\" data-kb-val-ru=\"и\" data-kb-val-en=\"b\"></div>\n\t   " +
                        "     <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-val-ru=\"т\" data-kb-va" +
                        "l-en=\"n\"></div>\n\t        <div class=\"kb-button\" data-kb-class=\"letters\" data-kb-v" +
                        "al-ru=\"ь\" data-kb-val-en=\"m\"></div>\n\t        <div class=\"kb-button\" data-kb-class=" +
                        "\"letters\" data-kb-val-ru=\"б\"></div>\n\t        <div class=\"kb-button\" data-kb-class" +
                        "=\"letters\" data-kb-val-ru=\"ю\"></div>\n\t        <div class=\"kb-button\" data-kb-clas" +
                        "s=\"chars\" data-kb-val=\".\"></div>\n\t        <div class=\"kb-button keyboard-functional" +
                        " keyboard-shift keyboard-shift kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"s" +
                        "hift\"></div>\n        </div>\n        <div class=\"keyboard-row row-5\">\n\t        <div " +
                        "class=\"kb-button keyboard-functional keyboard-lang\" data-kb-class=\"system\" data-kb" +
                        "-subclass=\"lang\">Рус/Eng</div>\n\t        <div class=\"kb-button keyboard-functional key" +
                        "board-symbols\" data-kb-class=\"system\" data-kb-subclass=\"symbols-toggle\">#=+</div>\n" +
                        "\t        <div class=\"kb-button keyboard-space\" data-kb-class=\"chars\" data-kb-val=\"&#3" +
                        "2;\"></div>\n\t        <div class=\"kb-button keyboard-functional keyboard-lang\" data-" +
                        "kb-class=\"system\" data-kb-subclass=\"lang\">Рус/Eng</div>\n\t        <div class=\"kb-bu" +
                        "tton keyboard-functional keyboard-left kb-icon\" data-kb-class=\"system\" data-kb-subc" +
                        "lass=\"navigate-left\"></div>\n\t        <div class=\"kb-button keyboard-functional keybo" +
                        "ard-right kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"navigate-right\"></div>\n  " +
                        "      </div>\n    </div>\n\t<div class=\"keyboard-wrapper keyboard-wrapper-disable\">\n        " +
                        "<div class=\"keyboard-row row-1\">\n            <div class=\"kb-button ui-olimpbutton-di" +
                        "sabled ui-state-disabled\" disabled=\"disabled\" data-kb-class=\"stub\"></div>\n            <" +
                        "div class=\"kb-button\" data-kb-class=\"numbers\" data-kb-val=\"1\"></div>\n            <div c" +
                        "lass=\"kb-button\" data-kb-class=\"numbers\" data-kb-val=\"2\"></div>\n            <div class" +
                        "=\"kb-button\" data-kb-class=\"numbers\" data-kb-val=\"3\"></div>\n            <div class=\"kb" +
                        "-button\" data-kb-class=\"numbers\" data-kb-val=\"4\"></div>\n            <div class=\"kb-bu" +
                        "tton\" data-kb-class=\"numbers\" data-kb-val=\"5\"></div>\n            <div class=\"kb-button\"" +
                        " data-kb-class=\"numbers\" data-kb-val=\"6\"></div>\n            <div class=\"kb-button\" data" +
                        "-kb-class=\"numbers\" data-kb-val=\"7\"></div>\n            <div class=\"kb-button\" data-kb-cl" +
                        "ass=\"numbers\" data-kb-val=\"8\"></div>\n            <div class=\"kb-button\" data-kb-class=" +
                        "\"numbers\" data-kb-val=\"9\"></div>\n            <div class=\"kb-button\" data-kb-class=\"nu" +
                        "mbers\" data-kb-val=\"0\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\"" +
                        " data-kb-val=\"-\"></div>\n            <div class=\"kb-button keyboard-functional keyboard-" +
                        "backspace kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"erase-backspace\"></div>\n " +
                        "           <div class=\"kb-button keyboard-functional keyboard-delete\" data-kb-class=\"s" +
                        "ystem\" data-kb-subclass=\"erase-delete\">Del</div>\n        </div>\n        <div class=\"" +
                        "keyboard-row row-2\">\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb" +
                        "-val=\"!\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=" +
                        "\"@\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"#" +
                        "\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"$\"><" +
                        "/div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"%\"></div" +
                        ">\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"^\"></div>\n  " +
                        "          <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"&\"></div>\n       " +
                        "     <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"*\"></div>\n            " +
                        "<div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"(\"></div>\n            <div cl" +
                        "ass=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\")\"></div>\n            <div class=" +
                        "\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"-\"></div>\n            <div class=\"kb-b" +
                        "utton calvanex-button ui-olimpbutton-disabled ui-state-disabled\" data-kb-class=\"stub\"></d" +
                        "iv>\n            <div class=\"kb-button keyboard-functional keyboard-home\" data-kb-class" +
                        "=\"system\" data-kb-subclass=\"navigate-home\">Home</div>\n        </div>\n        <div clas" +
                        "s=\"keyboard-row row-3\">\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-" +
                        "kb-val=\"~\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"&" +
                        "quot;\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"№" +
                        "\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\";\"></d" +
                        "iv>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\":\"></div>\n  " +
                        "          <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"?\"></div>\n       " +
                        "     <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"_\"></div>\n            " +
                        "<div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"+\"></div>\n            <div cl" +
                        "ass=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"{\"></div>\n            <div class=" +
                        "\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"}\"></div>\n            <div class=\"kb-b" +
                        "utton calvanex-button ui-olimpbutton-disabled ui-state-disabled\" data-kb-class=\"stub\"></d" +
                        "iv>\n            <div class=\"kb-button keyboard-functional keyboard-enter kb-icon\" dat" +
                        "a-kb-class=\"system\" data-kb-subclass=\"enter\"></div>\n            <div class=\"kb-button " +
                        "keyboard-functional keyboard-end\" data-kb-class=\"system\" data-kb-subclass=\"navigate" +
                        "-end\">End</div>\n        </div>\n        <div class=\"keyboard-row row-4\">\n            " +
                        "<div class=\"kb-button keyboard-functional keyboard-shift keyboard-shift-left kb-icon\" d" +
                        "ata-kb-class=\"system\" data-kb-subclass=\"shift\"></div>\n            <div class=\"kb-button" +
                        "\" data-kb-class=\"chars\" data-kb-val=\"`\"></div>\n            <div class=\"kb-button\" data" +
                        "-kb-class=\"chars\" data-kb-val=\"\'\"></div>\n            <div class=\"kb-button\" data-kb-c" +
                        "lass=\"chars\" data-kb-val=\",\"></div>\n            <div class=\"kb-button\" data-kb-class=\"" +
                        "chars\" data-kb-val=\"\\\"></div>\r\n            <div class=\"kb-button\" data-kb-class=\"cha" +
                        "rs\" data-kb-val=\"|\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\"" +
                        " data-kb-val=\"/\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-" +
                        "kb-val=\"=\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=" +
                        "\"[\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\"]" +
                        "\"></div>\n            <div class=\"kb-button\" data-kb-class=\"chars\" data-kb-val=\".\"></d" +
                        "iv>\n            <div class=\"kb-button keyboard-functional keyboard-shift keyboard-shi" +
                        "ft kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"shift\"></div>\n        </div>\n  " +
                        "      <div class=\"keyboard-row row-5\">\n            <div class=\"kb-button keyboard-fun" +
                        "ctional keyboard-lang\" data-kb-class=\"system\" data-kb-subclass=\"lang\">Рус/Eng</div>\n    " +
                        "        <div class=\"kb-button keyboard-functional keyboard-symbols\" data-kb-class=\"sy" +
                        "stem\" data-kb-subclass=\"symbols-toggle\">АБВ</div>\n            <div class=\"kb-button key" +
                        "board-space\" data-kb-class=\"chars\" data-kb-val=\"&#32;\"></div>\n            <div class=" +
                        "\"kb-button keyboard-functional keyboard-lang\" data-kb-class=\"system\" data-kb-subclass=\"" +
                        "lang\">Рус/Eng</div>\n            <div class=\"kb-button keyboard-functional keyboard-l" +
                        "eft kb-icon\" data-kb-class=\"system\" data-kb-subclass=\"navigate-left\"></div>\n          " +
                        "  <div class=\"kb-button keyboard-functional keyboard-right kb-icon\" data-kb-class=\"s" +
                        "ystem\" data-kb-subclass=\"navigate-right\"></div>\n        </div>\n    </div>\n</div>"));
        }

        /// <summary>
        /// The framework calls this while it initializes the control, before the control is used.
        /// The order matters: the base class prepares the control first, then the string resource
        /// pointer is registered, and only then is the literal child added. Each instance therefore
        /// builds its keyboard markup exactly once, as part of its own initialization.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers __stringResource as the control's string resource source with a maximum
            // offset of 0. Because it runs before __BuildControlTree, the pointer is in place
            // before any child is added.
            base.SetStringResourcePointer(__stringResource, 0);
            // Passes the instance as both the caller and the target, so the literal becomes a
            // direct child of this control and renders wherever the control is placed in a view.
            this.__BuildControlTree(this);
        }
    }
}
