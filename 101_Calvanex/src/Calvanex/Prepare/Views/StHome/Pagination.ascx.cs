/*
 * Renders the paging bar as fixed HTML with Knockout bindings, so all paging behaviour comes from
 * a client-side view model reached as paging or $root.paging. The server injects only three
 * localized strings: the show-all label for the page-size list, and the previous-chapter and
 * next-chapter labels for the mobile buttons. FrameworkInitialize registers __RenderTree as the
 * render delegate. That method writes the markup in one pass, the desktop bar first and then the
 * mobile buttons.
 */
#pragma warning disable 1591

namespace Calvanex.Prepare.Views.StHome {
    
    
    /// <summary>
    ///Pagination
    ///</summary>
    public class PaginationUserControl : System.Web.Mvc.ViewUserControl {
        
        /// <summary>
        /// Static, so every instance in the app domain shares it; the first constructor call sets
        /// it to true and nothing shown resets it.
        /// </summary>
        private static global::System.Boolean __initialized;
        
        /// <summary>
        /// Static object passed to SetStringResourcePointer with offset 0 in FrameworkInitialize;
        /// every instance passes the same reference.
        /// </summary>
        private static global::System.Object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is what every
        /// other instance reads.
        /// </summary>
        private static global::System.Int32 __autoHandlers;
        
        public PaginationUserControl() {
            // Set in the constructor so the control already reports its .ascx location when
            // FrameworkInitialize runs later.
            this.AppRelativeVirtualPath = "~/Views/StHome/Pagination.ascx";
            if ((global::Calvanex.Prepare.Views.StHome.PaginationUserControl.__initialized == false)) {
                global::Calvanex.Prepare.Views.StHome.PaginationUserControl.__initialized = true;
            }
        }
        
        static PaginationUserControl() {
        }
        
