/*
 * Renders a paged reader for one document: a top toolbar, a hidden table of contents filled by the
 * Heading child action, the introduction, a footer with menu and chapter buttons, and a script
 * that defines window.PageLister. The script treats the anchors in the contents as an ordered
 * paragraphSequence and shows one group at a time, fetching its HTML from GetCertainParagraph and
 * swapping it into #doc-item-content. PageLister keeps firstIncludedParagraph and
 * lastIncludedParagraph as the current position, and leafForward and leafBackward move from them.
 * The "inactive" class on each button doubles as its enabled state: the paging code sets it and
 * the click handlers check it before acting. The script relies on the element ids and the
 * contents' node layout emitted here, so markup and script must change together.
 */
using System;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using Texts = Calvanex.I18N.Calvanex;

namespace Calvanex.Prepare.Views.Documents
{
    public class HeadingWithLinksUserControl : CalvanexViewUserControl<MaterialViewModelWithParagraphIds>
    {
        public HeadingWithLinksUserControl()
        {
            AppRelativeVirtualPath = "~/Views/Documents/HeadingWithLinks.ascx";
        }

        /// <summary>
        /// The script is written last, after the markup it queries, and its handlers bind inside a
        /// DOM-ready callback.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            RenderTopMenu(writer);
            RenderHeading(writer);
            RenderIntroduction(writer);
            RenderFooter(writer);
            RenderScript(writer);
        }

        private static void RenderTopMenu(HtmlTextWriter writer)
        {
            // These top buttons share click handlers with the footer buttons through id pairs
            // listed in the script. The home pair starts inactive because the introduction is
            // shown first.
            writer.Write(@"<div id=""doc-menu-top"">
    <div class=""home-group"">
        <button id=""doc-menu-show-home-page-top"" class=""inactive""></button>
        <button id=""doc-menu-show-home-page-contets"" class=""inactive""></button>
    </div>
    <div class=""font-group"">
        <button id=""doc-menu-increase-font-top""></button>
        <button id=""doc-menu-decrease-font-top""></button>
    </div>
</div>
");
        }

        private void RenderHeading(HtmlTextWriter writer)
        {
            // The contents stay hidden until the contents button is clicked. The h1 must remain
            // the first element child, because calculateParagraphSequence takes the second child
            // (the root of the Heading output) and collects its anchors in document order.
            writer.Write("<div class=\"document-heading\" style=\"display:none\">\n    <h1>");
            writer.Write(Texts.Documents.Contents);
            writer.Write("</h1>\n    \n    ");
            Html.RenderAction("Heading", "Documents", new { Model.CourseId, Model.MaterialId, Model.Version });
            // This empty container is filled by showCertainParagraph with each fetched paragraph
            // group.
            writer.Write("</div>\n<div id=\"doc-item-content\" style=\"display:none\"></div>\n");
        }

        private void RenderIntroduction(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"document-introduction\">\n    ");
            // Intro is written as markup; init rewrites its img sources, and checkIfHasIntro uses
            // the same text to decide whether this view is shown at all.
            writer.Write(Model.Intro);
            writer.Write("\n</div>\n");
        }

        private static void RenderFooter(HtmlTextWriter writer)
        {
            writer.Write("\n<div class=\"doc-footer unselectable\">\n    <div class=\"doc-footer-row\">\n        <div id=\"doc-menu\">");
            // The start states match the introduction view: home and previous are inactive, while
            // contents, next and the font buttons are active.
            RenderMenuButton(writer, "doc-menu-show-home-page", true, "doc-go-home", Texts.Prepare.ShowHomePage);
            RenderMenuButton(writer, "doc-menu-show-contets", false, "doc-contents", Texts.Prepare.Contents);
            RenderMenuButton(writer, "doc-menu-show-doc", false, "doc-full-document", Texts.Prepare.OpenFullDocument);
            RenderMenuButton(writer, "doc-menu-increase-font", false, "doc-increase-font", Texts.Prepare.IncreaseFontSize);
            RenderMenuButton(writer, "doc-menu-decrease-font", false, "doc-decrease-font", Texts.Prepare.DecreaseFontSize);
            writer.Write("\n        </div>\n        <div id=\"navbar\">");
            RenderNavigationButton(writer, "doc-menu-show-next", false, "doc-show-next", Texts.Prepare.ShowNextChapter);
            RenderNavigationButton(writer, "doc-menu-show-previous", true, "doc-show-previous", Texts.Prepare.ShowPreviousChapter);
            writer.Write("\n        </div>\n    </div>\n</div>\n\n");
        }

