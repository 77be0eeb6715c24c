/*
 * Renders the instructors list page inside the Register master page by filling three content
 * templates. The first instance computes the file dependencies for the master and this view and
 * keeps them in a static field, and every later FrameworkInitialize adds them to the page. The Js
 * template turns on client validation and the Css template holds only whitespace. The Content
 * template writes the header and the CSV link. It renders the Edit partial into a dialog block and
 * emits a Knockout template for the subdivisions column. It then builds the data table and writes
 * the client script that wires the dialog, multiselect and CSV download to that markup by element
 * ids.
 */
namespace Calvanex.Instructors.Views.Instructors
{
    using Core.Mvc;
    using I18N;
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.SessionState;
    using System.Web.UI;
    using Calvanex.UI.Helpers;
    using ViewModels;

    /// <summary>
    /// Index
    /// </summary>
    public class IndexPage : CalvanexViewPage<InstructorEditViewModel>, IRequiresSessionState, IHttpHandler
    {
        /// <summary>
        /// Initializes the <see cref="IndexPage" /> class.
        /// </summary>
        static IndexPage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndexPage" /> class.
        /// </summary>
        public IndexPage()
        {
            // Ties this instance to the view path it is rendered from.
            AppRelativeVirtualPath = "~/Views/Instructors/Index.aspx";

            // Only the first instance builds the dependency list, so later instances reuse the
            // static value.
            if ((IndexPage.__initialized == false))
            {
                // The master page and this view are the two files the dependency list is built
                // from.
                string[] cinfo1 = { "/Views/Shared/Register.master", "~/Views/Instructors/Index.aspx" };

                IndexPage.__fileDependencies = GetWrappedFileDependencies(cinfo1);

                IndexPage.__initialized = true;
            }
        }

        /// <summary>
        /// Gets or sets the auto handlers.
        /// </summary>
        /// <value>
        /// The auto handlers.
        /// </value>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            // The value is kept in a static field, so a set on one instance is seen by all
            // instances.
            get
            {
                return IndexPage.__autoHandlers;
            }
            set
            {
                IndexPage.__autoHandlers = value;
            }
        }

        /// <summary>
        /// Gets the application instance.
        /// </summary>
        /// <value>
        /// The application instance.
        /// </value>
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Gets the profile.
        /// </summary>
        /// <value>
        /// The profile.
        /// </value>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // The cast throws if the current profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }

        private void __BuildControlTree(IndexPage __ctrl)
        {
this.Title = System.String.Empty;

// The master page is set before any content template is added, because each template is matched by
// key to a placeholder in that master.
this.MasterPageFile = "/Views/Shared/Register.master";

            this.InitializeCulture();
            // The key must equal a content placeholder id in Register.master, and the same rule
            // holds for the Css and Content keys below.
            this.AddContentTemplate("Calvanex_Register_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_2)));

            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));

// Whitespace literals between the content blocks are added to the page as parsed children.
@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));

            this.AddContentTemplate("Calvanex_Register_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_3)));

            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));

            this.AddContentTemplate("Calvanex_Register_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_4)));
        }

        private void __Render__bctrl_2(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n\t");
            
         // Writes nothing itself and only switches on client validation for the forms rendered on
         // this page.
         Html.EnableClientValidation(); 
        }

        private void __BuildControl__bctrl_2(System.Web.UI.Control __ctrl)
        {
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_2));
        }

        /// <summary>
        /// The Css template holds only a newline literal and adds no markup.
        /// </summary>
        private void __BuildControl__bctrl_3(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));

