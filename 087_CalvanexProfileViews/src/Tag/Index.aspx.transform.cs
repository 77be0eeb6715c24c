/*
 * Renders the tags page into the profile master's Calvanex_Profile_Content placeholder.
 * FrameworkInitialize registers the content template, BuildContent attaches RenderContent, and
 * RenderContent writes the page in order: a hidden edit dialog holding the Edit partial, a filter
 * form with a profile drop-down and a name box, a tags table that loads its rows from GetTags, and
 * two scripts. The first script binds a knockout view model to the filter block, so Search and
 * Clear reload the table through its requestData. The second sets up the profile multiselect,
 * backed by LookupProfile, each time the edit dialog's afterApply event fires.
 */
namespace Calvanex.Profile.Views.Tag
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;

    using Calvanex.Profile.ViewModels;
    using Calvanex.UI.Helpers;

    /// <summary>
    /// The compiled form of Index.aspx (the tags page): its content in the profile master page's
    /// Calvanex_Profile_Content placeholder, written as the markup writes it.
    /// </summary>
    public partial class IndexPage
    {
        /// <summary>
        /// Calvanex_Profile_Content, registered in FrameworkInitialize, is filled into the
        /// placeholder of that name in this master.
        /// </summary>
        private const string MasterPage = "/Views/Shared/Profile.master";

        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Tag/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            this.MasterPageFile = MasterPage;
            this.InitializeCulture();
            // CompiledTemplateBuilder calls BuildContent when the placeholder instantiates the
            // template, and BuildContent only hands RenderContent to the container as its render
            // delegate.
            this.AddContentTemplate("Calvanex_Profile_Content", new CompiledTemplateBuilder(this.BuildContent));

            // ValidateInput turns on request validation, so the form, query string and cookies are
            // checked when they are first read.
            this.Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(this.RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            // The Edit partial gets an empty TagEditViewModel; this hidden div is the edit-dialog
            // target that the table's EditAction opens for both new and existing rows.
            output.Write("\n\t\n    <div id=\"edit-dialog\" style=\"display: none\">\n     ");
            Html.RenderPartial("Edit", new TagEditViewModel());
            output.Write("</div>\n    \n     ");
            // The using disposes the form, which writes the closing form tag, so everything up to
            // the brace is inside it; the buttons are type="button" and bound to knockout
            // handlers, so filtering goes through the table's requestData and not a GET submit.
            using(Html.BeginForm("Index", "Tag", FormMethod.Get, new{id = "profile-filter", autocomplete = "off"})) {
                output.Write("<h1>");
                output.Write(Calvanex.I18N.Calvanex.Tag.Tags);
                output.Write("</h1>\n    <div class=\"block\">\n    <div id=\"filter-block\">\n        <table class=\"form-table\">\n           <tr class=\"first\">\n                    <th>");
                output.Write(Html.LabelFor(m => m.ProfileName, Calvanex.I18N.Calvanex.Tag.Profile));
                output.Write("</th>\n                    <td>\n                        ");
                // The AllProfiles option label adds an empty option for no profile filter; MVC
                // turns data_bind into data-bind, and profile-select is the element the script
                // makes a combobox and resets in clearFilter.
                output.Write(Html.DropDownListFor(m => m.ProfileName, Model.Profiles, Calvanex.I18N.Calvanex.Tag.AllProfiles, new { data_bind = "value: searchData.ProfileName", id = "profile-select"}));
                output.Write("\n                    </td>\n            </tr>\n            <tr>\n                <th>");
                output.Write(Calvanex.I18N.Domain.Tag.Name);
                output.Write("</th>\n                <td>\n                    ");
                // valueUpdate 'input' updates searchData.Filter on each keystroke, but the table
                // is requested again only by Search or Clear.
                output.Write(Html.TextBoxFor(m => m.Filter, new { data_bind = "value: searchData.Filter, valueUpdate: 'input'" }));
                output.Write("\n                </td>\n            </tr>\n            <tr class=\"last\">\n                <td colspan=\"2\">\n                    <button type=\"button\" data-bind=\"click: applyFilter\">");
                output.Write(Calvanex.I18N.Calvanex.Tag.Search);
                output.Write("</button>\n                    <button type=\"button\" data-bind=\"click: clearFilter\">");
                output.Write(Calvanex.I18N.Calvanex.Tag.Clear);
                // The template shows ProfilesList with every '#' replaced by ', ', so "A#B" shows
                // as "A, B"; '#' is also the separator of the dialog's profile multiselect.
                output.Write("</button>\n                </td>\n            </tr>\n        </table>\n    </div>\n    \n    <script type=\"text/html\" id=\"profiles-list-template\">\n        <span data-bind=\"text: function () {return $data.ProfilesList().replace(/#/g, ', ');}()\"></span>\n    </script>\n        ");
                // SelectUrl carries the request's ProfileName, New is the blank row (Id 0) given
                // to the dialog when adding, rows sort by Name by default, and the delete sends
                // the row's Id and Name; the script reads the table's view model from tags-table.
                Html.Table(new TableOptions{
                    SelectUrl = Url.Action("GetTags", new {ProfileName = Model.ProfileName}),
                    Adding = new AddingOptions{Text = Calvanex.I18N.Calvanex.Tag.Add, New = new {Id = 0, Name = string.Empty, Profiles = string.Empty}},
                    DefaultSortColumn = "Name",
                    PagingAllowAll = true,
                    Columns = new[]{new ColumnOptions("Name", Calvanex.I18N.Domain.Tag.Name), new ColumnOptions("ProfilesList", Calvanex.I18N.Calvanex.Tag.Profiles, null, false) { TemplateId="profiles-list-template" } },
                    Actions = new RowAction[]{
                        new EditAction("edit-dialog", new DialogOptions{ Title = Calvanex.I18N.Calvanex.Tag.Edit, Width = "590px", Height = "flexible", AddingTitle = Calvanex.I18N.Calvanex.Tag.Create } ),
                        new DeleteAction(Url.Action("Delete"), Calvanex.I18N.Calvanex.Tag.ConfirmDelete,"function getData(row){return {id: row.Id(), name: row.Name()}}")
                    }}, new{id="tags-table"});
                output.Write("</div>\n    ");
            }
            // This script sits after the form; the collapsible filter block starts expanded with
            // the localized FilterParams header.
            output.Write("<script type=\"text/javascript\">\n        function showDialogInfo(msg) {\n            $.Calvanex.showError(msg);\n        }\n\n        $(function() {\n\n            $(\"#filter-block button\").olimpbutton();\n            $('#profile-select').combobox();\n            $(\"#filter-block\").collapsibleBlock({ headerText: \"");
            output.Write(Calvanex.I18N.Calvanex.Tag.FilterParams);
            // tableModel is read from the data of the table rendered above; __callback, sent with
            // the filter values, closes old warnings and shows NoResultsFound when the request
            // returns no rows.
            output.Write("\", initialyExpanded: true });\n\n            var tableModel = $('#tags-table').data('viewModel');\n\n            var filterViewModel = {\n                searchData: {\n                    Filter: ko.observable(\"\"),\n                    ProfileName: ko.observable(),\n                    __callback: function () {\n                        $.Calvanex.closeWarnings();\n                        if (!tableModel.rowsCount()) {\n                            $.Calvanex.showWarning('");
            output.Write(Calvanex.I18N.PlatformShared.NoResultsFound);
            // clearFilter selects nothing in the combobox and empties Filter before requesting
            // again; ko.mapping.toJS turns the observables into plain values, and applyBindings
            // binds only the #filter-block subtree.
            output.Write("');\n                        }\n                    }\n                },\n                applyFilter: function () {\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n                clearFilter: function () {\n                    $(\"#profile-select\").combobox(\"select\");\n                    this.searchData.Filter(\"\");\n                    tableModel.requestData(ko.mapping.toJS(this.searchData));\n                },\n            }\n\n            ko.applyBindings(filterViewModel, $('#filter-block')[0]);\n        });\n    </script>\n\n    <script type=\"text/javascript\">\n        $('#edit-dialog').css(\"overflow\", \"hidden\").on('afterApply', function () {\n            $.Calvanex.Tooltip.Init($(\".profile-tooltip\"), \"tooltip\");\n            $(\"#profiles\").multiselect({\n                createOnEnter: false,\n                separator: \"#\",\n                url: '");
            // The multiselect takes its profile suggestions from the LookupProfile action of the
            // current controller, without creating entries on Enter.
            output.Write(Url.Action("LookupProfile"));
            output.Write("'\n            });\n        });\n    </script>\n");
        }
    }
}