        /// <summary>
        /// Writes a footer icon button whose label goes in the span's title as a tooltip; a true
        /// inactive adds the class the script checks.
        /// </summary>
        private static void RenderMenuButton(HtmlTextWriter writer, string id, bool inactive, string iconClass, string title)
        {
            writer.Write(
                "\n            <button id=\"{0}\"{1}>\n                <span class=\"doc-icon {2}\" title=\"{3}\"></span>\n            </button>",
                id,
                inactive ? " class=\"inactive\"" : string.Empty,
                iconClass,
                title);
        }

        /// <summary>
        /// Same layout as RenderMenuButton, except that the label is the span's visible text.
        /// </summary>
        private static void RenderNavigationButton(HtmlTextWriter writer, string id, bool inactive, string iconClass, string text)
        {
            writer.Write(
                "\n            <button id=\"{0}\"{1}>\n                <span class=\"navbar-icon {2}\">{3}</span>\n            </button>",
                id,
                inactive ? " class=\"inactive\"" : string.Empty,
                iconClass,
                text);
        }

        private void RenderScript(HtmlTextWriter writer)
        {
            // UpdateImgSrc keeps the part of an image src after the first "/i/" and prefixes it
            // with CourseId/Version/MaterialId/i/, giving a relative path; images with an empty
            // src are left alone. Example: ".../old/i/7.png" with course 5, version 2 and material
            // m1 becomes "5/2/m1/i/7.png".
            writer.Write(@"<script type=""text/javascript"">
    function UpdateImgSrc(owner) {
        var $this = $(owner)[0];
        if (!$this.src) {
            return;
        }
        var previousLink = $this.src.split(""/i/"");
        var requiredData = """);
            // Each value is encoded for a JavaScript string literal because it lands inside double
            // quotes.
            writer.Write(HttpUtility.JavaScriptStringEncode(Convert.ToString(Model.CourseId)));
            writer.Write("\"\n            + \"/\" + \"");
            writer.Write(HttpUtility.JavaScriptStringEncode(Convert.ToString(Model.Version)));
            writer.Write("\" + \"/\"\n                    + \"");
            writer.Write(HttpUtility.JavaScriptStringEncode(Convert.ToString(Model.MaterialId)));
            // init builds paragraphSequence, sets the 16 to 20 px font bounds and rewrites the
            // intro images. With no intro it calls leafForward at once; lastIncludedParagraph is
            // unset, so indexOf gives -1 and index 0 is shown first. getLastIncludedParagraph
            // descends through first children until an anchor is its parent's only element child,
            // so selecting chapter A whose first subsection A.1 has no children shows A through
            // A.1. Its helper reads childNodes, which counts text nodes. setFontSize puts h1, h2
            // and h3 at base +8, +4 and +2, so 16 gives 24, 20 and 18. A step that leaves the
            // bounds does nothing: at 20, increasing computes 21 and stops.
            writer.Write(@""" + ""/i/"";
        var imageId = previousLink[1];
        var newSrc = requiredData + imageId;
        $this.src = newSrc;
    };

    window.PageLister = {
        init: function() {
            this.calculateParagraphSequence();
            this.shouldShowFirstPage = false;
            this.minFontSize = 16;
            this.maxFontSize = 20;
            $("".document-introduction img"").each(function () {
                UpdateImgSrc(this);
            });
            if (!this.checkIfHasIntro())
                window.PageLister.leafForward();
        },
        calculateParagraphSequence: function() {
            var collection = $("".document-heading"").children()[1].getElementsByTagName(""a"");
            this.paragraphSequence = jQuery.makeArray(collection);
            return this.paragraphSequence;
        },
        getFirstChildOfAnElement: function(element) {
            if (element.parentElement) {
                var siblingElementList = element.parentElement.childNodes[1];
                if (siblingElementList) {
                    var childDiv = siblingElementList.childNodes[0];
                    var childElement = childDiv.childNodes[0];
                    return childElement;
                }
            }
            return null;
        },
        getLastIncludedParagraph: function(element) {
            var elementIsTheOnlyChild = element.parentElement.childElementCount === 1;
            if (elementIsTheOnlyChild) {
                return element;
            } else {
                var firstChild = this.getFirstChildOfAnElement(element);
                return this.getLastIncludedParagraph(firstChild);
            }
        },
        getCurrentFontSize: function() {
            return parseInt($(""#doc-content"").css('fontSize'));
        },
        setFontSize: function(size){
            var headers1FontSize = size + 8;
            var headers2FontSize = size + 4;
            var headers3FontSize = size + 2;

            $(""#doc-content, .document-introduction, #doc-item-content"").css({ 'fontSize': size + 'px' });
            $(""#doc-content #doc-item-content h1, .document-introduction h1, #doc-item-content h1"").css({ 'fontSize': headers1FontSize + 'px' });
            $(""#doc-content #doc-item-content h2, .document-introduction h2, #doc-item-content h2"").css({ 'fontSize': headers2FontSize + 'px' });
            $(""#doc-content #doc-item-content h3, .document-introduction h3, #doc-item-content h3"").css({ 'fontSize': headers3FontSize + 'px' });
            $(""#doc-content #doc-item-content h4, .document-introduction h4, #doc-item-content h4"").css({ 'fontSize': size + 'px' });
            $(""#doc-content #doc-item-content h5, .document-introduction h5, #doc-item-content h5"").css({ 'fontSize': size + 'px' });
        },
        increaseFontSize: function() {
            var size = this.getCurrentFontSize();
            size++;
            if ( size <= this.maxFontSize) {
                this.setFontSize(size);
            }
        },
        decreaseFontSize: function () {
            var size = this.getCurrentFontSize();
            size--;
            if ( size >= this.minFontSize) {
                this.setFontSize(size);
            }
        },
        resetFontSize: function() {
            this.setFontSize(this.getCurrentFontSize());
        },
        setImageLinks: function() {
            $(""#doc-item-content img"").each(function () {
                UpdateImgSrc(this);
            });
        },
        showHomePage: function() {
            if (!$(""#doc-menu-show-home-page"").hasClass(""inactive"")) {
                $("".document-heading"").hide();
                $(""#doc-item-content"").hide();
                $(""#doc-content"").scrollTop(0);
                $("".document-introduction"").scrollTop(0);
                $("".document-introduction"").show();
                $(""#doc-menu-show-home-page, #doc-menu-show-home-page-top"").addClass(""inactive"");
                $(""#doc-menu-show-contets"").removeClass(""inactive"");
                $(""#doc-menu-show-home-page-contets"").removeClass(""inactive"");
                $(""#doc-menu-show-previous"").addClass(""inactive"");
                $(""#doc-menu-show-next"").removeClass(""inactive"");
                window.PageLister.lastIncludedParagraph = null;
                if (!this.checkIfHasIntro()) 
                    window.PageLister.leafForward();
            }
        },
        showCertainParagraph: function(element) {
            var $this = $(element);
            var lastIncludedParagraph = this.getLastIncludedParagraph($this[0]);
            this.firstIncludedParagraph = element;
            this.lastIncludedParagraph = lastIncludedParagraph;
            var data = {
                CourseId: ");
            // showCertainParagraph records the first and last anchors before the request, and
            // later paging and the callback read them. showHomePage clears lastIncludedParagraph
            // so the next leafForward restarts at index 0. CourseId and Version are inserted
            // unquoted in their text form, while MaterialId goes in as an encoded string.
            writer.Write(Model.CourseId);
            writer.Write(",\n                MaterialId: \"");
            writer.Write(HttpUtility.JavaScriptStringEncode(Convert.ToString(Model.MaterialId)));
            writer.Write("\",\n                Version: ");
            writer.Write(Model.Version);
            // Paragraph ids are the part of each anchor href after "#a", so "#a12" sends 12.
            writer.Write(@",
                SelectedParagraphId: element.href.split(""#a"")[1],
                LastIncludedParagraphId: lastIncludedParagraph.href.split(""#a"")[1]
            };
            $.get(""");
            // Url.Action builds the route URL of the Documents GetCertainParagraph action for the
            // $.get call.
            writer.Write(Url.Action("GetCertainParagraph", "Documents"));
            // A response with an error shows the message and leaves the view as it was. Otherwise
            // the HTML replaces #doc-item-content, its images are rewritten, the previous and next
            // states are recomputed from the first and last indexes, and resetFontSize reapplies
            // the size to the new headings. checkIfElementIsTheFirstChild climbs back while an
            // item is the first child of the one before it: in [A, A.1, B], going back from B
            // lands on A, matching how showing A takes in A.1. checkIfCanLeafBackward reads as
            // index < 0 or (index 0 with no intro).
            writer.Write(@""",
                data,
                function(response) {
                    if (response.error) {
                        $.Calvanex.showError(response.error);
                        return;
                    }
                    var docItemHtml = response.html;
                    $("".document-heading"").hide();
                    $("".document-introduction"").hide();
                    $(""#doc-content"").scrollTop(0);
                    $(""#doc-item-content"").html(docItemHtml).show();
                    $(""#doc-menu-show-contets"").removeClass(""inactive"");
                    window.PageLister.setImageLinks();

                    $(""#doc-menu-show-home-page, #doc-menu-show-home-page-top"").removeClass(""inactive"");
                    $(""#doc-menu-show-home-page, #doc-menu-show-home-page-contets"").removeClass(""inactive"");

                    var index = window.PageLister.paragraphSequence.indexOf(window.PageLister.firstIncludedParagraph);
                    window.PageLister.checkIfCanLeafBackward(index);

                    index = window.PageLister.paragraphSequence.indexOf(window.PageLister.lastIncludedParagraph);
                    window.PageLister.checkIfCanLeafForward(index);

                    window.PageLister.resetFontSize();
                });
            return true;
        },
        showHomePageContents: function () {
            if ($(""#materials-column"").hasClass(""visible-material"")) {
                setTimeout(function () {
                    $(""#doc-menu-show-contets"").click();
                }, 50);
            }
        },
        checkIfElementIsTheFirstChild: function(element, index) {
            var indexOfPossibleParent = index - 1;
            if (indexOfPossibleParent < 0) {
                return element;
            }
            var firstChild = this.getFirstChildOfAnElement(this.paragraphSequence[indexOfPossibleParent]);
            if (firstChild === element) {
                return this.checkIfElementIsTheFirstChild(this.paragraphSequence[indexOfPossibleParent], indexOfPossibleParent);
            } else {
                return element;
            }
        },
        leafBackward: function() {
            var index = this.paragraphSequence.indexOf(this.firstIncludedParagraph);
            if (index === 0 && this.checkIfHasIntro()) {
                this.showHomePage();
                return;
            }
            if (!this.checkIfCanLeafBackward(index)) {
                return;
            }
            var indexOfPreviousElement = index - 1;
            var elementToShow = this.checkIfElementIsTheFirstChild(this.paragraphSequence[indexOfPreviousElement], indexOfPreviousElement);
            this.showCertainParagraph(elementToShow);
            
            $(""#doc-menu-show-contets"").removeClass(""inactive"");
            $(""#doc-menu-show-next"").removeClass(""inactive"");
        },
        leafForward: function() {
            var index = this.paragraphSequence.indexOf(this.lastIncludedParagraph);
            if (!this.checkIfCanLeafForward(index)) {
                return;
            }
            var indexOfNextElement = index + 1;
            var elementToShow = this.paragraphSequence[indexOfNextElement];
            this.showCertainParagraph(elementToShow);

            $(""#doc-menu-show-contets"").removeClass(""inactive"");
            $(""#doc-menu-show-previous"").removeClass(""inactive"");
        },
        checkIfCanLeafBackward: function(index) {
            if (index < 0 || index === 0 && !this.checkIfHasIntro()) {
                $(""#doc-menu-show-previous"").addClass(""inactive"");
                return false;
            }
            $(""#doc-menu-show-previous"").removeClass(""inactive"");
            return true;
        },
        checkIfCanLeafForward: function(index) {
            var lastElement = this.paragraphSequence.length - 1;
            if (index === lastElement) {
                $(""#doc-menu-show-next"").addClass(""inactive"");
                return false;
            }
            $(""#doc-menu-show-next"").removeClass(""inactive"");
            return true;
        },
        changeAvailabilityOfNavigationButtons: function(available) {
            if (available) {
                $(""#doc-menu-show-next"").removeClass(""inactive"");
                $(""#doc-menu-show-previous"").removeClass(""inactive"");
            } else {
                $(""#doc-menu-show-next"").addClass(""inactive"");
                $(""#doc-menu-show-previous"").addClass(""inactive"");
            }
        },
        checkIfHasIntro: function () {
            return '");
            // Intro is encoded for a single-quoted literal, and checkIfHasIntro returns its
            // trimmed length, so a whitespace-only intro gives 0 and counts as none.
            writer.Write(HttpUtility.JavaScriptStringEncode(Model.Intro));
            // On load, padding-at-bottom is added to #doc-content-parent, a class the
            // link-to-document view removes. The home button has two handlers that run in binding
            // order: showHomePage, then showHomePageContents, which clicks contents after 50 ms
            // when #materials-column is visible. Opening the contents hides the text and disables
            // both chapter buttons; on mobile it also hides .sidebar.
            writer.Write(@"'.trim().length;
        }
    };

    $(function() {
        window.PageLister.init();

        $(""#doc-content-parent"").addClass(""padding-at-bottom"");

        $(""#doc-menu-show-next"").on('click', function() {
            if (!$(""#doc-menu-show-next"").hasClass(""inactive"")) {
                window.PageLister.leafForward();
            }
        });

        $(""#doc-menu-show-previous"").on('click', function() {
            if (!$(""#doc-menu-show-previous"").hasClass(""inactive"")) {
                window.PageLister.leafBackward();
            }
        });

        $(""#doc-menu-show-home-page, #doc-menu-show-home-page-top"").on('click', function() {
            window.PageLister.showHomePage();
        });

        $(""#doc-menu-show-home-page, #doc-menu-show-home-page-contets"").on('click', function () {
            window.PageLister.showHomePageContents();
        });

        $("".document-heading a"").on('click', function() {
            window.PageLister.showCertainParagraph(this);
        });

        $(""#doc-menu-increase-font, #doc-menu-increase-font-top"").on('click', function() {
            window.PageLister.increaseFontSize();
        });

        $(""#doc-menu-decrease-font, #doc-menu-decrease-font-top"").on('click', function() {
            window.PageLister.decreaseFontSize();
        });

        $(""#doc-menu-show-contets"").on('click', function() {
            if (!$(""#doc-menu-show-contets"").hasClass(""inactive"")) {
                $(""#doc-item-content"").hide();
                $("".document-introduction"").hide();
                $(""#doc-content"").scrollTop(0);
                $("".document-heading"").show();
                $(""#doc-menu-show-contets"").addClass(""inactive"");
                $(""#doc-menu-show-home-page, #doc-menu-show-home-page-top"").removeClass(""inactive"");
                var isMobile = $.Calvanex.isMobileDevice();
                if (isMobile) {
                    $("".sidebar"").hide();
                    $(""#doc-menu-show-home-page-contets"").addClass(""inactive"");
                }
                window.PageLister.changeAvailabilityOfNavigationButtons(false);
            }
        });

        $(""#doc-menu-show-doc"").on('click', function() {
            window.open(""");
            // Opens the full document, the Index action for this course, material and version, in
            // a new window.
            writer.Write(Url.Action("Index", "Documents", new { Model.CourseId, Model.MaterialId, Model.Version }));
            writer.Write(@""");
        });
    });
</script>");
        }
    }
}
