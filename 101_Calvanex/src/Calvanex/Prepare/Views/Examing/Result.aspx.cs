/*
 * Renders the result page of an exam-preparation attempt as a Web Forms view on the Prepare master
 * layout. FrameworkInitialize builds the control tree, which registers four content templates by
 * placeholder ID. Three of them write markup through render delegates that read the shared Model
 * at render time, while the styles template adds a static literal. The content delegate lays out
 * employee, course and result panels, a continue-learning form above and below an answers table,
 * and then the responsive CSS. The script delegate emits optional tracking and heatmap calls plus
 * client code for clamped tooltips, collapsible panels and a Knockout-bound question dialog, and
 * media queries choose between the desktop-show and mobile-show copies of most fields.
 */
using System;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Helpers;
using Calvanex.Prepare.ViewModels;
using Calvanex.UI.Helpers;
using AttemptResources = Calvanex.I18N.Domain.Attempt;
using ExamResources = Calvanex.I18N.Calvanex.Exam;
using PlatformShared = Calvanex.I18N.PlatformShared;
using Resources = Calvanex.I18N.Calvanex.Prepare;

namespace Calvanex.Prepare.Views.Examing
{
    /// <summary>
    /// Implements IRequiresSessionState, the ASP.NET marker that gives this handler read-write
    /// session state. The typed base class supplies Model, Html, Url and Platform, which the render
    /// methods read. The static helpers below only write their arguments, so the output depends on
    /// Model and on resource text, with no state kept between calls.
    /// </summary>
    public class ResultPage : CalvanexViewPage<ExamTestResultViewModel>, IRequiresSessionState
    {
        /// <summary>
        /// Raw markup for the more-info icon, concatenated unencoded into every tooltip block. The
        /// client resize function controls its visibility: it sets the image to display block only
        /// when the clamped text beside it was cut short, and to none otherwise.
        /// </summary>
        private const string MoreInfoImage = "<img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">";

        /// <summary>
        /// Sets the app-relative path that the page reports as its own, which ASP.NET uses when it
        /// resolves relative and ~ URLs against this page.
        /// </summary>
        public ResultPage()
        {
            AppRelativeVirtualPath = "~/Views/Examing/Result.aspx";
        }

        /// <summary>
        /// Runs when the page starts processing the request, before PreInit. Base initialization
        /// comes first, then the control tree, so the master page file and content templates are in
        /// place before the page lifecycle applies the master.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            // HttpRequest.ValidateInput turns on validation for later reads of the form, query
            // string and cookie collections. Any read of them after this point throws if it finds
            // markup-like input.
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            // The master file has to be set this early because ASP.NET accepts a MasterPageFile
            // change only up to PreInit. Each placeholder name passed to AddContentTemplate below
            // must exist in that master, or the page fails when the master is applied.
            // InitializeCulture runs before anything renders, so the resource lookups in the
            // delegates follow any culture it sets.
            MasterPageFile = "/Views/Shared/SimpleLayoutPrepare.master";
            InitializeCulture();