@__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __Render__bctrl_4(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n\t<div class=\"header-block\">\n        <h1>");

         // Localised page heading, followed by the link that the script at the end binds for the
         // CSV download.
         __output.Write(Instructor.Instructors); 
            
                __output.Write("</h1>\n        <a href=\"#\" id=\"download-instructors-csv\">");

                                               __output.Write(Calvanex.I18N.Briefing.UI.DownloadCSV); 
            
                __output.Write("</a>\n\t</div>\n\n\t<div id=\"edit-dialog\">\n\t\t");

    // Writes the Edit partial view into the edit-dialog block, so the dialog starts out holding
    // the edit form.
    Html.RenderPartial("Edit");
            
                __output.Write("</div>\n\n    <script type=\"text/html\" id=\"subdivisions-list-template\">\n        <span data-bind=\"text: function () { return $data.SubdivisionsList().replace(/");

                                                                                                                                          // The separator is placed inside a JavaScript regex
                                                                                                                                          // with the g flag, so every occurrence is replaced;
                                                                                                                                          // with separator ";" a value "A;B" is shown as "A,
                                                                                                                                          // B".
                                                                                                                                          __output.Write(Model.SubdivisionsSeparator); 
            
                __output.Write("/g, ', ');}()\"></span>\n    </script> \n    \t\n\t<div class=\"block\">\t\n\t\t");

     // Rows are loaded from GetInstructors and sorted by FullName at first. Adding opens the
     // dialog with an empty item whose Id is 0. The subdivisions column renders through the
     // template written above, editing reuses edit-dialog at 600px, and deleting posts to Delete
     // after the Confirm text and then shows a success message. The id "instructors-table" is what
     // addSortDataToRequest reads its sort state from.
     Html.Table(new TableOptions
                    {
                        SelectUrl = Url.Action("GetInstructors"),
                        Adding = new AddingOptions
                                     {
                                         Text = Instructor.Add,
                                         DialogTitle = Instructor.DialogTitleCreateInstructor,
                                         New = new
                                                   {
                                                       Id = 0,
                                                       FullName = string.Empty,
                                                       Position = string.Empty,
                                                       SubdivisionsToString = string.Empty,
                                                       SubdivisionsList = string.Empty
                                                   }
                                     },
                        DefaultSortColumn = "FullName",
                        Columns = new[]
                                      {
                                          new ColumnOptions("FullName", Instructor.FIO, null, true), 
                                          new ColumnOptions("Position", Instructor.Profession, null, true),
                                          new ColumnOptions("SubdivisionsList", Instructor.SubdivisionsList, null, false)
                                              {
                                                  TemplateId = "subdivisions-list-template"
                                              }
                                      },
                        Actions = new RowAction[]
                                      {
                                          new EditAction("edit-dialog", new DialogOptions
                                                                            {
                                                                                Title = Instructor.Edit,
                                                                                Width = "600px"
                                                                            }, new {Text = Instructor.Edit}),
                                          new DeleteAction(Url.Action("Delete"), Instructor.Confirm, null, null)
                                              {
                                                  OnDeleted = "function() { $.Calvanex.showSuccess('Ответственный успешно удален') }"
                                              }
                                      }

                    }, new { id = "instructors-table" });
            
                // addSortDataToRequest copies the table's current sort column and direction into
                // the request data. Each time the dialog applies its bindings, the multiselect is
                // attached to the subdivisions box with the lookup URL and the same separator that
                // the column template splits on.
                __output.Write("</div>\n\t\n    <script>\n        function addSortDataToRequest(data) {\n            var vm = ko.dataFor($(\"#instructors-table\")[0]);\n            data.SortColumn = vm.sorting().name;\n            data.SortAsc = vm.sorting().asc;\n            return data;\n        }\n\n        $(function() {\n            var editDialogBlock = $(\'#edit-dialog\');\n\n            editDialogBlock.bind(\'afterApply\', function() {\n                $(\"#subdivisions-list\").multiselect({\n                    url: \'");

                     __output.Write(Url.Action("LookupSubdivisions")); 
            
                __output.Write("\',\n                    separator: \'");

                                   __output.Write(Model.SubdivisionsSeparator); 
            
                // After a submit, data.isNew picks the added or updated message. The
                // downloadCsvRun flag drops clicks while a download is running. The complete
                // callback clears that flag and re-enables the link on success and on failure
                // alike.
                __output.Write("\',\n                    createOnEnter: false\n                });\n            });\n            editDialogBlock.bind(\'afterSubmit\', function(ev, data) {\n                $.Calvanex.showSuccess(data.isNew ? \'Ответственный успешно добавлен\' : \'Данные ответственного успешно обновлены\');\n            });\n\n            var downloadCsvRun = false;\n\n            $(\"#download-instructors-csv\").off().on(\"click\", function () {\n                if (downloadCsvRun)\n                    return;\n\n                downloadCsvRun = true;\n                $.Calvanex.showLoader();\n                var $self = $(this);\n                $self.attr(\'disabled\', true);\n                $.ajax({\n                    type: \'GET\',\n                    url: \'");

                     __output.Write(Url.Action("DownloadInstructorsCSV")); 
            
                // The query string is built from the current table sort, so the CSV follows the
                // order on screen.
                __output.Write("?\' + convertToRequestFormData(addSortDataToRequest({})),\n                    contentType: \"text/csv; charset=utf-8\",\n                    success: function (data) {\n                        downloadCSV(data, \'briefing-instructors.csv\');\n                    },\n                    complete: function () {\n                        $.Calvanex.hideLoader();\n                        $self.removeAttr(\"disabled\");\n                        downloadCsvRun = false;\n                    }\n                });\n            });\n        });\n    </script>\n");
        }

        private void __BuildControl__bctrl_4(System.Web.UI.Control __ctrl)
        {
__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_4));
        }
        /// <summary>
        /// Order matters here: the base initialisation comes first, then the string resource, then
        /// the control tree, and the static file dependencies are added last.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(IndexPage.__stringResource, 0);
            this.__BuildControlTree(this);
            AddWrappedFileDependencies(IndexPage.__fileDependencies);
        }

        /// <summary>
        /// Returns the same fixed value for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode()
        {
            return 1071402518;
        }

        private static bool __initialized;

        private static object __stringResource;

        /// <summary>
        /// Set once by the first constructor and read by every FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;

        private static int __autoHandlers;
    }
}
