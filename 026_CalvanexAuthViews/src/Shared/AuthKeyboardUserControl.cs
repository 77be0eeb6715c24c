/*
 * Renders an on-screen keyboard block for the auth pages. The block is a small style sheet, the
 * shared Keyboard partial view, and a script that starts the keyboard and resizes the page when
 * the keyboard is shown or hidden. FrameworkInitialize registers __RenderTree as the render
 * delegate, so all output is produced there, in that order.
 */
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using System;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.UI;

namespace Calvanex.Auth.Views.Shared {
    public class AuthKeyboardUserControl : System.Web.Mvc.ViewUserControl {
        #line 3 "..\..\Views\Shared\AuthKeyboard.ascx"

        #line default
        #line hidden
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;
        
        public AuthKeyboardUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/AuthKeyboard.ascx";
            if (!__initialized) {
                __initialized = true;
            }
        }
        
        #line 10 "..\..\Views\Shared\AuthKeyboard.ascx.cs"
        /// <summary>
        /// Auto-handler method wiring is obsolete. Please use application configuration to customize request handling behavior.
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
        /// Returns the HttpApplication instance for this Web application.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Returns the specialized Profile for the current request.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            // The keyboard is fixed to the bottom of the viewport with z-index 1005. At widths up
            // to 961px its shortcut is hidden, so narrow screens offer no show/hide toggle.
            __output.Write(@"<style>
    #keyboard {
        position: fixed;
        bottom: 0;
        z-index: 1005;
    }

    #keyboard .keyboard-wrapper .keyboard-symbols {
        display: block;
    }

    #keyboard .keyboard-wrapper .keyboard-symbols { width: 134px; }
    #keyboard .keyboard-wrapper .keyboard-space { width: 587px; }

    @media screen and (max-width: 961px) {
        #keyboard .keyboard-shortcut {
            display: none;
        }
    }
</style>

");
            
            #line 25 "..\..\Views\Shared\AuthKeyboard.ascx"
// RenderPartial writes the Keyboard partial through the view's writer. The script below queries
// #keyboard at the moment it runs, so that element has to be in the page by then.
Html.RenderPartial("Keyboard");

            
            #line default
            #line hidden
            // On Enter, the keyboard clicks .auth-submit-button, unless the button is disabled.
            // The shortcut toggles the body class keyboard-visible and sets the background height
            // to exclude the header, and also the keyboard while it is shown. For example, a 60px
            // header and a 300px keyboard give calc(100% - 360px). If the appointment dialog and
            // scroll exist, the scroll's inline height is saved and set to the dialog height minus
            // the keyboard height (800 - 300 = 500px). On hiding, it is restored if the saved
            // value is non-empty. $background is looked up only once, when the script runs.
            __output.Write(@"<script type=""text/javascript"">
    var saveAppointmentVirtualScrollHeight = '';
    var $background = $('.calvanex-auth-users-background');

	$('#keyboard').olimpkeyboard({
		onEnter: function () {
			var submitButton = $('.auth-submit-button');

			if (!submitButton.is(':disabled')) {
				submitButton.click();
			}
		}
	}).find('.kb-button').olimpbutton();

    $('#keyboard .keyboard-shortcut').on('click', function () {
        var $body = $('body');
        var visibleClass = 'keyboard-visible';
        var headerHeight = $('.calvanex-header').outerHeight();
        var $appointmentDialog = $('#virtual-scroll-employee-appointment-container');
        var $appointmentVirtualScroll = $('#virtual-scroll-employee-appointment .virtual-scroll-viewport');

        if ($body.hasClass(visibleClass)) {
            $body.removeClass(visibleClass);
            $background.css(""height"", ""calc(100% - "" + headerHeight + ""px)"");

            if ($appointmentVirtualScroll.length && saveAppointmentVirtualScrollHeight.length) {
                $appointmentVirtualScroll[0].style.height = saveAppointmentVirtualScrollHeight;
            }
        } else {
            $body.addClass(visibleClass);
            var keyboardHeight = $('#keyboard').outerHeight();
            $background.css(""height"", ""calc(100% - "" + (keyboardHeight + headerHeight) + ""px)"");

            if ($appointmentVirtualScroll.length && $appointmentDialog.length) {
                saveAppointmentVirtualScrollHeight = $appointmentVirtualScroll[0].style.height;
                $appointmentVirtualScroll[0].style.height = ($appointmentDialog.height() - keyboardHeight) + ""px"";
            }
        }
    });
</script>");
        }
        
        private void __BuildControlTree(AuthKeyboardUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the string resource pointer is set, and only
            // then is __RenderTree attached as the render delegate.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