        /// <summary>
        ///set the system to call the FrameworkInitialize method at the end of OnInit rather than relying on the event 
        ///handler being present
        ///</summary>
        [global::System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Prepare.Views.StHome.PaginationUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Prepare.Views.StHome.PaginationUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reads through Context, so it only has meaning while the control is handling a request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast: a profile of any other type throws InvalidCastException, and a
                // null profile comes back as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control to __output as literal text with three resource strings between
        /// the pieces; parameterContainer is not read. The writes follow the order of the HTML, so
        /// the pieces must stay in sequence to keep tags and quoted attribute values balanced.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Views\StHome\Pagination.ascx"

            // Desktop bar: Knockout repeats one li for each entry of paging.rowAmounts, marks the
            // entry equal to paging.size() as active, and a click calls selectSize. This piece
            // stops midway through a JavaScript string literal that the next write completes.
            __output.Write("<div class=\"paging paging-top paging-right inline show-desktop\" style=\"float: right\">\n" +
                    "    <div class=\"nvigation-header\">\n" +
                    "        <div class=\"paging-offset\">\n" +
                    "            <div class=\"page-size-warapper\">\n" +
                    "                <ul class=\"pagination\">\n" +
                    "                    <p class=\"text\" data-bind=\"text: $.i18n.t(\'onThePageAlternative\') + \':\'\"></p>\n" +
                    "                    <!-- ko foreach: paging.rowAmounts -->\n" +
                    "                    <li class=\"page-size-item\" data-bind=\"css: { \'active\': $root.paging.size() == $data }\">\n" +
                    "                        <button class=\"page-link\" data-bind=\"click: $root.paging.selectSize, text: $data === 99999 ? \'");
            
            #line default
            #line hidden
            
            #line 14 "..\..\Views\StHome\Pagination.ascx"
            // The show-all label lands between single quotes inside the binding expression. For an
            // entry of 99999 the button text is this label; for any other entry, say 25, the text
            // is 25.
            __output.Write(Calvanex.I18N.Calvanex.Shared.TableShowAll);
            
            #line default
            #line hidden
            // With rowsCount 120, the results line shows rowsSpanAlternative, the translated from
            // word, then 120. With rowsCount 0, the ifnot branch shows 0, the to word, 0, from and
            // 0. The previous and next buttons build their class from hasPrevious() or hasNext()
            // followed by page-link nav-btn. Entries marked isSeparator become an empty dots item
            // instead of a numbered button.
            __output.Write("\' : $data\"></button>\n" +
                    "                    </li>\n" +
                    "                    <!-- /ko -->\n" +
                    "                </ul>\n" +
                    "                <div class=\"text-from-to calvanex-text\">\n" +
                    "                    <span data-bind=\"text: $.i18n.t(\'resultsAlternative\')\"></span>\n" +
                    "                    <!-- ko if: $root.paging.rowsCount -->\n" +
                    "                    <span data-bind=\"text: $root.paging.rowsSpanAlternative\"></span><span data-bind=\"text: \'&nbsp;\' + $.i18n.t(\'from\')\"></span>\n" +
                    "                    <!-- /ko -->\n" +
                    "\n" +
                    "                    <!-- ko ifnot: $root.paging.rowsCount -->\n" +
                    "                    <span data-bind=\"text: \'0 \' + $.i18n.t(\'to\') + \' 0\'\"></span><span data-bind=\"text: \'&nbsp;\' + $.i18n.t(\'from\')\"></span>\n" +
                    "                    <!-- /ko -->\n" +
                    "                    <span data-bind=\"text: $root.paging.rowsCount\"></span>\n" +
                    "                </div>\n" +
                    "            </div>\n" +
                    "            <ul class=\"pagination\">\n" +
                    "                <li class=\"page-item\">\n" +
                    "                    <button data-bind=\"click: $root.paging.leftPage, attr: {\'class\': $root.paging.hasPrevious() + \' page-link nav-btn\'}\">\n" +
                    "                        <div class=\"previous-icon previous-icon-text\" data-bind=\"text: $.i18n.t(\'previousButton\')\"></div>\n" +
                    "                    </button>\n" +
                    "                </li>\n" +
                    "                <!-- ko foreach: paging.pages -->\n" +
                    "                <!-- ko if: isSeparator -->\n" +
                    "                <li class=\"dots-icon page-item\"></li>\n" +
                    "                <!-- /ko -->\n" +
                    "\n" +
                    "                <!-- ko ifnot: isSeparator -->\n" +
                    "                <li data-bind=\"attr: { \'class\': selectedClass() + \' page-item\' }\">\n" +
                    "                    <button class=\"page-link page-num\" data-bind=\"text: number, click: $root.paging.select\"></button>\n" +
                    "                </li>\n" +
                    "                <!-- /ko -->\n" +
                    "                <!-- /ko -->\n" +
                    "                <li class=\"page-item\">\n" +
                    "                    <button data-bind=\"click: $root.paging.rightPage, attr: {\'class\': $root.paging.hasNext() + \' page-link nav-btn\'}\">\n" +
                    "                        <div class=\"next-icon next-icon-text\" data-bind=\"text: $.i18n.t(\'nextButton\')\"></div>\n" +
                    "                    </button>\n" +
                    "                </li>\n" +
                    "            </ul>\n" +
                    "        </div>\n" +
                    "    </div>\n" +
                    "</div>\n" +
                    "<div class=\"show-mobile d-none\">\n" +
                    "    <div class=\"mobile-paging-buttons justify-content-between\"  data-bind=\"css: !$root.paging.hasPrevious() && !$root.paging." +
                    "hasNext() ? \'d-none\' : \'d-flex\'\">\n" +
                    "        <button class=\"m-0 btn calvanex-btn back-page\" \r\n" +
                    "            data-bind=\"click: $root.paging.leftPage, css: { \'calvanex-btn-white\': !$ro" +
                    "ot.paging.hasPrevious() }\">");
            
            #line default
            #line hidden
            
            #line 75 "..\..\Views\StHome\Pagination.ascx"
            // Mobile wrapper: it gets d-none when neither a previous nor a next page exists, and
            // d-flex otherwise. Each button gets calvanex-btn-white when its direction is
            // unavailable. The previous-chapter label becomes the back button's inner text.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.ShowPreviousChapter);
            
            #line default
            #line hidden
            __output.Write("\n" +
                    "        </button>\n" +
                    "        <button class=\"m-0 btn calvanex-btn next-page\" \r\n" +
                    "            data-bind=\"click: $root.paging.rightPage, css: { \'calvanex-btn-white\': !$root.paging.hasNext() }\">");
            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\StHome\Pagination.ascx"
            // The forward button follows the same pattern and calls rightPage on click.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.ShowNextChapter);
            
            #line default
            #line hidden
            __output.Write("\n" +
                    "        </button>\n" +
                    "    </div>\n" +
                    "</div>\n");
        }
        
        private void __BuildControlTree(global::Calvanex.Prepare.Views.StHome.PaginationUserControl __ctrl) {
            // Makes rendering this control call __RenderTree with the writer, instead of rendering
            // child controls one by one.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Order matters here: base initialization runs first, then the string resource pointer is
        /// set, and only then is the render delegate registered.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Prepare.Views.StHome.PaginationUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
