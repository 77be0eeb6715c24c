/*
 * Renders the report-generator view for a ReportGeneratorViewModel. It writes a POST form to
 * ReportGenerator.Generate keyed by the model's Guid, whose body comes from the ReportModel child
 * action, then two virtual-scrolling group widgets and an inline script. FrameworkInitialize
 * registers RenderView as the render delegate, so all output comes from that one method, written
 * in order. The script ties the widgets together: a dialog around the editable group list loads
 * groups by POST when it opens, marking those already chosen in the view-only list, and its choose
 * button copies the selection back. FilterByPeriod lets a multiselect send the current start and
 * end dates with its requests.
 */
namespace Calvanex.ReportGenerator.Views.Private
{
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.ReportGenerator.ViewModels;
    using UI.LearningCenter.Helpers;

    /// <summary>
    ///		A strongly typed user control class with declared variables generated for all controls.
    /// </summary>
    public class ModelUserControl : CalvanexViewUserControl<ReportGeneratorViewModel>
    {
        public ModelUserControl()
        {
            // Sets the app-relative path the control reports as its own, which ASP.NET uses as the
            // base for resolving relative paths in this control.
            AppRelativeVirtualPath = "~/Views/Private/Model.ascx";
        }

        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        /// <summary>
        /// Profile property.
        /// </summary>
        protected DefaultProfile Profile
        {
            // The cast throws InvalidCastException if the request's profile is of another type.
            get { return (DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The control's rendering goes through RenderView in place of the default rendering of
            // child controls.
            SetRenderMethodDelegate(RenderView);
        }

        private void RenderView(HtmlTextWriter writer, Control container)
        {
            // Comes before BeginForm so the form and fields rendered below are produced with
            // client validation enabled.
            Html.EnableClientValidation();

            // The form id embeds the model Guid as Report-{Guid}, so forms for different reports
            // get distinct ids. Turning autocomplete off stops the browser from prefilling fields.
            var formAttributes = new
            {
                id = string.Format("Report-{0}", Model.Guid),
                autocomplete = "off"
            };

            // Disposing the form at the end of the using block writes the closing form tag, so the
            // hidden field and the child action output fall inside the form.
            using (Html.BeginForm("Generate", "ReportGenerator", FormMethod.Post, formAttributes))
            {
                // Posts the Guid back to Generate as reportId along with the report fields.
                writer.Write(Html.Hidden("reportId", Model.Guid));
                writer.Write("\n\t");
                // Runs the ReportModel child action for the same report and writes its output in
                // place, supplying the form's fields.
                Html.RenderAction("ReportModel", new { reportId = Model.Guid });
            }

            // Editable group list shown inside the dialog. The script finds it by the id
            // scrolling-group, reads its branches and sets its search and items.
            var groupOptions = new ScrollingOptions
            {
                Id = "scrolling-group",
                ScrollingContainerId = "scrolling-group-container",
                Height = 500,
                Locale = CultureInfo.CurrentUICulture.Name
            };
            ScrollingHelper.VirtualScrolling(Html, groupOptions);

            writer.Write("<div hidden>\n    <div id=\"test\">\n        ");

            // View-only list of chosen groups. ButtonLinkId names the button whose click handler
            // in the script opens the dialog.
            var groupViewOptions = new ScrollingOptions
            {
                Id = "scrolling-group-view",
                ScrollingContainerId = "scrolling-group-view-container",
                ButtonLinkId = "scrolling-group-btn",
                ButtonLinkTitle = I18N.Calvanex.Employee.GroupSelect,
                ViewOnly = true,
                Locale = CultureInfo.CurrentUICulture.Name
            };
            ScrollingHelper.VirtualScrolling(Html, groupViewOptions);

            // Sets up the dialog on the editable list's container: closed until the button is
            // clicked, modal, 610 wide and not resizable. Localized title and button labels are
            // spliced between literal script fragments.
            writer.Write("</div>\n</div>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $('#scrolling-group-container').olimpdialog({\n                autoOpen: false,\n                width: 610,\n                title: '");
            writer.Write(I18N.Domain.Group.TitleTreeDialog);
            writer.Write("',\n                resizable: false,\n                modal: true,\n                buttons: {\n                    '");
            writer.Write(I18N.Calvanex.Shared.ChooseBtn);
            // Choose copies the editable list's branches into the view-only list's items and hides
            // the view container when nothing was chosen. For example, zero branches leaves the
            // container hidden.
            writer.Write("': function () {\n" +
                         "                        $(\"#scrolling-group-view-container\").show();\n\n" +
                         "                        var groups = $(\"#scrolling-group\")[0];\n" +
                         "                        var groupsView = $(\"#scrolling-group-view\")[0];\n" +
                         "                        groupsView.items = groups.branches;\n\n" +
                         "                        if (groupsView.items.length === 0)\n" +
                         "                            $(\"#scrolling-group-view-container\").hide();\n\n" +
                         "                        $(this).olimpdialog('close');\n" +
                         "                    },\n" +
                         "                    '");
            writer.Write(I18N.Calvanex.Shared.CancelBtn);
            // On open, the dialog enables search and POSTs for the current user's groups. Each
            // returned group whose id matches an already selected view item is flagged selected
            // before assignment, so reopening keeps earlier choices, and the dialog is then
            // recentred. FilterByPeriod seeds dates in dd.mm.yy format from report-field-1 and
            // report-field-2 and updates them on datepicker selection and on keyup, debounced by
            // 250 ms. The multiselect named by inputId then adds both dates to its requests.
            writer.Write("': function() {\n" +
                         "                        $(this).olimpdialog('close');\n" +
                         "                    }\n" +
                         "                },\n" +
                         "                onOpen: function(event) {\n" +
                         "                    var groups = $(\"#scrolling-group\")[0];\n" +
                         "                    groups.search = true;\n\n" +
                         "                    var dialog = event.uiDialog[0];\n" +
                         "                    $.post('/Admin/GroupsTreeData/GetScrollGroupsAssignedToCurrentSystemUser', function (json) {\n" +
                         "                        var treeView = $(\"#scrolling-group-view\")[0];\n" +
                         "                        var selected = treeView.selected;\n\n" +
                         "                        if (selected && selected.length > 0) {\n" +
                         "                            for (var i = 0; i < json.length; i++) {\n" +
                         "                                for (var j = 0; j < selected.length; j++) {\n" +
                         "                                    if (selected[j].id === json[i].id) {\n" +
                         "                                        json[i].selected = true;\n" +
                         "                                        break;\n" +
                         "                                    }\n" +
                         "                                }\n" +
                         "                            }\n" +
                         "                        }\n\n" +
                         "                        groups.items = json;\n" +
                         "                        $(dialog).position({my: \"center center\",  at: \"center center\", of: window});\n" +
                         "                    });\n" +
                         "                }\n" +
                         "            });\n\n" +
                         "        $('#scrolling-group-btn').click(function () {\n" +
                         "            $('#scrolling-group-container').olimpdialog('open');\n" +
                         "        });\n" +
                         "    });\n\n" +
                         "    function FilterByPeriod(inputId) {\n" +
                         "        var startPeriod = $(\"[parameters*='StartPeriod']\");\n" +
                         "        var endPeriod = $(\"[parameters*='EndPeriod']\");\n\n" +
                         "        if (startPeriod && endPeriod) {\n" +
                         "            var datePickerStartDate = startPeriod.data('datepicker');\n" +
                         "            var datePickerEndDate = endPeriod.data('datepicker');\n\n" +
                         "            if (datePickerStartDate && datePickerEndDate) {\n" +
                         "                var startDate = $.datepicker.formatDate(\"dd.mm.yy\", $('#report-field-1').datepicker('getDate'));\n" +
                         "                var endDate = $.datepicker.formatDate(\"dd.mm.yy\", $('#report-field-2').datepicker('getDate'));\n\n" +
                         "                datePickerStartDate.settings.onSelect = function (text) {\n" +
                         "                    startDate = text;\n" +
                         "                };\n\n" +
                         "                datePickerEndDate.settings.onSelect = function (text) {\n" +
                         "                    endDate = text;\n" +
                         "                };\n\n" +
                         "                startPeriod.on('keyup', debounce(function (ev) {\n" +
                         "                    startDate = ev.target.value;\n" +
                         "                }, 250));\n" +
                         "                endPeriod.on('keyup', debounce(function (ev) {\n" +
                         "                    endDate = ev.target.value;\n" +
                         "                }, 250));\n\n" +
                         "                $('#' + inputId).data('ui-multiselect').options.extendRequestFunction = function () {\n" +
                         "                    return { startDate: startDate, endDate: endDate };\n" +
                         "                }\n" +
                         "            }\n" +
                         "        }\n" +
                         "    }\n" +
                         "</script>\n");
        }
    }
}