            // Control implements IParserAccessor explicitly, so the page is cast to reach
            // AddParsedSubObject. The literals added between templates hold only whitespace, which
            // is the only other content a content page may carry at its top level besides its
            // content templates.
            IParserAccessor parser = this;
            // Head, scripts and content register render delegates, so their markup is produced
            // when the master renders each placeholder, not when the tree is built.
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderScripts)));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            // The styles template takes a builder method instead of a render delegate because its
            // content is fixed: BuildStyles runs when the template is instantiated and adds a
            // child literal.
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(BuildStyles));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
        }

        /// <summary>
        /// Writes only whitespace into the head placeholder. Its real effect is setting Page.Title
        /// from the localized ResultTitle resource while the head renders.
        /// </summary>
        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Page.Title = Resources.ResultTitle;
        }

        /// <summary>
        /// Static because it uses no page state. It adds one literal holding a style block to the
        /// Css placeholder. The !important keeps the Roboto stack on .calvanex-button-text against
        /// other rules that set a font on the same element without !important.
        /// </summary>
        private static void BuildStyles(Control container)
        {
            // Control implements IParserAccessor explicitly, so the container has to be viewed
            // through that interface before AddParsedSubObject can be called.
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("\n    <style>\n        .calvanex-button-text { font-family: Roboto, Sans-serif !important; }\n    </style>\n"));
        }

        /// <summary>
        /// Builds the client script in a fixed order: extension scripts, then one inline script
        /// element holding the optional tracking start call, the optional heatmap setup and the
        /// page logic that is always present. The two model flags act independently. For example,
        /// AllowHeatmaps true with EnableUserTracking false emits the heatmap extension and
        /// addDemoMouseMovementsHeatmap but no calvanexTracking.start call.
        /// </summary>
        private void RenderScripts(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            // RenderExtensions receives the Platform object and a path, not this writer. The
            // tracking extension path is passed on every render, whatever the model flags are.
            PlatformExtensions.RenderExtensions(Platform, "/calvanex/calvanex-tracking/js");
            if (Model.AllowHeatmaps)
            {
                PlatformExtensions.RenderExtensions(Platform, "/calvanex/heatmap/js");
            }

            // Opens the single script element that the tracking call, the heatmap call and the
            // verbatim page logic are written into. It is closed only at the end of the last
            // verbatim block, so anything written between these points must be JavaScript.
            writer.Write("<script type=\"text/javascript\">\n        ");
            if (Model.EnableUserTracking)
            {
                WriteTrackingScript(writer);
            }

            if (Model.AllowHeatmaps)
            {
                // The arguments are the hide label, the show label and the literal 7, the same
                // literal passed as source to calvanexTracking.start.
                writer.Write("\n            addDemoMouseMovementsHeatmap('");
                // The labels are placed between single quotes, so each resource must hold text
                // that fits inside a single-quoted JavaScript literal.
                writer.Write(Resources.HideHeatmap);
                writer.Write("', '");
                writer.Write(Resources.ShowHeatmap);
                writer.Write("', 7);\n        ");
            }

            // resize refills every .custom-tooltip text div from its sibling span, then clamps it
            // to two lines when the div has two-line-field-text and to one line otherwise. If the
            // clamped text is shorter than the original, the more-info image is shown; otherwise
            // it is hidden. For example, a 120-character name that fits only 80 characters into
            // two lines shows the icon. resize runs as soon as the script is parsed, on DOM ready,
            // on window resize, and once more 50 ms after ready. The dropdown click handler swaps
            // the open and close classes and toggles dropdown-hide on the element after the icon's
            // parent.
            writer.Write(@"

        function resize() {
            $('.custom-tooltip').each(function (index, value) {
                var div = $(this).children('div');

                div.text($(this).children('span').text());

                var t = $clamp(div.get(0), {
                    clamp: div.hasClass('two-line-field-text') ? 2 : 1
                });

                if (t.original.length !== t.clamped.length) {
                    $(this).children('img').css(""display"", ""block"");
                } else {
                    $(this).children('img').css(""display"", ""none"");
                }
            });
        }; resize();

        var needSetPageSize = true;

        $(function () {
            $('.dropdown-icon').on('click', function () {
                var icon = $(this);
                var subContainer = $(this).parent().next();
                if (icon.hasClass('dropdown-icon-open')) {
                    icon.removeClass('dropdown-icon-open');
                    icon.addClass('dropdown-icon-close');
                    subContainer.addClass('dropdown-hide');
                } else {
                    icon.addClass('dropdown-icon-open');
                    icon.removeClass('dropdown-icon-close');
                    subContainer.removeClass('dropdown-hide');
                }
            });

            $.Calvanex.HeaderTooltip.ShowEmployeeName('");
            // The employee name is JS-string-encoded because it lands inside a single-quoted
            // literal passed to ShowEmployeeName.
            writer.Write(HttpUtility.JavaScriptStringEncode(Model.EmployeeFullName));
            // The attribute selector button[id=Next] matches every button with that id, so both
            // continue-learning buttons get olimpbutton, where a #Next selector would match only
            // the first. window.onresize is assigned, which replaces any handler set there before.
            // viewModel is declared further down with var. This inline script runs during parsing
            // and the ready handler runs only after parsing, so viewModel is assigned by the time
            // applyBindings binds it to the show-question-info element alone.
            writer.Write(@"');

            $('button[id=Next]').olimpbutton();

            resize();

            window.onresize = resize;

            var template = $(""#show-question-info"")[0];
            ko.applyBindings(viewModel, template);

            $('#show-question-info').olimpdialog({
                title: '");
            // The dialog title is the localized Information text, written into a single-quoted
            // option value.
            writer.Write(ExamResources.Information);
            writer.Write(@"',
                autoOpen: false,
                draggable: false,
                resizable: false,
                alternativeView: true,
                modal: true,
                width: 800,
                buttons: {
                    '");
            // The Close resource is used both as the key of the buttons map and as the visible
            // button text, so it must hold text that fits inside a single-quoted JavaScript
            // literal.
            writer.Write(PlatformShared.Close);
            writer.Write(@"': {
                        text: '");
            writer.Write(PlatformShared.Close);
            // The fixed button id lets onOpen blur the close button, so it is not left focused
            // when the dialog opens. getHtmlForMatchedAnswer splits a matched answer on *###* and
            // returns two bordered cells, so 'Paris*###*France' gives a cell with Paris followed
            // by one with France. showQuestion gets each value by calling it, so Question,
            // AnswerType and Answers must be functions, such as Knockout observables.
            // QuestionMainImg is copied only when data has that own property. showQuestion then
            // opens the dialog.
            writer.Write(@"',
                        id: 'show-question-info-close-button',
                        click: function () {
                            $(this).olimpdialog('close');
                        }
                    }
                },
                onOpen: function (event) {
                    $('#show-question-info-close-button').blur();
                }
            });
        });

        var viewModel = {
            question: ko.observable(''),
            answerType: ko.observable(0),
            answers: ko.observableArray(),
            questionMainImg: ko.observable(''),
            getHtmlForMatchedAnswer: function (answer) {
                var matchedAnswerSeparator = ""*###*"";
                var answerParts = answer.split(matchedAnswerSeparator);
                var leftPart = '<td style=\""border: 1px solid black;\"">' + answerParts[0] + '</td>';
                var rightPart = '<td style=\""border: 1px solid black;\"">' + answerParts[1] + '</td>';
                return leftPart + rightPart;
            },
            hasQuestionMainImg: function(img) {
                if (img)
                    return true;
                return false;
            }
        }

        function showQuestion(data) {
            viewModel.question(data.Question());
            viewModel.answerType(data.AnswerType());
            viewModel.answers(data.Answers());
            if (data.hasOwnProperty('QuestionMainImg')) {
                viewModel.questionMainImg(data.QuestionMainImg());
            }
            $('#show-question-info').olimpdialog('open');
        }

        $(document).ready(function () {
            window.setTimeout('resize()', 50);
        });
    </script>

");
        }

        /// <summary>
        /// Writes the calvanexTracking.start call that runs on DOM ready. Quoted values, including
        /// both interval settings, reach JavaScript as strings. materialVersion and attemptType are
        /// written bare, so their text must form a valid JavaScript literal. The material name is
        /// JS-string-encoded because it is free text inside quotes.
        /// </summary>
        private void WriteTrackingScript(HtmlTextWriter writer)
        {
            writer.Write(" \n            $(document).ready(function () {\n                calvanexTracking.start({\n                    redirectUrlIfUnauthorized: \"");
            // The inner Url.Action builds the StHome Index URL, and the outer call adds it as the
            // returnUrl route value on the AuthUser User action. The empty area value clears the
            // current area, so the target resolves outside the Prepare area.
            writer.Write(Url.Action("User", "AuthUser", new { area = string.Empty, returnUrl = Url.Action("Index", "StHome") }));
            writer.Write("\",\n                    mouseMovementIntervalSeconds: '");
            writer.Write(Model.MouseMovementIntervalSeconds);
            writer.Write("',\n                    userActivityIntervalSeconds: '");
            writer.Write(Model.UserActivityIntervalSeconds);
            writer.Write("',\n                    buildUniqueSelectorsForSiblingElements: true,\n                    source: 7,\n                    nodeId: '");
            writer.Write(Model.NodeId);
            writer.Write("',\n                    clientId: '");
            writer.Write(Model.ClientId);
            writer.Write("',\n                    clientVersion: '");
            writer.Write(Model.ClientVersion);
            // payload.url is evaluated in the browser, so it records the address the page was
            // actually loaded from, query string included.
            writer.Write("',\n                    payload: {\n                        url: window.location.href,\n                        employeeId: '");
            writer.Write(Model.EmployeeId);
            writer.Write("',\n                        materialId: '");
            writer.Write(Model.MaterialUniqueId.ToString());
            writer.Write("',\n                        materialVersion: ");
            writer.Write(Model.MaterialVersion);
            writer.Write(",\n                        materialName: '");
            writer.Write(HttpUtility.JavaScriptStringEncode(Model.MaterialFullNameWithCode));
            writer.Write("',\n                        attemptId: '");
            writer.Write(Model.AttemptId);
            writer.Write("',\n                        attemptType: ");
            writer.Write(Model.AttemptType);
            writer.Write("\n                    }\n                });\n            });\n        ");
        }

        /// <summary>
        /// Writes the page body in document order: the two partial templates, the title, a row of
        /// three info panels, the top continue form, the answers heading and table, the bottom
        /// continue form, and finally PageStyles. The literal writes open nested divs that are
        /// closed only by later writes. For example, the four divs opened after the title are
        /// closed in the final literal, so the order of these calls has to stay as it is.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Html.RenderPartial("QuestionInfoTemplate");
            // The answer template partial receives a pair of false flags as its model. What they
            // mean is decided inside that partial.
            Html.RenderPartial("AnswerTemplate", new ValueTuple<bool, bool>(false, false));
            writer.Write("<div class=\"main-page-title-menu text-left block-title-result\">");
            writer.Write(Resources.PrepareResult);
            writer.Write("</div>\n    <div style=\"overflow-y: auto; overflow-x: hidden; height: 100%\">\n    <div class=\"container-fluid px-0 page-background exam-result\">\n        \n        <div class=\"px-5 disable-x-padding\">\n            <div class=\"row\">\n");

            // The three panels share one Bootstrap row. Their col-xl classes put all three side by
            // side on extra-large screens. On large screens col-lg-6 gives the employee and course
            // panels half the width each, and col-lg-12 puts the result panel on a full-width line
            // below them.
            WriteEmployeeInfo(writer);
            WriteCourseInfo(writer);
            WritePrepareInfo(writer);

            writer.Write("            </div>\n\n            <div class=\"row px-2 pb-3 continue-learning pm-0\">\n                <div class=\"col\"></div>\n                ");
            WriteContinueForm(writer);
            writer.Write("</div>\n        </div>\n\n        <div class=\"main-page-title-menu text-left block-title answer-main-title\">");
            writer.Write(ExamResources.Answers);
            writer.Write("</div>\n        <div class=\"block-title-border-bottom\"></div>\n    <div class=\"block answer-list\">\n        ");

            // Sorting is off, while PagingAllowAll and AlternativeView are on. The single Answer
            // column is titled from AttemptResources.Answer and names answerTemplate as its
            // TemplateId. The anonymous attributes object gives the rendered table the id
            // test-results.
            TableHelpers.Table(Html, new TableOptions
            {
                TableData = Model.TableData,
                Sorting = false,
                PagingAllowAll = true,
                AlternativeView = true,
                Columns = new[]
                {
                    new ColumnOptions("Answer", AttemptResources.Answer, null, true, null) { TemplateId = "answerTemplate" }
                }
            }, new { id = "test-results" });

            writer.Write("</div>\n\n    <div class=\"row px-5 py-3 continue-learning-bottom pm-0\">\n        <div class=\"col\"></div>\n        ");
            // The second continue form is the same as the first, so the page ends up with two
            // forms whose submit buttons both carry the id Next.
            WriteContinueForm(writer);
            writer.Write("</div>\n    <div class=\"bottom-indent\"></div>\n    </div>\n    </div>\n");
            // The style block is written at the end of the content placeholder. For rules of equal
            // specificity, it therefore overrides stylesheets that appear earlier in the document.
            writer.Write(PageStyles);
        }

        /// <summary>
        /// Writes the employee panel. Name, job and company each appear twice, first as
        /// desktop-show tooltip fields and then as mobile-show plain fields, so changing the source
        /// of one field means changing both calls. Only the mobile name title gets an id,
        /// employee-fio-mobile, which the under-429px media query targets.
        /// </summary>
        private void WriteEmployeeInfo(HtmlTextWriter writer)
        {
            writer.Write("                <div class=\"col-xl col-lg-6 sub-container-parrent\">\n                    <div class=\"sub-container\">\n");
            WriteDropdownHeader(writer, ExamResources.EmployeeInfo);
            writer.Write("                        <div class=\"sub-container sub-block-background\">\n");

            WriteTooltipField(writer, ExamResources.EmployeeFIO, Model.EmployeeFullName);
            WriteTooltipField(writer, ExamResources.Appointment, Model.Job);
            WriteTooltipField(writer, ExamResources.CompanyName, Model.Company);
            writer.Write("\n");
            WriteMobileField(writer, ExamResources.EmployeeFIO, Model.EmployeeFullName, "employee-fio-mobile");
            WriteMobileField(writer, ExamResources.Appointment, Model.Job, null);
            WriteMobileField(writer, ExamResources.CompanyName, Model.Company, null);

            writer.Write("                        </div>\n                    </div>\n                </div>\n");
        }

        /// <summary>
        /// Writes the course panel: icon, knowledge-area name, exam-area and course codes, and
        /// course name. The knowledge-area name is written three times: the clamped desktop text,
        /// its span source, and the mobile copy. The course name is written as a desktop tooltip
        /// and a mobile value.
        /// </summary>
        private void WriteCourseInfo(HtmlTextWriter writer)
        {
            writer.Write("                <div class=\"col-xl col-lg-6 sub-container-parrent\">\n                    <div class=\"sub-container\">\n");
            WriteDropdownHeader(writer, ExamResources.CourseInfo);
            writer.Write("                        <div class=\"sub-container sub-block-background course-info\">\n                            <div class=\"row course-title\">\n                                ");

            // IsNullOrWhiteSpace treats a null, empty or all-space Icon as missing. In that case
            // KnowledgeAreaImage becomes an extra CSS class on the div, so 'area-a' gives
            // class="col-0 exam-area-image area-a". Any other Icon value is used directly as a
            // background-image URL with the calvanex-icon-big class.
            if (string.IsNullOrWhiteSpace(Model.Icon))
            {
                writer.Write("<div class=\"col-0 exam-area-image ");
                writer.Write(HttpUtility.HtmlAttributeEncode(Model.KnowledgeAreaImage));
                writer.Write("\"></div>\n                                ");
            }
            else
            {
                writer.Write("<div class=\"col-0 exam-area-image calvanex-icon-big\" style=\"background-image: url('");
                writer.Write(HttpUtility.HtmlAttributeEncode(Model.Icon));
                writer.Write("')\"></div>\n                                ");
            }

            // The desktop copy of the area name has both custom-tooltip and two-line-field-text,
            // so resize clamps it to two lines. The span after the image carries the same encoded
            // text for resize to restore from.
            writer.Write("<div class=\"col ps-3 custom-tooltip desktop-show\">\n                                    <div class=\"exam-area-value two-line-field-text\">");
            writer.Write(HttpUtility.HtmlEncode(Model.KnowledgeAreaName));
            writer.Write("</div>\n                                    " + MoreInfoImage + "\n                                    <span>");
            writer.Write(HttpUtility.HtmlEncode(Model.KnowledgeAreaName));
            // The mobile copy uses the two-line class too, but it is not inside a custom-tooltip
            // element, so resize never clamps it.
            writer.Write("</span>\n                                </div>\n\n                                <div class=\"col ps-3 mobile-show exam-area\">\n                                    <div class=\"exam-area-value two-line-field-text\">");
            writer.Write(HttpUtility.HtmlEncode(Model.KnowledgeAreaName));
            writer.Write("</div>\n                                </div>\n                            </div>\n                            <div class=\"row justify-content-start course-info\">\n");

            // The exam-area code and the course code share one row, taking four twelfths and the
            // rest of the width. Below 429px the course-info rules stack them in a column.
            WriteLabeledValue(writer, "col-4 pe-1 exam-area-result", ExamResources.ExamArea, Model.ExamAreaCode);
            WriteLabeledValue(writer, "col px-1", ExamResources.CourseCode, Model.MaterialCode);

            writer.Write("                            </div>\n                            <div class=\"field-title\">");
            writer.Write(ExamResources.CourseName);
            writer.Write("</div>\n");
            // The two-line class makes resize clamp the course name to two lines rather than one.
            WriteTooltipValue(writer, Model.MaterialFullName, "field-value-text two-line-field-text");
            writer.Write("\n");
            WriteMobileValue(writer, Model.MaterialFullName);

            writer.Write("                        </div>\n                    </div>\n                </div>\n");
        }

        /// <summary>
        /// Writes the preparation-result panel as three rows of two labeled values: result and
        /// ticket, start time and time spent, errors and allowed errors. The result title gets the
        /// id result-mobile, which the under-429px media query targets.
        /// </summary>
        private void WritePrepareInfo(HtmlTextWriter writer)
        {
            writer.Write("                <div class=\"col-xl col-lg-12 sub-container-parrent\">\n                    <div class=\"sub-container\">\n");
            WriteDropdownHeader(writer, Resources.PrepareInfo);
            writer.Write("                        <div class=\"sub-container sub-block-background exam-info\">\n                            <div class=\"row\">\n                                <div class=\"col pe-1\">\n                                    <div id=\"result-mobile\" class=\"field-title\">");
            writer.Write(ExamResources.ResultTitle);
            writer.Write("</div>\n                                    <div class=\"test-result ");
            // There are three outcomes. An unfinished attempt gets empty result text and no extra
            // class. A finished, passed attempt gets the passed class and PreparePassed. A
            // finished, failed attempt gets PrepareNoPassed with no class. Passed is never read
            // while Finished is false.
            writer.Write(Model.Finished && Model.Passed ? "passed" : string.Empty);
            writer.Write("\">");
            writer.Write(!Model.Finished ? string.Empty : Model.Passed ? Resources.PreparePassed : Resources.PrepareNoPassed);
            writer.Write("</div>\n                                </div>\n");
            // The ticket number is joined to the TicketNumberSymbol resource by string
            // concatenation and then HTML-encoded as one value, so a symbol '#' and ticket 12
            // display as '#12'.
            WriteLabeledValue(writer, "col ps-1", ExamResources.TicketNumber, ExamResources.TicketNumberSymbol + Model.TicketNumber);
            writer.Write("                            </div>\n                            <div class=\"row\">\n");
            // StartTime and TimeSpent pass through the object parameter of WriteLabeledValue, so
            // they appear in whatever form their ToString gives.
            WriteLabeledValue(writer, "col pe-1", ExamResources.StartDate, Model.StartTime);
            WriteLabeledValue(writer, "col ps-1", ExamResources.TimeSpent, Model.TimeSpent);
            writer.Write("                            </div>\n                            <div class=\"row\">\n");
            WriteLabeledValue(writer, "col pe-1", ExamResources.ErrorsCount, Model.ErrorsCount);
            WriteLabeledValue(writer, "col ps-1", ExamResources.MaxErrorsCount, Model.MaxErrorsCount);
            writer.Write("                            </div>\n                        </div>\n                    </div>\n                </div>\n");
        }

        /// <summary>
        /// The using block matters: disposing the form writes its closing tag, so the hidden input
        /// and the submit button must be written inside it. BeginForm posts by default, here to the
        /// Content controller's ShowThemes action, with MaterialId as the id route value.
        /// </summary>
        private void WriteContinueForm(HtmlTextWriter writer)
        {
            using (Html.BeginForm(new { controller = "Content", action = "ShowThemes", id = Model.MaterialId }))
            {
                writer.Write("<input type=\"hidden\" name=\"ProfileId\" value=\"");
                // ProfileId travels as a posted form field rather than a route value. It is
                // converted to text and attribute-encoded before it is placed in the value
                // attribute.
                writer.Write(HttpUtility.HtmlAttributeEncode(Convert.ToString(Model.ProfileId)));
                writer.Write("\" />\n                <button id=\"Next\" class=\"btn calvanex-btn\" type=\"submit\">");
                writer.Write(Resources.ContinueLearning);
                writer.Write("</button>\n        ");
            }
        }

        /// <summary>
        /// Writes a panel heading with its collapse icon. The icon starts with dropdown-icon-open,
        /// which PageStyles rotates by 180 degrees to match the expanded panel. The client click
        /// handler swaps it with dropdown-icon-close and hides the element that follows this
        /// dropdown-container. The icon has display none above 961px, so panels can be collapsed
        /// only on narrower screens. The title is written unencoded, so callers pass resource text.
        /// </summary>
        private static void WriteDropdownHeader(HtmlTextWriter writer, string title)
        {
            writer.Write("                        <div class=\"dropdown-container\">\n                            <div class=\"sub-block-title text-left\">");
            writer.Write(title);
            writer.Write("</div>\n                            <div class=\"dropdown-icon dropdown-icon-open\">\n                                <svg xmlns=\"http://www.w3.org/2000/svg\" width=\"32\" height=\"32\" viewBox=\"0 0 32 32\">\n                                    <path data-name=\"Path 21201\" d=\"m16.6 18.7 3.6-4.3a.8.8 0 0 0-.7-1.4h-7.1a.9.9 0 0 0-.7 1.4l3.6 4.3a.9.9 0 0 0 1.3 0z\" style=\"fill:#2d89dc\"/>\n                                </svg>\n                            </div>\n                        </div>\n");
        }

        /// <summary>
        /// Writes a desktop-only title and a one-line tooltip value. The matching mobile copy is
        /// written separately by WriteMobileField.
        /// </summary>
        private static void WriteTooltipField(HtmlTextWriter writer, string title, string value)
        {
            writer.Write("                            <div class=\"field-title desktop-show\">");
            writer.Write(title);
            writer.Write("</div>\n");
            WriteTooltipValue(writer, value, "field-value-text");
        }

        /// <summary>
        /// Writes a clamping tooltip block: a text div, the more-info image and a span holding the
        /// same encoded value. resize looks these up with children('div'), children('img') and
        /// children('span'), so the three must stay direct children. The span is the text resize
        /// copies back into the div before each clamp, because clamping replaces the div's text.
        /// textClass chooses between one-line and two-line clamping.
        /// </summary>
        private static void WriteTooltipValue(HtmlTextWriter writer, string value, string textClass)
        {
            writer.Write("                            <div class=\"field-value custom-tooltip desktop-show\">\n                                <div class=\"");
            writer.Write(textClass);
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</div>\n                                " + MoreInfoImage + "\n                                <span>");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</span>\n                            </div>\n");
        }

        /// <summary>
        /// A null titleId writes no id attribute, and only the employee name passes one. The title
        /// is written unencoded, so callers pass resource text.
        /// </summary>
        private static void WriteMobileField(HtmlTextWriter writer, string title, string value, string titleId)
        {
            writer.Write("                            <div class=\"field-title mobile-show\"");
            if (titleId != null)
            {
                writer.Write(" id=\"");
                writer.Write(titleId);
                writer.Write("\"");
            }
            writer.Write(">");
            writer.Write(title);
            writer.Write("</div>\n");
            WriteMobileValue(writer, value);
        }

        /// <summary>
        /// Mobile values are HTML-encoded but not clamped. Below 961px the field-value-text rule
        /// gives them full width and no maximum height.
        /// </summary>
        private static void WriteMobileValue(HtmlTextWriter writer, string value)
        {
            writer.Write("                            <div class=\"field-value mobile-show\">\n                                <div class=\"field-value-text\">");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</div>\n                            </div>\n");
        }

        /// <summary>
        /// Shared by the course and result panels. columnClass sets the Bootstrap column and
        /// padding. Because value is an object, numbers and other types go through the object
        /// overload of HtmlEncode, which encodes their string form.
        /// </summary>
        private static void WriteLabeledValue(HtmlTextWriter writer, string columnClass, string title, object value)
        {
            writer.Write("                                <div class=\"");
            writer.Write(columnClass);
            writer.Write("\">\n                                    <div class=\"field-title\">");
            writer.Write(title);
            writer.Write("</div>\n                                    <div class=\"field-value field-value-text\">");
            writer.Write(HttpUtility.HtmlEncode(value));
            writer.Write("</div>\n                                </div>\n");
        }

        /// <summary>
        /// The media blocks apply cumulatively and are ordered from widest to narrowest, so a later
        /// block overrides an earlier one on small screens. For .btn-print at a 400px-wide screen,
        /// the 961px block sets 50px, the 641px block 36px, and the 429px block 50px again, so 50px
        /// wins. At 300px the 321px block also applies and gives 36px. Below 961px, desktop-show is
        /// hidden and mobile-show is shown with !important, which is how the duplicated fields
        /// switch.
        /// </summary>
        private const string PageStyles = @"    <style>
        html, body {
            height: 100%;
            width: 100%;
            margin: 0;
            padding: 0;
        }
        div.wrapper{
            height: 100%;
            display: flex;
            flex-flow: column;
        }
        #head {
            padding: 0;
        }
        #main{
            position: absolute;
            top: 80px;
            bottom: 0;
            width: 100%; 
            overflow-y: auto;
            padding-top: 10px;
        }

        .dropdown-icon {
            display: none;
        }

        .dropdown-icon-open {
            transform: rotate(180deg);
        }

        .dropdown-icon-close {
            transform: rotate(0);
        }

        .dropdown-show {
            display: block;
        }

        .dropdown-hide {
            display: none;
        }

        .course-title {
            align-items: center;
        }

        .result-btn-container {
            justify-content: flex-end;
            padding-left: 0.5rem;
            padding-right: 0.5rem;
            padding-bottom: 1rem;
        }

        div.custom-tooltip .exam-area-value {
            width: 86%;
        }

        .desktop-show {
            display: block;
        }

        .mobile-show {
            display: none;
        }

        .block-title-result {
            font-size: 20px;
            color: #212529;
        }

        @media screen and (max-width: 961px) {
            #head {
                height: auto;    
            }

            body {
                min-width: 300px;    
            }

            div.wrapper {
                height: 100%;    
            }

            #main {
                margin-top: 20px;
                padding-top: 0;
                position: relative;
                top: 0;
                overflow: hidden;
            }

            .block-title {
                padding-top: 0;
                font-size: 20px;
                font-weight: 500;
            }

            .answer-main-title {
                font-size: 20px;
                border-bottom: solid 1px #bdc6ce;
                padding-bottom: 15px;
                margin-bottom: 15px;
            }

            .block-title-border-bottom {
                display: none;
            }

            .field-value-text {
                width: 100%;
                max-height: none;
            }

            .main-content-div {
                width: 100%;
                height: calc(100% - 20px);
            }

            .exam-result .calvanex-btn {
                margin: 0;
            }

            .disable-x-padding {
                padding-left: 0 !important;
                padding-right: 0 !important;
            }

            .table .row.min-row-size {
                min-width: auto;
            }

            .sub-container-parrent {
                padding-left: 16px;
                padding-right: 16px;
                padding-bottom: 20px !important;
            }

            .sub-container {
                min-width: auto;
                max-height: none;
                padding-top: 0;
                padding-left: 14px;                
                padding-right: 14px;
                border-radius: 6px;
                box-shadow: 4px 0px 8.87px 0px rgba(0, 0, 0, 0.07);
                background: #ffffff;
            }

            .sub-container.sub-block-background {
                width: 100%;
                margin-top: 0;
                padding-left: 0;
                min-width: auto;
                border-radius: 0;
                box-shadow: none;
            }

            .dropdown-container {
                display: flex;
                flex-direction: row;
                justify-content: space-between;
                min-height: 60px;
                align-items: center;
            }

            .dropdown-icon {
                display: block;
            }

            .sub-container .sub-block-title {
                font-size: 13px;
                color: #919399;
                line-height: 18px;
            }

            .sub-container .exam-info {
                flex-direction: row;
                flex-wrap: wrap;
            }

            .sub-container .field-title {
                font-size: 11px;
                color: #919399;
            }

            .sub-container .field-value-text {
                font-size: 13px;
                color: #212529;
            }
    
            .course-info .field-value-text,
            .exam-info .field-value-text,
            .exam-info .test-result {
                font-size: 13px;
            }

            .exam-info .row {
                width: 50%;
                margin-left: 0;
                margin-right: 0;
            }

            .exam-info .col.pe-1,
            .exam-info .col.ps-1 {
                width: 50%;
                padding-left: 0 !important;
                padding-right: 0 !important;
            }

            .result-btn-container {
                padding-left: 15px;
                justify-content: flex-start;
            }

            .result-btn-container .calvanex-btn:first-child {
                margin-left: 0;
            }

            .result-btn-container .btn-word,
            .px-5.btn-container .btn-word  {
                margin-left: 16px;
            }

            .result-btn-container .calvanex-button,
            .px-5.btn-container .calvanex-button {
                margin-left: 30px;
            }

            .btn-container {
                padding-left: 15px !important;
                justify-content: flex-start;
            }

            .btn-print,
            .btn-word {
                width: 50px !important;
                height: 50px !important;
                color: transparent !important;
                background-repeat: no-repeat !important;
                background-position-x: center !important;
                background-position-y: center !important;
            }

            .btn-print {
                background-image: url(/Content/Images/printer.svg) !important;
            }

            .btn-word {
                background-image: url(/Content/Images/word-icon.svg) !important;
            }

            .btn-print:hover,
            .btn-word:hover {
                cursor: pointer;
                color: transparent !important;
                background-color: transparent !important;
            }

            .btn-container {
                flex-wrap: nowrap;
            }

            #next.calvanex-btn {
                width: 220px;
                height: 50px;
                display: flex;
                justify-content: center;
                align-items: center;
            }

            #next.calvanex-btn span.calvanex-button-text {
                white-space: nowrap;
                font-size: 16px;
            }

            .page-size-warapper {
                display: none;
            }

            .answer-list .body {
                padding-left: 0 !important;
                padding-right: 0 !important;
            }

            .body + .row.min-row-size {
                display: none;
            }

            .answer-container {
                min-width: auto !important;
                font-size: 13px !important;
            }

            .answer-container .background {
                padding: 20px 20px 20px 20px;
                flex-direction: column;
            }

            .answer-container .background .pe-4 {
                padding-left: 0;
                max-width: none;
            }
    
            .answer-container .background .col-2.ps-0 {
                max-width: none;
                padding-left: 0;
                padding-right: 0;
                width: 100%;
            }

            .answer-container .background .col-9.pe-4 {
                padding-right: 0 !important;
                width: 100%;
            }

            .even .background {
                background-color: #f0f3f8;
            }

            .answer-container .question-number .question,
            .answer-container .result {
                font-size: 13px;
            }

            .answer-container .field-title {
                font-size: 11px;
                color: #919399;
            }

            .answer-container .question {
                font-size: 17px;
                color: #212529;
            }

            .answer-container .background .question-number,
            .answer-container .background {
                display: flex;
                align-items: baseline;
            }

            .question-result {
                display: block;
                align-items: baseline;
            }

            .matched-answer {
                padding: 5px;
            }

            .body table,
            .matched-answer table {
                table-layout: fixed;
            }

            .matched-answer table td {
                background-image: none;
                word-break: break-all;
            }

            .matched-answer td:last-child>div {
                margin-left: 30px;
            }

            .answer-content img {
                max-width: 100%;
                height: auto;
            }

            .matched-answer td:first-child > div {
                margin-right: 0;
            }

            .body table img {
                width: 100%;
                max-width: 100%;
                height: auto;
            }

            .desktop-show {
                display: none !important;
            }

            .mobile-show {
                display: block !important;
            }

            .table .row.min-row-size {
                display: none;    
            }

            .body + .row.min-row-size {
                display: flex;
                width: auto;
                margin-right: 0px;
                margin-left: 0px;
                padding-right: 0px;
                padding-left: 0px;
            }

            .paging.paging-bottom.paging-right,
            .paging.paging-top.paging-right {
                display: none;
            }

            .row.min-row-size > .col {
                display: none;
            }

            .row.min-row-size > div {
                width: 100%;
            }

            .mobile-paging-buttons {
                padding: 0;
                gap: 20px;
            }

            .btn.calvanex-btn.back-page, 
            .btn.calvanex-btn.next-page {
                width: 100%;
                min-width: 130px;
            }

            .page-background {
                background-color: #ffffff;
            }

            .continue-learning,
            .continue-learning-bottom {
                padding-left: 16px !important;
                padding-right: 16px !important;
            }

            .continue-learning-bottom {
                padding-top: 0 !important;
            }

            .continue-learning,
            .continue-learning-bottom {
                flex-direction: column;
            }
            
            .continue-learning .btn.calvanex-btn,
            .continue-learning-bottom .btn.calvanex-btn {
                width: 100%;
            }

            .continue-learning-bottom form {
                padding: 0px !important;
            }

            div.bottom-indent {
                height: 20px;
            }

            .calvanex-dialog-alternative {
                width: auto !important;
                border-radius: 4px;
            }

            .calvanex-dialog-alternative .calvanex-dialog-title {
                font-size: 17px;
                line-height: 24px;
                color: #212529;
            }

            .desktop-show {
                display: none;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin: 0 0 20px 0;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar-close {
                position: absolute;
                width: 24px;
                height: 24px;
                right: 16px;
                top: 20px;
                display: block;
                background: url(/Content/Images/new_close_icon_24.svg) no-repeat;
            }

            .calvanex-dialog-alternative .field-title, 
            .calvanex-dialog-alternative .answer-title {
                color: #919399;
                font-family: Roboto;
                font-size: 13px !important;
                font-style: normal;
                font-weight: 400;
                line-height: 13px;
            }

            .calvanex-dialog-alternative .field-title {
                padding-top: 0;
                padding-bottom: 2px;
            }

            .calvanex-dialog-alternative .answer-title {
                padding: 10px 0 20px;
            }

            .calvanex-dialog-alternative .question {
                color: #212529;
                font-family: Roboto;
                font-size: 13px;
                font-style: normal;
                font-weight: 500;
                line-height: 18px;
            }

            .calvanex-dialog-alternative .answer-content>div>div {
                padding-bottom: 10px;
            }

            .calvanex-dialog-alternative .answer-content .answer-content>div>div {
                padding-bottom: 0 !important;
            }

            .calvanex-dialog-alternative #show-question-info .disable-text {
                color: #919399 !important;
            }

            .calvanex-dialog-alternative .calvanex-dialog-buttonpane>.calvanex-button-alternative {
                width: 100%;
            }

            .calvanex-dialog-alternative .calvanex-dialog-content {
                margin-bottom: 35px;
            }

            .answer-content {
                font-family: Roboto;
                font-size: 13px;
                font-weight: 400;
                font-stretch: normal;
                font-style: normal;
                line-height: 18px;
                letter-spacing: normal;
                text-align: left;
            }

            .block-title-result {
                padding-bottom: 18px;
                font-size: 15px;
                font-weight: 500;
                color: #212529;
            }

            .block {
                padding: 0px !important;
            }
        }

        @media screen and (max-width: 961px) and (orientation: landscape) {
            .main-content-div {
                width: 100%;
                height: calc(100% - 20px);
            }

            .question-result {
                display: block;
                align-items: baseline;
            }
        }

        @media screen and (max-width: 641px) {
            .block-title {
                font-size: 20px;
                color: #212529;
            }

            .question-number .field-title {
                font-size: 14px !important;
            }

            .course-info .field-value-text,
            .sub-container .field-value,
            .exam-info .test-result {
                font-size: 13px;
            }

            .answer-container .question-number .question {
                font-size: 12px;
            }

            .answer-container .question {
                font-size: 17px;
                color: #212529;
            }

            .answer-container .result {
                font-size: 13px !important;
            }

            #next.calvanex-btn {
                width: 170px;
                height: 36px;
            }

            #next.calvanex-btn span.calvanex-button-text {
                font-size: 12px;
            }

            .btn-print,
            .btn-word {
                width: 36px !important;
                height: 36px !important;
            }

            .px-5.btn-container .btn-word,
            .px-5.btn-container .calvanex-button {
                margin-left: 23px;
            }

            .calvanex-dialog-alternative .calvanex-dialog-title {
                font-size: 17px;
                line-height: 24px;
                color: #212529;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin: 0 0 10px 0;
            }

            .answer-container .answer-title {
                font-size: 13px !important;
                font-style: normal;
                color: #919399;
            }

            .answer-content {
                font-family: Roboto;
                font-size: 13px;
                font-weight: 400;
                font-stretch: normal;
                font-style: normal;
                line-height: 18px;
                letter-spacing: normal;
                text-align: left;
            }
        }

        @media screen and (max-width: 429px) {
            #employee-fio-mobile,
            #result-mobile {
                padding-top: 0px;
            }

            .block-title {
                font-size: 20px;
                color: #212529;
            }

            .exam-area-value {
                font-size: 13px;
            }

            .course-info .field-value-text {
                font-size: 13px;
                color: #212529;
            }

            .sub-container .course-info {
                margin-right: 0;
                margin-left: 0;
                flex-direction: column;
            }

            .course-info .col-4.pe-1,
            .course-info .col.px-1 {
                padding-right: 0 !important;
                padding-left: 0 !important;
            }

            .sub-container .exam-info {
                flex-direction: column;
                flex-wrap: nowrap;
            }

            .exam-info .row {
                width: 100%;
                flex-direction: column;
                flex-wrap: nowrap;
            }

            .exam-info .col.pe-1,
            .exam-info .col.ps-1 {
                width: 100%;
            }

            .exam-info .test-result,
            .exam-info .field-value-text {
                font-size: 13px;
            }

            .result-btn-container {
                padding-left: 16px;
                padding-right: 16px;
                justify-content: space-between;
            }

            .result-btn-container .calvanex-btn {
                margin-left: 0;
            }

            .px-5.btn-container {
                padding-left: 15px !important;
                padding-right: 15px !important;
                justify-content: space-between;
            }

            #next.calvanex-btn {
                width: 220px;
                height: 50px;
            }

            #next.calvanex-btn span.calvanex-button-text {
                font-size: 16px;
            }

            .btn-print, .btn-word {
                width: 50px !important;
                height: 50px !important;
            }

            .answer-container .field-title,
            .answer-container .answer-title {
                font-size: 13px !important;
                font-style: normal;
                color: #919399;
            }

            .answer-container .question-number .question {
                font-size: 13px;
            }

            .answer-container .question {
                font-size: 17px;
                color: #212529;
            }

            .calvanex-dialog-alternative .calvanex-dialog-title {
                font-size: 17px;
                line-height: 24px;
                color: #212529;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin: 0 0 10px 0;
            }

            .answer-content {
                font-family: Roboto;
                font-size: 13px;
                font-weight: 400;
                font-stretch: normal;
                font-style: normal;
                line-height: 18px;
                letter-spacing: normal;
                text-align: left;
            }
        }

         @media screen and (max-width: 321px) {
             .block-title {
                 font-family: Roboto;
                 font-size: 20px;
                 font-style: normal;
                 font-weight: 500;
                 line-height: 20px;
                 margin-bottom: 18px;
                 color: #212529;
             }

             .sub-block-background {
                 padding-bottom: 0;
                 margin: 0;
             }

             .sub-container.sub-block-background .field-title {
                 font-size: 11px !important;
                 padding-top: 0;
                 margin: 0;
                 color: #919399;
                 font-family: Roboto;
                 font-style: normal;
                 font-weight: 400;
                 line-height: 13px; 
             }

             .field-value {
                 padding-top: 2px;
                 padding-bottom: 20px;
             }

             .sub-container .field-value-text {
                 color: #212529;
                 font-family: Roboto;
                 font-size: 13px;
                 font-style: normal;
                 font-weight: 500;
                 line-height: 18px;
             }

             .course-title{
                 padding-bottom: 20px;
             }

             .course-info {
                 flex-direction: column;
             }

             .course-info.row {
                 margin-right: 0;
                 margin-left: 0;
             }

             .course-info .col-4.pe-1,
             .course-info .col.px-1 {
                 padding-left: 0 !important;
             }

             .exam-info .row {
                 margin-right: 0;
                 margin-left: 0;
                 flex-direction: column;
             }

             .exam-info .row .col.pe-1,
             .exam-info .row .col.ps-1 {
                 padding-left: 0 !important;
             }

            .px-5.btn-container,
            .result-btn-container {
                justify-content: space-between;
                padding-left: 9px;
                padding-right: 9px;
            }

            .px-5.btn-container .btn-word,
            .px-5.btn-container .calvanex-button {
                margin-left: 0;
            }

            .result-btn-container .calvanex-btn {
                width: 170px;
            }

            #next.calvanex-btn {
                width: 170px;
                height: 36px;
            }

            .btn-print, .btn-word {
                width: 36px !important;
                height: 36px !important;
            }

            #next.calvanex-btn span.calvanex-button-text {
                font-size: 12px;
            }

            .exam-info .test-result {
                padding-top: 2px;
                letter-spacing: 0.13px;
                text-align: left;
                font-family: Roboto;
                font-size: 13px;
                font-style: normal;
                font-weight: 500;
                line-height: 18px;
                margin-bottom: 20px;
            }

            .answer-container .question {
                color: #212529;
                font-family: Roboto;
                font-size: 17px;
                font-style: normal;
                font-weight: 500;
                line-height: 24px;
            }

            .continue-learning form {
                padding-left: 16px;
                padding-right: 16px;
                padding-bottom: 30px;
                width: 100%;
            }

            .exam-result .calvanex-btn {
                width: 100%;
            }

            .answer-main-title {
                color: #212529;
                font-family: Roboto;
                font-size: 20px;
                font-style: normal;
                font-weight: 500;
                line-height: 26px;
                margin-bottom: 15px;
            }

            .block-title-border-bottom {
                border-top: solid 1px #bdc6ce;
                margin-top: 0;
                padding-top: 0;
                height: 100%;
                stroke-width: 0.5px;
                margin-bottom: 15px;
            }

            .answer-container .field-title {
                color: #919399;
                font-family: Roboto;
                font-size: 11px;
                font-style: normal;
                font-weight: 400;
                line-height: 18px; 
            }

            .question-number .question {
                color: #212529;
                font-family: Roboto;
                font-size: 15px !important;
                font-style: normal;
                font-weight: 500;
                line-height: 20px;
            }

            .answer-container .background {
                padding: 6px 20px 20px 20px;
            }

            .answer-container {
                padding-right: 16px;
                padding-left: 16px;
            }

            .answer-list {
                padding: 15px 0;
            }

            .answer-container .background .question-number, .answer-container .background .question-result {
                FLEX-WRAP: wrap;
            }

            .question-result {
                padding-top: 3px;
            }

            .question-result .result {
                width: 100%;
                padding-top: 11px;
            }

            .question-result .field-title {
                padding-right: 0;
            }

            .answer-container .answer-title {
                padding: 15px 0 10px 0px;
                color: #919399;
                font-family: Roboto;
                font-size: 13px;
                font-style: normal;
                font-weight: 400;
                line-height: 18px; 
                font-style: normal;
            }

            .answer-content {
                font-family: Roboto;
                font-size: 13px;
                font-weight: 400;
                font-stretch: normal;
                font-style: normal;
                line-height: 18px;
                letter-spacing: normal;
                text-align: left;
            }

            .answer {
                padding: 10px;
            }

            .radio-mark {
                margin: 0px 10px 0px 0px;
            }

            .table .body .answer-content ul {
                padding-left: 11px;
            }

            .multiple-answer .answer-content li {
                padding-left: 34px;
            }

            .answer-container .row {
                margin-right: -16px;
                margin-left: -16px;
                box-shadow: none;
            }

            .hand-writen-answer .answer-content {
                padding-left: 15px !important;
            }

            .main-div {
                background-color: #ffffff;
            }

            .pm-0 {
                padding: 0 !important;
            }

            .answer {
                border-radius: 4px;
            }

            .answer-list {
                padding: 0;
            }
        
            .block {
                margin-bottom: 0;
            }

            .continue-learning-bottom form {
                padding: 20px 16px 16px 16px !important;
                width: 100%;
            }

            .exam-area-value {
                font-size: 13px;
            }

            .exam-area {
                padding-left: 10px !important;
            }

            .calvanex-dialog-alternative {
                width: auto !important;
                border-radius: 4px;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin: 0 0 10px 0;
            }

            .calvanex-dialog-alternative .calvanex-dialog-title {
                font-size: 17px;
                line-height: 24px;
                color: #212529;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar-close {
                position: absolute;
                width: 24px;
                height: 24px;
                right: 16px;
                top: 20px;
                display: block;
                background: url(/Content/Images/new_close_icon_24.svg) no-repeat;
            }

            #show-question-info .answer-container {
                padding: 0 !important;
            }

            #show-question-info .justify-content-start {
                margin-right: 0;
                margin-left: 0;
            }

            #show-question-info .pe-4 {
                padding: 0 !important;
            }

            .answer-container .result .row {
                margin-right: 0;
                margin-left: 0;
            }

            .calvanex-dialog-alternative .calvanex-dialog-titlebar {
                margin: 0 0 10px 0;
            }

        }        
    </style>
";
    }
}
