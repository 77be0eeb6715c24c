/*
 * Renders the ticket settings form for a course. The form has inputs for ticket count, questions
 * per ticket, allowed mistakes and topic distribution type, plus a topic table whose Percent
 * column uses the "percent-template" script. FrameworkInitialize registers __RenderTree as the
 * render delegate, so the markup is written directly to the output at render time instead of being
 * built as child controls. Each input carries a data-bind attribute that links it to a client-side
 * property. That property's name often differs from the server model's name, for example
 * TicketsAmount and TicketAmount.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using Calvanex;
using Calvanex.Domain.Catalogue;
using Calvanex.I18N.Domain;
using Calvanex.Core.Mvc;
using Calvanex.UI.Helpers;
namespace Calvanex.CoursesCreator.Views.CreateCourse
{
    public class CreateTicketsUserControl : CalvanexViewUserControl<Calvanex.CoursesCreator.ViewModels.CreateTicketsViewModel>
    {

        #region Initialize Code Block

        /// <summary>
        /// These statics are shared across all instances of this control, not kept per request.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        private static int __autoHandlers;

        public CreateTicketsUserControl()
        {
            // Associates the control with its .ascx source path.
            this.AppRelativeVirtualPath = "~/Views/CreateCourse/CreateTickets.ascx";
            if ((__initialized == false))
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Reads and writes a static field, so every instance shares the value.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }

            set
            {
                __autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #endregion

        #region Code Block Methods

        /// <summary>
        /// Called through the render delegate set in __BuildControlTree. It writes markup to
        /// __output in document order, so moving a Write call moves that element on the page.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Posts to the CreateTickets action of the CreateCourse controller with browser
            // autocomplete off. Disposing the form at the end of the using block closes it.
            using (System.Web.Mvc.Html.FormExtensions.BeginForm(this.Html, "CreateTickets", "CreateCourse", System.Web.Mvc.FormMethod.Post, new {autocomplete="off"}))
            {
                __output.Write("<h1 class=\"title\"></h1>\n<div class=\"block\">\n    <table id=\"ticket-options\" class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.TicketsAmount));
                __output.Write("</th>\n            <td>\n                ");
                // Carries BranchId in the post. The client's Id property fills its value through
                // the data-bind.
                __output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor(this.Html, m => m.BranchId, new Dictionary<string, object> { { "data-bind", "value: Id" } }));
                __output.Write("\n\n                <div class=\"validation-message\">\n                    ");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.TicketsAmount));
                __output.Write("\n                </div>\n\n                ");
                // Client binding names differ from server names: TicketsAmount maps to
                // TicketAmount, QuestionsInTicket to TicketSize, and AllowedMistakesCount to
                // MaxErrors. Renaming one side alone breaks the link.
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.TicketsAmount, new Dictionary<string, object> { { "data-bind", "value: TicketAmount" } }));
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.QuestionsInTicket));
                __output.Write("</th>\n            <td>\n                <div class=\"validation-message\">\n                    ");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.QuestionsInTicket));
                __output.Write("\n                </div>\n\n                ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.QuestionsInTicket, new Dictionary<string, object> { { "data-bind", "value: TicketSize" } }));
                __output.Write("\n            </td>\n        </tr>\n        <tr id=\"allowedMistakesCountRow\">\n            <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.AllowedMistakesCount));
                __output.Write("</th>\n            <td>\n                 ");
                // MVC turns the underscore in data_bind into a hyphen, giving data-bind. The
                // checkbox is hidden but still posted. CheckBoxFor also emits a hidden false
                // input, so an unchecked box binds as false rather than missing.
                __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(this.Html, m => m.IsQuestionnaire, new { data_bind="checked: IsQuestionnaire", style="display: none" } ));
                __output.Write("\n                <div class=\"validation-message\">\n                    ");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.AllowedMistakesCount));
                __output.Write("\n                </div>\n\n                ");
                __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(this.Html, m => m.AllowedMistakesCount, new Dictionary<string, object> { { "data-bind", "value: MaxErrors" } }));
                __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
                __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(this.Html, m => m.TopicDistributionType));
                __output.Write("</th>\n            <td>\n                <div class=\"validation-message\">\n                    ");
                __output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor(this.Html, m => m.TopicDistributionType));
                __output.Write("\n                </div>\n                ");
                // Uses the project's own DropDownListFor with an explicit id. It calls
                // topicDistributionTypeChange with the element on every change, so the client must
                // define that function.
                __output.Write(Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor(this.Html, m => m.TopicDistributionType, new Dictionary<string, object> { { "data-bind", "value: TopicDistributionType" }, { "id", "topic-distribution-type" }, { "onChange", "topicDistributionTypeChange(this);" } }));
                // This method renders the percentage-validation div empty and never fills it.
                __output.Write("\n            </td>\n        </tr>\n    </table>\n</div>\n\n<div id=\"percentage-validation\" class=\"validation-message\"></div>\n\n");
                // Builds the topic table with Name and Percent columns at 50% each, with sorting
                // and paging off. OmitTemplates is set, so the Percent column's TemplateId must
                // match a script rendered elsewhere, such as the "percent-template" block. It is
                // called as a statement, and its result is not passed to __output.
                Calvanex.UI.Helpers.TableHelpers.Table(this.Html, new Calvanex.UI.Helpers.TableOptions
                {
                    Columns = new Calvanex.UI.Helpers.ColumnOptions[] {
                        new Calvanex.UI.Helpers.ColumnOptions("Name", TestTemplate.ColumnName, "50%", true, null),
                        new Calvanex.UI.Helpers.ColumnOptions("Percent", TestTemplate.ColumnPercent, "50%", true, null) {TemplateId = "percent-template"},
                    },
                    DeferredInitializationScriptRendering = true,
                    OmitTemplates = true,
                    Sorting = false,
                    Paging = false,
                }, new { @class = "topics-distribution" });
            }
        }

        private void __BuildControlTree(CreateTicketsUserControl __ctrl)
        {
            // Makes __RenderTree this control's render routine, so rendering depends on this call
            // being made during initialization.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Runs the base setup and string resource pointer first, then registers the render
        /// delegate, before any rendering can happen.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }

        #endregion
    }
}
