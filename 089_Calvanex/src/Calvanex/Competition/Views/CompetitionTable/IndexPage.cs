/*
 * Renders the admin page that lists competition tables inside CompetitionAdmin.master, using two
 * content templates: a CSS block that defines the hide-elements class and the page body. The
 * body's render method writes inline JavaScript handlers, then Knockout HTML templates, a hidden
 * edit dialog filled by the Edit partial, and a grid built by Html.Table whose rows come from the
 * GetTables action. The handlers register or unregister a table, regenerate its cookie GUID,
 * unregister all tables, and trim the name when the dialog opens. FrameworkInitialize fixes the
 * order of base setup, control tree, file dependencies and request validation, and the static
 * fields are shared by all instances of the page.
 */
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.CompetitionTable
{
    /// <summary>
    /// The model type is object, so nothing here reads Model; the grid's data arrives through
    /// client-side requests. IRequiresSessionState gives the request read and write access to
    /// session state.
    /// </summary>
    public class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage<object>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    
#line default
    #line hidden
        /// <summary>
        /// Static, so it is shared by every instance of IndexPage; the first constructor call sets
        /// it once the dependency list has been stored, and later instances skip rebuilding it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// No code in this class assigns this field; FrameworkInitialize passes it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Holds the master page and view paths in wrapped form; filled once in the constructor and
        /// attached to each instance in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Backing store for the AutoHandlers property; being static, it is shared by all
        /// instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the virtual path on every instance, but wraps the dependency list only while the
        /// static flag is still false.
        /// </summary>
        public IndexPage() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Views/CompetitionTable/Index.aspx";
            if (!@__initialized) {
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/CompetitionAdmin.master";
                dependencies[1] = "~/Views/CompetitionTable/Index.aspx";
                // The master page path comes first and the view path second; the resulting object
                // is what AddWrappedFileDependencies later receives.
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication of the current request's context.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the context profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Assigns the master page, initialises the culture, then registers the two content
        /// templates by placeholder name with newline literals added to the page between and after
        /// them; each template name has to match a ContentPlaceHolder ID in
        /// CompetitionAdmin.master.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Competition.Views.CompetitionTable.IndexPage @__ctrl) {

        #line 1 "~/Views/CompetitionTable/Index.aspx"
        // The master page is assigned before any content template is registered, because the
        // templates are matched to this master's placeholders.
        this.MasterPageFile = "/Views/Shared/CompetitionAdmin.master";

        #line default
        #line hidden
            this.InitializeCulture();

        #line 3 "~/Views/CompetitionTable/Index.aspx"
            // The CSS template holds only static markup, so its builder adds a literal control
            // instead of setting a render delegate.
            @__ctrl.AddContentTemplate("Calvanex_Competition_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_13)));
            
        #line default
        #line hidden

            // The whitespace between content blocks is added to the page itself through its
            // IParserAccessor interface.
            System.Web.UI.IParserAccessor __parser = @__ctrl;

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
        
        #line 24 "~/Views/CompetitionTable/Index.aspx"
            // The body template runs server code, so its builder attaches __Render_Content1 as a
            // render delegate that writes the markup when the page renders.
            @__ctrl.AddContentTemplate("Calvanex_Competition_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl_Content1)));
            
        #line default
        #line hidden

            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// The hide-elements rule keeps the edit-dialog container invisible until the table's edit
        /// action opens it.
        /// </summary>
        private void @__BuildControl__bctrl_13(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor __parser = @__ctrl;


        #line 3 "~/Views/CompetitionTable/Index.aspx"
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </s" +
                    "tyle>\n"));
        
        #line default
        #line hidden

        }

        /// <summary>
        /// Writes the body in this order: script functions, Knockout templates, heading, hidden
        /// dialog, grid. Each localized string is written between literal JavaScript fragments, so
        /// its value ends up inside a double-quoted JavaScript string literal.
        /// </summary>
        private void @__Render_Content1(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
        #line 24 "~/Views/CompetitionTable/Index.aspx"
            // registerTable and changeCookieTable call Id, IsRegistered and AuthGuid as functions
            // on this; these match the field names of the Adding.New row defined for the grid.
            @__output.Write("\n\t<script type=\"text/javascript\">\n\t    function registerTable() {\n\t        var self =" +
                    " this;\n\t        var message = self.IsRegistered() ? \"");
            
        #line default
        #line hidden
            
        #line 26 "~/Views/CompetitionTable/Index.aspx"
            // The confirmation text depends on the row's current state: the first text is shown
            // when IsRegistered() is true, the second when it is false.
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.UnregisteredCompetitor1);
            
        #line default
        #line hidden
            @__output.Write("\" : \"");
            
        #line 26 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.RegisteredCompetitor1);
            
        #line default
        #line hidden
            @__output.Write("\";\n\t        if (!confirm(message))\n                return;\n\n\n\t        $.post(\'" +
                    "");
            
        #line default
        #line hidden
            
        #line 30 "~/Views/CompetitionTable/Index.aspx"
            // Url.Action with only an action name takes the controller from the current route, so
            // the post goes to RegisterTable on the same controller.
            @__output.Write(Url.Action("RegisterTable"));
            
        #line default
        #line hidden
            // On success the row's IsRegistered is flipped on the client instead of being
            // reloaded, and the success message is chosen from the state before the flip.
            @__output.Write("\', { id: this.Id() }, function() {\n\t            var message = self.IsRegistered() ?" +
                    " \"");
            
        #line default
        #line hidden
            
        #line 31 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.UnregisteredCompetitor2);
            
        #line default
        #line hidden
            @__output.Write("\" : \"");
            
        #line 31 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.RegisteredCompetitor2);
            
        #line default
        #line hidden
            @__output.Write("\";\n\t            self.IsRegistered(!self.IsRegistered());\n\t            $.Calvanex.sho" +
                    "wSuccess(message);\n\t        });\n\t    }\n\t    function changeCookieTable() {\n\t   " +
                    "     var self = this;\n\t        var message = \"");
            
        #line default
        #line hidden
            
        #line 37 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.RegeneratedCookie);
            
        #line default
        #line hidden
            @__output.Write("\";\n\t        if (!confirm(message))\n\t            return;\n\n\t        $.post(\'");
            
        #line default
        #line hidden
            
        #line 41 "~/Views/CompetitionTable/Index.aspx"
            // The ChangeCookie callback reads data.guid from the response and writes it into the
            // row's AuthGuid observable.
            @__output.Write(Url.Action("ChangeCookie"));
            
        #line default
        #line hidden
            @__output.Write("\', { id: this.Id() }, function(data) {\n\t            self.AuthGuid(data.guid);\n\t  " +
                    "          var message = \"");
            
        #line default
        #line hidden
            
        #line 43 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.CookieSet);
            
        #line default
        #line hidden
            @__output.Write("\";\n\t            $.Calvanex.showSuccess(message);\n\t        });\n\t    }\n\t    funct" +
                    "ion unregisterAllTables(o) {\n\t        $.post(\'");
            
        #line default
        #line hidden
            
        #line 47 "~/Views/CompetitionTable/Index.aspx"
            // unregisterAllTables receives an object whose model has a reload function, and after
            // the post it reloads the whole table instead of updating rows one by one.
            @__output.Write(Url.Action("UnregisterTables"));
            
        #line default
        #line hidden
            @__output.Write("\', function() {\n\t            o.model.reload();\n\t            $.Calvanex.showSuccess(\"" +
                    "");
            
        #line default
        #line hidden
            
        #line 48 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.UnregisteredCompetitor3);
            
        #line default
        #line hidden
            // onOpen trims the value of the Table_Name field inside the opened dialog;
            // EditAction.OnOpen below forwards the dialog event to it.
            @__output.Write("\");\n\t        });\n\t    }\n\n\t    function onOpen(ev) {\n\t        var el = $($(ev" +
                    ".element.find(\'#Table_Name\')));\n\t        el.val(el.val().trim());\n        };\n  " +
                    "  </script>\n\t<script type=\"text/html\" id=\"registered-template\">\n        <!-- ko" +
                    " if: IsRegistered -->\n\t\t    <span>");
            
        #line default
        #line hidden
            
        #line 57 "~/Views/CompetitionTable/Index.aspx"
            // The IsRegistered column uses registered-template; its Knockout if and ifnot blocks
            // show exactly one of the two localized labels.
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Registered);
            
        #line default
        #line hidden
            @__output.Write("</span>\n        <!-- /ko -->\n        <!-- ko ifnot: IsRegistered -->\n\t\t    <sp" +
                    "an>");
            
        #line default
        #line hidden
            
        #line 60 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Unregistered);
            
        #line default
        #line hidden
            // The TemplateAction entries in the grid reference register-action and
            // change-cookie-action, and their click bindings call registerTable and
            // changeCookieTable defined above.
            @__output.Write("</span>\n        <!-- /ko -->\n\t</script>\n\t<script id=\"register-action\" type=\"" +
                    "text/html\">\n\t\t<a href=\"#\" class=\"icon icon-generate-3 action\" title=\"");
            
        #line default
        #line hidden
            
        #line 63 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.RegisterActionTitle);
            
        #line default
        #line hidden
            @__output.Write("\" data-bind=\"click: registerTable\"></a>\n\t</script>\n\t<script id=\"change-cooki" +
                    "e-action\" type=\"text/html\">\n\t\t<a href=\"#\" class=\"icon icon-generate-2 action\" " +
                    "title=\"");
            
        #line default
        #line hidden
            
        #line 66 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.ChangeCookieActionTitle);
            
        #line default
        #line hidden
            @__output.Write("\" data-bind=\"click: changeCookieTable\"></a>\n\t</script>\n    \n    <h1>");
            
        #line default
        #line hidden
            
        #line 69 "~/Views/CompetitionTable/Index.aspx"
            @__output.Write(Calvanex.I18N.Calvanex.CompetitionTable.Tables);
            
        #line default
        #line hidden
            // The dialog container has the hide-elements class, so the Edit partial rendered
            // inside it stays hidden until the EditAction that targets edit-dialog shows it.
            @__output.Write("</h1>\t\t\n\t\n\t<div id=\"edit-dialog\" class=\"hide-elements\">\t\n\t\t");
            
        #line default
        #line hidden
            
        #line 72 "~/Views/CompetitionTable/Index.aspx"
            // RenderPartial writes directly to the response, so the partial's markup lands between
            // the two surrounding Write calls.
            Html.RenderPartial("Edit");
            
        #line default
        #line hidden
            @__output.Write("</div>\n\n\t<div class=\"block\">\n\t\t");
            
        #line default
        #line hidden
            
        #line 75 "~/Views/CompetitionTable/Index.aspx"
            // Rows are loaded from GetTables and sorted by Name, and paging offers an option to
            // show all rows. Adding.New is the blank row used for a new table: Id 0, empty name
            // and password, not registered, and Guid.Empty as AuthGuid.
            Html.Table(new TableOptions {
                SelectUrl = Url.Action("GetTables"), Adding = new AddingOptions {
                    Text = Calvanex.I18N.Calvanex.CompetitionTable.Add, New = new {
                        Id = 0, Name = string.Empty, Password = string.Empty, IsRegistered = false, AuthGuid = System.Guid.Empty
                    }
                }, DefaultSortColumn = "Name", PagingAllowAll = true, Columns = new ColumnOptions[] {
                    new ColumnOptions("Name", Calvanex.I18N.Calvanex.CompetitionTable.Name), new ColumnOptions("Password", Calvanex.I18N.Calvanex.CompetitionTable.Password), new ColumnOptions("IsRegistered", Calvanex.I18N.Calvanex.CompetitionTable.IsRegistered) {
                        TemplateId = "registered-template"
                    }
                    , new ColumnOptions("AuthGuid", Calvanex.I18N.Calvanex.CompetitionTable.AuthGuid)
                }
                , Actions = new RowAction[] {
                    new EditAction("edit-dialog", new DialogOptions {
                        Title = Calvanex.I18N.Calvanex.CompetitionTable.Edit, Width = "600px", AddingTitle = Calvanex.I18N.Calvanex.CompetitionTable.Create
                    }
                    , null) {
                        // OnOpen is JavaScript source passed as a string. The DeleteAction after
                        // it posts the row's id and name returned by getData, and the custom table
                        // action shows its confirmation text before calling unregisterAllTables.
                        OnOpen = "function(ev) { onOpen(ev); }"
                    }
                    , new TemplateAction("register-action"), new TemplateAction("change-cookie-action"), new DeleteAction(Url.Action("Delete"), Calvanex.I18N.Calvanex.CompetitionTable.ConfirmDelete, "function getData(row){return {id: row.Id(), name: row.Name()}}")
                }
                , TableActions = new TableAction[] {
                    new CustomTableAction("unregisterAllTables", Calvanex.I18N.Calvanex.CompetitionTable.UnregistrationConfirmText, Calvanex.I18N.Calvanex.CompetitionTable.UnregisterText, string.Empty)
                }
            }
            );
            
        #line default
        #line hidden
            // Closes the block div opened before the grid.
            @__output.Write("</div>\n");
            
        #line default
        #line hidden
        }

        /// <summary>
        /// Sets a render delegate so this content is written at render time rather than parsed into
        /// child controls.
        /// </summary>
        private void @__BuildControl_Content1(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render_Content1));
        }

        /// <summary>
        /// Base setup runs first, then the control tree is built, which sets the master page and
        /// templates, then the cached dependencies are attached. ValidateInput comes last and marks
        /// the request collections to be checked when they are read.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// The getter and setter use the static field, so a value set through one instance is seen
        /// by all.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns a fixed number for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 734856362;
        }
    }
}
