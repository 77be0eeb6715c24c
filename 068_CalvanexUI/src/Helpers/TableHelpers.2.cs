/*
 * Renders a client-side data table into an ASP.NET MVC view and builds the JavaScript that creates
 * and binds it. Table writes a container div, optionally renders template partials, then writes a
 * script that runs `new Table(columns, options)` and applies Knockout bindings to that div. The
 * option classes build that script by nesting their ToString output: TableOptions calls
 * ColumnOptions, RowAction subclasses, TableAction subclasses, AddingOptions and ParamsMapping,
 * and these in turn call DialogOptions and DialogButtons. In deferred mode the script is stored in
 * the controller's ViewData under a key derived from the div id, and TableInitializationScript
 * must later be called with that same id to write it out.
 */
namespace Calvanex.UI.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using ServiceStack.Text;
    using Calvanex.I18N;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    public static class TableHelpers
    {
        /// <summary>
        /// Passes an empty attribute dictionary, so the div gets only the "table" class and a
        /// generated id.
        /// </summary>
        public static void Table(this HtmlHelper html, TableOptions options)
        {
            html.Table(options, new Dictionary<string, object>(0));
        }

        /// <summary>
        /// Turns the anonymous object's properties into an attribute dictionary using MVC's helper
        /// before delegating.
        /// </summary>
        public static void Table(this HtmlHelper html, TableOptions options, object htmlAttributes)
        {
            html.Table(options, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }

        /// <summary>
        /// Table uses this key to store the script and TableInitializationScript uses it to read
        /// the script, so both must get the same div id. Example: id "orders" gives
        /// "___table-initialization-script-for-orders___".
        /// </summary>
        private static string GetTableInitializationScriptKey(string tableId)
        {
            return string.Format("___table-initialization-script-for-{0}___", tableId);
        }

        /// <summary>
        /// Writes nothing when no script is stored under the id, for example when the table was
        /// rendered without deferred rendering or has not been rendered yet in this request.
        /// </summary>
        public static void TableInitializationScript(this HtmlHelper html, string tableId)
        {
            string key = GetTableInitializationScriptKey(tableId);
            object script;
            // Reads the controller's ViewData, the same dictionary Table writes to, rather than
            // the current view's own ViewData, so the lookup also works from another view or
            // partial rendered by the same controller.
            if (html.ViewContext.Controller.ViewData.TryGetValue(key, out script))
            {
                html.ViewContext.Writer.Write(script);
            }
        }

        /// <summary>
        /// Output order is the template partials, then the div bound to 'tableTemplate', then the
        /// script. Any partial is written through the same view writer ahead of the div. A deferred
        /// caller must pass an explicit id in htmlAttributes, because a generated id is not
        /// returned and TableInitializationScript could not find the script without it.
        /// </summary>
        public static void Table(this HtmlHelper html, TableOptions options, IDictionary<string, object> htmlAttributes)
        {
            var writer = html.ViewContext.Writer;
            var div = new ServiceStack.Html.TagBuilder("div");
            div.MergeAttributes(htmlAttributes);
            div.AddCssClass("table");
            // A caller-supplied id is kept. Otherwise the id is "table" plus the 32 hex digits of
            // a GUID without hyphens, which keeps the script's '#id' selector and the ViewData key
            // unique for each render.
            if (!div.Attributes.ContainsKey("id"))
            {
                div.Attributes["id"] = "table" + Guid.NewGuid().ToString().Replace("-", "");
            }

            // OmitTemplates lets the caller skip the shared template partial, for example when an
            // earlier table on the page has already rendered it.
            if (!options.OmitTemplates)
            {
                html.RenderPartial("TableTemplates");
            }

            // The doT partial is rendered even when OmitTemplates is set. A null or Native engine
            // renders no extra partial.
            if(options.BodyTemplateEngine == TemplateEngines.DoT)
            {
                html.RenderPartial("TableTemplates_doT");
            }

            // This is set after the caller's attributes are merged, so any data-bind the caller
            // supplied is overwritten.
            div.Attributes["data-bind"] = "template: 'tableTemplate'";
            // The div always goes straight to the page, even in deferred mode. Only the script
            // below is redirected.
            writer.Write(div);

            var table = new StringBuilder();
            // Reassigns only the local variable, so the script writes below go into the builder
            // instead of the page.
            if (options.DeferredInitializationScriptRendering)
            {
                writer = new System.IO.StringWriter(table);
            }

            writer.Write("<script type=\"text/javascript\">");
            // options.ToString supplies the whole constructor expression. Doubled braces are
            // literal braces for Format. Example: id "tableab12" gives "$(function() { var
            // table=$('#tableab12'), viewModel=new Table([...],{...});".
            writer.Write("$(function() {{ var table=$('#{0}'), viewModel={1};", div.Attributes["id"], options);
            // Stores the view model on the element with jQuery data, so other scripts can reach it
            // through the div.
            writer.Write("table.data('viewModel', viewModel);");
            writer.Write("ko.applyBindings(viewModel, table[0]);");
            
            // Runs only when an adding option or at least one table action is configured. Row
            // Actions on their own do not trigger it.
            if (options.Adding != null || (options.TableActions != null && options.TableActions.Length > 0))
            {
                writer.Write("table.find('.buttons button').olimpbutton();");
            }
            writer.Write("})</script>");

            // The disposed writer here is the StringWriter, not the view's writer, because the
            // local variable was reassigned above.
            if (options.DeferredInitializationScriptRendering)
            {
                string key = TableHelpers.GetTableInitializationScriptKey(div.Attributes["id"]);
                html.ViewContext.Controller.ViewData[key] = table.ToString();
                writer.Dispose();
            }
        }
    }

    /// <summary>
    /// Server-side settings that ToString turns into the client `new Table(...)` call. The
    /// constructor's defaults (sorting on, ascending, paging on, page size 10, no checkboxes) match
    /// the conditions GetOptions checks, so only settings that differ from these defaults are
    /// emitted.
    /// </summary>
    public class TableOptions
    {
        public TableOptions()
        {
            // Actions starts as an empty array. Columns and TableActions stay null, and the
            // serializing methods accept null for both.
            this.Actions = new RowAction[0];
            this.ParamsMapping = new ParamsMapping();
            this.OmitTemplates = false;
            this.Sorting = true;
            this.Paging = true;
            this.PagingDefaultSize = 10;
            this.Checkboxes = false;
            this.DefaultSortAsc = true;
        }

        public bool OmitTemplates { get; set; }

        public bool Sorting { get; set; }

        public string DefaultSortColumn { get; set; }

        public bool DefaultSortAsc { get; set; }

        public bool Paging { get; set; }

        public int PagingDefaultSize { get; set; }

        public bool PagingAllowAll { get; set; }

        public bool Checkboxes { get; set; }

        public string CheckboxesName { get; set; }

        public ColumnOptions[] Columns { get; set; }

        public AddingOptions Adding { get; set; }

        public bool HeaderActions { get; set; }

        public RowAction[] Actions { get; set; }

        public TableAction[] TableActions { get; set; }

        /// <summary>
        /// The value 0 means no reloadInterval is emitted.
        /// </summary>
        public int ReloadInterval { get; set; }

        /// <summary>
        /// Emitted bare, not quoted, so it must be JavaScript expression text such as a function
        /// name.
        /// </summary>
        public string OnReload { get; set; }

        public string RowId { get; set; }

        public string RowLocked { get; set; }

        public string RowAllowEdit { get; set; }

        public string SelectUrl { get; set; }

        public bool DeferredInitializationScriptRendering { get; set; }

        public bool ManualLoad { get; set; }

        public bool ShowNotification { get; set; }

        public NotificationItem Notification { get; set; }

        public string GroupBy { get; set; }

        public string PropertyTitle { get; set; }

        /// <summary>
        /// A null value and Native both emit nothing and add no doT partial. Only DoT changes the
        /// output.
        /// </summary>
        public TemplateEngines? BodyTemplateEngine { get; set; }
        /// <summary>
        /// When set, this is serialized to JSON with ServiceStack and takes precedence over
        /// SelectUrl, which is then not emitted.
        /// </summary>
        public object TableData { get; set; }

        /// <summary>
        /// GetOptions calls ToString on this without a null check, so it must stay non-null. The
        /// constructor assigns an instance.
        /// </summary>
        public ParamsMapping ParamsMapping { get; set; }

        public string BodyTemplate { get; set; }

        /// <summary>
        /// Joins each column's ToString with commas inside brackets. Null Columns gives "[]", and
        /// two columns give "[{...},{...}]".
        /// </summary>
        protected virtual string GetColumnsMapping()
        {
            var columns = this.Columns ?? new ColumnOptions[0];
            const string template = "[{0}]";
            var columnsString = string.Join<ColumnOptions>(",", columns);
            var mapping = string.Format(template, columnsString);
            return mapping;
        }

        /// <summary>
        /// Collects "key:value" fragments only for settings that differ from the defaults, then
        /// wraps them in braces. With every default the result is "{}". String settings are wrapped
        /// in single quotes exactly as given. Callback settings such as OnReload are inserted bare.
        /// </summary>
        protected virtual string GetOptions()
        {
            var parts = new List<string>();
            if (this.TableData != null)
            {
                parts.Add(string.Format("tableData:{0}", JsonSerializer.SerializeToString(this.TableData)));
            }
            else if (!string.IsNullOrEmpty(this.SelectUrl))
            {
                parts.Add(string.Format("selectUrl:'{0}'", this.SelectUrl));
            }

            if (this.ManualLoad)
            {
                parts.Add("manualLoad:true");
            }

            if (this.ShowNotification)
            {
                parts.Add("showNotification:true");
            }

            // The null-conditional makes a null Notification skip this block. All three
            // notification strings must be non-empty, or none of the three keys is emitted.
            if (!string.IsNullOrEmpty(this.Notification?.DataName)
                && !string.IsNullOrEmpty(this.Notification.Name)
                && !string.IsNullOrEmpty(this.Notification.Message))
            {
                parts.Add(string.Format("dataName:'{0}'", this.Notification.DataName));
                parts.Add(string.Format("notificationName:'{0}'", this.Notification.Name));
                parts.Add(string.Format("notificationMessage:'{0}'", this.Notification.Message));
            }

            // With Sorting off, only sorting:false is emitted, and the default column and
            // direction are dropped.
            if (!this.Sorting)
            {
                parts.Add("sorting:false");
            }

            if (this.Sorting && !string.IsNullOrEmpty(this.DefaultSortColumn))
            {
                parts.Add(string.Format("defaultSortColumn:'{0}'", this.DefaultSortColumn));
            }

            if (this.Sorting && !this.DefaultSortAsc)
            {
                parts.Add("defaultSortAsc:false");
            }
            
            // Paging follows the same pattern as sorting. Example: Paging on with
            // PagingDefaultSize 25 emits "pagingDefaultSize:25", a size of 10 emits nothing, and
            // Paging off emits only "paging:false".
            if (!this.Paging)
            {
                parts.Add("paging:false");
            }
            
            if (this.Paging && this.PagingAllowAll)
            {
                parts.Add("pagingAllowAll:true");
            }
            
            if (this.Paging && this.PagingDefaultSize != 10)
            {
                parts.Add(string.Format("pagingDefaultSize:{0}", this.PagingDefaultSize));
            }
            // Parameters mapping
            string paramsMappingString = this.ParamsMapping.ToString();
            {
                // ParamsMapping returns an empty string when every name is at its default, so the
                // key is left out instead of being emitted with no value.
                if (!string.IsNullOrEmpty(paramsMappingString))
                {
                    parts.Add(string.Format("paramsMapping:{0}", paramsMappingString));
                }
            }

            // CheckboxesName is considered only when checkboxes are enabled.
            if (this.Checkboxes)
            {
                parts.Add("checkboxes:true");
                if (!string.IsNullOrEmpty(this.CheckboxesName))
                {
                    parts.Add(string.Format("checkboxesName:'{0}'", this.CheckboxesName));
                }
            }

            if (this.HeaderActions)
            {
                parts.Add("headerActions:true");
            }
            
            // A null Actions array is accepted. Each action contributes its own constructor
            // expression, for example "actions:[new EditAction(...),new DeleteAction(...)]".
            var actions = new List<string>();
            if (this.Actions != null)
            {
                foreach (var action in this.Actions)
                {
                    actions.Add(action.ToString());
                }
            }

            if (actions.Count > 0)
            {
                parts.Add(string.Format("actions:[{0}]", string.Join(",", actions)));
            }

            var tableActions = new List<string>();
            if (this.TableActions != null)
            {
                foreach (var action in this.TableActions)
                {
                    tableActions.Add(action.ToString());
                }
            }

            if (tableActions.Count > 0)
            {
                parts.Add(string.Format("tableActions:[{0}]", string.Join(",", tableActions)));
            }

            if (this.Adding != null)
            {
                string addingString = this.Adding.ToString();
                parts.Add(string.Format("adding:{0}", addingString));
            }

            if (!string.IsNullOrEmpty(this.RowId))
            {
                parts.Add(string.Format("rowId:'{0}'", this.RowId));
            }

            if (!string.IsNullOrEmpty(this.RowLocked))
            {
                parts.Add(string.Format("rowLocked:'{0}'", this.RowLocked));
            }

            if (!string.IsNullOrEmpty(this.RowAllowEdit))
            {
                parts.Add(string.Format("rowAllowEdit:'{0}'", this.RowAllowEdit));
            }
            // Add reload interval
            if (this.ReloadInterval != 0)
            {
                parts.Add(string.Format("reloadInterval: {0}", this.ReloadInterval));
            }

            // onReload
            if (!string.IsNullOrWhiteSpace(this.OnReload))
            {
                parts.Add(string.Format("onReload: {0}", this.OnReload));
            }

            if (!string.IsNullOrWhiteSpace(this.GroupBy))
            {
                parts.Add(string.Format("groupBy: '{0}'", this.GroupBy));
            }

            if (!string.IsNullOrWhiteSpace(this.PropertyTitle))
            {
                parts.Add(string.Format("propertyTitle: '{0}'", this.PropertyTitle));
            }

            // Only DoT produces a fragment, and the client receives the engine name 'doTEngine'.
            if (this.BodyTemplateEngine != null && this.BodyTemplateEngine != TemplateEngines.Native)
            {
                if (this.BodyTemplateEngine == TemplateEngines.DoT)
                {
                    parts.Add("bodyTemplateEngine: 'doTEngine'");
                }
            }

            if (!string.IsNullOrWhiteSpace(BodyTemplate))
            {
                parts.Add($"bodyTemplate: '{BodyTemplate}'");
            }
            
            // Example: the parts "sorting:false" and "paging:false" become
            // "{sorting:false,paging:false}".
            var options = string.Format("{{{0}}}", string.Join(",", parts));
            return options;
        }

        public override string ToString()
        {
            // The result is the expression assigned to viewModel in the script written by Table.
            var mapping = string.Format("new Table({0}, {1})", this.GetColumnsMapping(), this.GetOptions());
            return mapping;
        }
    }

    /// <summary>
    /// Caption falls back to the name when it is null. Name, Caption and Width can only be set
    /// through the constructor.
    /// </summary>
    public class ColumnOptions
    {
        public ColumnOptions(string name, string caption = null, string width = null, bool enableSorting = true)
        {
            this.Name = name;
            this.Caption = caption ?? name;
            this.Width = width;
            this.EnableSorting = enableSorting;
        }

        public string TemplateId { get; set; }
        public string Name { get; private set; }

        public string Caption { get; private set; }

        public string Width { get; private set; }

        public bool EnableSorting { get; }

        public override string ToString()
        {
            // Example: new ColumnOptions("Id") serializes as
            // {'name':'Id','caption':'Id','enableSorting':'true'}. The bool is lower-cased from
            // "True" and, like every other value, emitted as a quoted string.
            var dictionary = new Dictionary<string, string>(3);
            dictionary["name"] = this.Name;
            dictionary["caption"] = this.Caption;
            dictionary["enableSorting"] = this.EnableSorting.ToString().ToLower();

            if (!string.IsNullOrEmpty(this.Width))
            {
                dictionary["width"] = this.Width;
            }

            if (!string.IsNullOrEmpty(this.TemplateId))
            {
                dictionary["templateId"] = this.TemplateId;
            }

            var map = string.Format("{{{0}}}", string.Join(",", dictionary.Select(p => string.Format("'{0}':'{1}'", p.Key, p.Value))));
            return map;
        }
    }

    /// <summary>
    /// Base class for per-row actions. ToString emits "new RowAction('icon', action, options)",
    /// where Action is inserted bare or as "null". Subclasses customize the options through the
    /// GetConfirm and ExtendOptions hooks, both called from GetOptions.
    /// </summary>
    public class RowAction
    {
        protected string Icon { get; private set; }

        protected string Action { get; private set; }

        protected string Confirm { get; private set; }

        protected IDictionary<string, object> Attributes { get; private set; }

        public RowAction(string icon, string action, string confirm = null, object htmlAttributes = null)
        {
            this.Icon = icon;
            this.Action = action;
            this.Confirm = confirm;
            // The attribute dictionary stays mutable, so subclass constructors can add a default
            // title after this runs.
            this.Attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
        }

        /// <summary>
        /// Converts the icon enum with ToIconPostfix and delegates to the string constructor.
        /// </summary>
        public RowAction(CalvanexIcon icon, string action, string confirm, object htmlAttributes)
            : this(icon.ToIconPostfix(), action, confirm, htmlAttributes)
        {
        }

        protected virtual string GetConfirm()
        {
            return string.IsNullOrEmpty(this.Confirm) ? null : string.Format("confirm:'{0}'", this.Confirm);
        }

        /// <summary>
        /// Order of the fragments: attrs, then confirm, then subclass extras. Returns "{}" when
        /// nothing is added. Example: the title "Edit" alone gives "{attrs:{'title':'Edit'}}".
        /// </summary>
        protected virtual string GetOptions()
        {
            var optionsList = new List<string>();

            if (this.Attributes.Count > 0)
            {
                var attributes = string.Join(",", this.Attributes.Select(p => string.Format("'{0}':'{1}'", p.Key, p.Value)));
                optionsList.Add(string.Format("attrs:{{{0}}}", attributes));
            }

            var confirm = GetConfirm();
            if (confirm != null)
            {
                optionsList.Add(confirm);
            }

            this.ExtendOptions(optionsList);

            if (!optionsList.Any())
            {
                return "{}";
            }

            var options = string.Format("{{{0}}}", string.Join(",", optionsList));

            return options;
        }

        protected virtual void ExtendOptions(IList<string> optionsList) { }

        public override string ToString()
        {
            var mapping = string.Format("new RowAction('{0}', {1}, {2})", this.Icon, this.Action ?? "null", this.GetOptions());
            return mapping;
        }
    }

    /// <summary>
    /// The base receives no client action. GetConfirm is overridden to return null, so the confirm
    /// text goes only into the constructor arguments and is not repeated in the options.
    /// </summary>
    public class DeleteAction : RowAction
    {
        protected string DeleteUrl { get; private set; }

        protected string GetData { get; private set; }

        public DeleteAction(string deleteUrl, string confirm, string getData = null, object htmlAttributes = null)
            : base(CalvanexIcon.DeleteActive, null, confirm, htmlAttributes)
        {
            this.DeleteUrl = deleteUrl;
            this.GetData = getData;
            // The localized delete title is added only when the caller did not supply a title.
            if (!this.Attributes.ContainsKey("title"))
            {
                this.Attributes["title"] = PlatformShared.Delete;
            }
        }

        public string OnDeleted { get; set; }

        protected override string GetConfirm()
        {
            return null;
        }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!string.IsNullOrWhiteSpace(this.OnDeleted))
            {
                optionsList.Add($"onDeleted:{this.OnDeleted}");
            }
        }

        public override string ToString()
        {
            // GetData is inserted bare, as a JavaScript expression, or "null" when it is empty.
            string getData = string.IsNullOrEmpty(this.GetData) ? "null" : this.GetData;
            var mapping = string.Format("new DeleteAction('{0}', '{1}', {2}, {3})", this.DeleteUrl, this.Confirm, getData, this.GetOptions());
            return mapping;
        }
    }

    /// <summary>
    /// Row action that opens the dialog named by DialogId. The constructor replaces a null
    /// DialogOptions with an empty instance, so ExtendOptions can always dereference it.
    /// </summary>
    public class EditAction : RowAction
    {
        protected string DialogId { get; private set; }
        protected DialogOptions DialogOptions { get; private set; }
        
        public EditAction(string dialogId, DialogOptions dialogOptions = null, object htmlAttributes = null) 
            : base(CalvanexIcon.PencilActive, null, null, htmlAttributes)
        {
            this.DialogId = dialogId;
            this.DialogOptions = dialogOptions ?? new DialogOptions();
            if (!this.Attributes.ContainsKey("title"))
            {
                this.Attributes["title"] = PlatformShared.Edit;
            }
        }

        public string LoadModelUrl { get; set; }

        protected override string GetConfirm()
        {
            return null;
        }

        public string OnEditError { get; set; }

        public string OnSubmit { get; set; }

        public string OnOpen { get; set; }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            // dialogButtons is always emitted, with the localized default texts when Buttons is
            // null. dialogOptions is emitted only when its ToString is non-empty.
            var dialogButtons = this.DialogOptions.Buttons ?? new DialogButtons();
            var dialogOptions = this.DialogOptions.ToString();

            optionsList.Add(string.Format("dialogButtons:{0}", dialogButtons));
            if (!string.IsNullOrEmpty(dialogOptions)) optionsList.Add(string.Format("dialogOptions:{0}", dialogOptions));
            if (!string.IsNullOrEmpty(this.LoadModelUrl)) optionsList.Add(string.Format("loadModel:'{0}'", this.LoadModelUrl));
            if (!string.IsNullOrWhiteSpace(this.OnEditError)) optionsList.Add(string.Format("onEditError:{0}", this.OnEditError));
            if (!string.IsNullOrWhiteSpace(this.OnSubmit)) optionsList.Add(string.Format("onSubmit: {0}", this.OnSubmit));
            if (!string.IsNullOrWhiteSpace(this.OnOpen)) optionsList.Add(string.Format("onOpen: {0}", this.OnOpen));
            if (this.DialogOptions != null && !string.IsNullOrEmpty(this.DialogOptions.InitUrl))
                optionsList.Add(string.Format("initDialog:'{0}'", this.DialogOptions.InitUrl));
        }

        public override string ToString()
        {
            var mapping = string.Format("new EditAction('{0}', {1})", this.DialogId, this.GetOptions());
            return mapping;
        }
    }

    /// <summary>
    /// Holds four parameter names. ToString emits only those that differ from the constants.
    /// SortAsc defaults to an empty string, so any non-empty value, or null, is emitted. For
    /// example, setting SortAsc to null gives "{sortAsc: ''}".
    /// </summary>
    public class ParamsMapping
    {
        public ParamsMapping()
        {
            PageSize = DefaultPageSize;
            CurrentPage = DefaultCurrentPage;
            SortColumn = DefaultSortColumn;
            SortAsc = DefaultSortAsc;
        }
        public const string DefaultPageSize = "PageSize";
        public const string DefaultCurrentPage = "CurrentPage";
        public const string DefaultSortColumn = "SortColumn";
        public const string DefaultSortAsc = "";
        public string PageSize { get; set; }
        public string CurrentPage { get; set; }
        public string SortColumn { get; set; }
        public string SortAsc { get; set; }

        public override string ToString()
        {
            var list = new List<string>();
            if (PageSize != DefaultPageSize) list.Add($@"pageSize: '{PageSize}'");
            if (CurrentPage != DefaultCurrentPage) list.Add($@"currentPage: '{CurrentPage}'");
            if (SortColumn != DefaultSortColumn) list.Add($@"sortColumn: '{SortColumn}'");
            if (SortAsc != DefaultSortAsc) list.Add($@"sortAsc: '{SortAsc}'");
            // Returns an empty string, not "{}", so TableOptions can leave the paramsMapping key
            // out entirely.
            return list.Count > 0 ? string.Format("{{{0}}}", string.Join(",", list)) : string.Empty;
        }
    }

    /// <summary>
    /// Only null strings are skipped, so an empty Title still emits title:''. A FixedHeight of 0
    /// counts as unset. An empty result returns "".
    /// </summary>
    public class DialogOptions
    {
        public DialogButtons Buttons { get; set; }

        public string InitUrl { get; set; }

        public string Title { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }

        public double FixedHeight { get; set; }

        public bool DoesNotCloseForm { get; set; }

        public override string ToString()
        {
            var optionsList = new List<string>();
            if (this.Title != null) optionsList.Add(string.Format("title:'{0}'", this.Title));
            if (this.Width != null) optionsList.Add(string.Format("width:'{0}'", this.Width));
            if (this.Height != null) optionsList.Add(string.Format("height:'{0}'", this.Height));
            // The number's default ToString depends on the culture, and replacing commas yields a
            // dot decimal. Example: 12.5 printed as "12,5" becomes fixedHeight:'12.5'.
            if (this.FixedHeight != default(double)) optionsList.Add(string.Format("fixedHeight:'{0}'", this.FixedHeight.ToString().Replace(',', '.')));
            if (this.DoesNotCloseForm) optionsList.Add($"doesNotCloseForm:true");
            
            if (!optionsList.Any())
            {
                return "";
            }

            var options = string.Format("{{{0}}}", string.Join(",", optionsList));

            return options;
        }
    }

    /// <summary>
    /// Only null falls back to the localized PlatformShared texts. An empty string is kept as it
    /// is.
    /// </summary>
    public class DialogButtons
    {
        public string SaveButtonText { get; set; }

        public string CancelButtonText { get; set; }

        public override string ToString()
        {
            var save = this.SaveButtonText ?? PlatformShared.Save;
            var cancel = this.CancelButtonText ?? PlatformShared.Cancel;

            var buttons = string.Format("{{saveText:'{0}', cancelText:'{1}'}}", save, cancel);

            return buttons;
        }
    }

    /// <summary>
    /// LoadModelUrl takes precedence over New, and New is emitted as ServiceStack JSON only when
    /// LoadModelUrl is null. A nested Action contributes its own constructor expression. With
    /// nothing set, the result is an empty string.
    /// </summary>
    public class AddingOptions
    {
        public RowAction Action { get; set; }

        public string Text { get; set; }

        public object New { get; set; }

        public string LoadModelUrl { get; set; }

        public string DialogTitle { get; set; }

        public override string ToString()
        {
            var parts = new List<string>();
            if (this.Action != null) parts.Add(string.Format("action:{0}", this.Action));
            if (!string.IsNullOrEmpty(this.Text)) parts.Add(string.Format("text:'{0}'", this.Text));

            if (this.LoadModelUrl != null) parts.Add(string.Format("loadModel: '{0}'", this.LoadModelUrl));
            else if (this.New != null) parts.Add(string.Format("newRow: {0}", JsonSerializer.SerializeToString(this.New)));

            if (!string.IsNullOrEmpty(this.DialogTitle)) parts.Add(string.Format("dialogTitle:'{0}'", this.DialogTitle));
            if (!parts.Any()) return string.Empty;

            return string.Format("{{{0}}}", string.Join(",", parts));
        }
    }

    /// <summary>
    /// Base for toolbar actions. Subclasses supply their own client constructor call through
    /// ToString. Table checks only whether this array has entries when it decides to initialize
    /// buttons.
    /// </summary>
    public abstract class TableAction
    {
        public TableAction()
        {
        }

        protected virtual void ExtendOptions(IList<string> optionsList)
        {
        }
    }

    /// <summary>
    /// GetOptions always adds dialogButtons, so its result is never "{}". Caption is sent as "text"
    /// through the extension hook.
    /// </summary>
    public class FileUploadAction : TableAction
    {
        public string DialogId { get; private set; }

        public DialogButtons Buttons { get; private set; }

        public DialogOptions Options { get; private set; }

        public string IframeId { get; private set; }

        public string Caption { get; private set; }

        public string OnUploaded { get; set; }

        public FileUploadAction(string dialogId, string iframeId, string caption, DialogOptions options = null, DialogButtons buttons = null)
        {
            this.DialogId = dialogId;
            this.Buttons = buttons;
            this.Options = options;
            this.IframeId = iframeId;
            this.Caption = caption;
        }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!string.IsNullOrEmpty(this.Caption)) optionsList.Add(string.Format("text: '{0}'", this.Caption));
            if (!string.IsNullOrWhiteSpace(OnUploaded)) optionsList.Add(string.Format("onUploaded:{0}", this.OnUploaded));
        }

        protected virtual string GetOptions()
        {
            var optionsList = new List<string>();

            var buttons = this.Buttons ?? new DialogButtons();
            optionsList.Add(string.Format("dialogButtons:{0}", buttons));
            if (this.Options != null)
            {
                optionsList.Add(string.Format("dialogOptions:{0}", this.Options));
            }

            this.ExtendOptions(optionsList);

            if (!optionsList.Any())
            {
                return "{}";
            }

            var options = string.Format("{{{0}}}", string.Join(",", optionsList));

            return options;
        }

        public override string ToString()
        {
            var s = string.Format("new FileUploadAction('{0}', '{1}', {2})", this.DialogId, this.IframeId,  this.GetOptions());
            return s;
        }
    }

    /// <summary>
    /// Has no icon and no action, and inherits RowAction.ToString. Example: the id "tpl" emits a
    /// RowAction with an empty icon, a null action and templateId:'tpl' among its options.
    /// </summary>
    public class TemplateAction : RowAction
    {
        public string TemplateId { get; private set; }

        public TemplateAction(string templateId) : base(null , null, null, null)
        {
            TemplateId = templateId;
        }
        
        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!string.IsNullOrWhiteSpace(this.TemplateId)) optionsList.Add(string.Format("templateId:'{0}'", this.TemplateId));
        }
    }
    
    /// <summary>
    /// ToString builds the options object with unquoted keys. disabled is emitted bare as true, and
    /// the messages are quoted. The fourth constructor argument is always null. Example: Disabled
    /// set with no Confirm gives "new MassDeleteAction('&lt;url&gt;', null, '&lt;text&gt;', null,
    /// {disabled:true})".
    /// </summary>
    public class MassDeleteAction : TableAction
    {
        public string DeleteUrl { get; private set; }

        public string Confirm { get; private set; }

        public string Text { get; private set; }

        public bool Disabled { get; set; }

        public string MessageIfNothingSelected { get; set; }

        public string SuccessMessage { get; set; }

        public MassDeleteAction(string deleteUrl, string confirm, string text)
        {
            this.DeleteUrl = deleteUrl;
            this.Confirm = confirm;
            this.Text = text;
        }

        public override string ToString()
        {
            var options = new Dictionary<string, string>();
            if (Disabled)
                options["disabled"] = "true";
            if (!string.IsNullOrWhiteSpace(MessageIfNothingSelected))
                options["msgifzeroselected"] = $"'{MessageIfNothingSelected}'";
            if (!string.IsNullOrWhiteSpace(SuccessMessage))
                options["successMessage"] = $"'{SuccessMessage}'";
            var optionsstring = $"{{{string.Join(",", options.Select(p => $"{p.Key}:{p.Value}"))}}}";
            var p1 = string.IsNullOrEmpty(Confirm) ? "null" : $"'{Confirm}'";
            var mapping = $"new MassDeleteAction('{DeleteUrl}', {p1}, '{Text}', null, {optionsstring})";
            return mapping;
        }
    }

    /// <summary>
    /// Both methods return Version.ToString of an assembly. The first uses the assembly of the
    /// executing module's context, and the second uses the assembly that defines PContext, so the
    /// two results can differ.
    /// </summary>
    public static class VersionHelpers
    {
        public static string CurrentCalvanexVersion(this Core.Mvc.PlatformHelper helper)
        {
            return JALNOTIX.Core.PContext.ExecutingModule.Context.Assembly.GetName().Version.ToString();
        }

        public static string CurrentVersion(this Core.Mvc.PlatformHelper helper)
        {
            return typeof (JALNOTIX.Core.PContext).Assembly.GetName().Version.ToString();
        }
    }

    /// <summary>
    /// Handler is emitted bare, Confirm is quoted or "null", and Text is quoted. Style becomes
    /// "{style:{...}}", or "null" when empty. Example: the style new { color = "red" } gives
    /// {style:{'color':'red'}}.
    /// </summary>
    public class CustomTableAction : TableAction
    {
        public string Handler { get; private set; }

        public string Confirm { get; private set; }

        public string Text { get; private set; }


        public IDictionary<string, object> Style { get; private set; }

        public CustomTableAction(string handler, string confirm, string text, object style)
        {
            this.Handler = handler;
            this.Confirm = confirm;
            this.Text = text;
            this.Style = HtmlHelper.AnonymousObjectToHtmlAttributes(style);
        }

        public override string ToString()
        {
            var s = string.Format("new TableAction({0}, {1}, '{2}', {3})", this.Handler, 
                string.IsNullOrEmpty(this.Confirm) ? "null" :  "'" + this.Confirm + "'", this.Text, 
                this.Style.Count == 0 ? "null" :  string.Format("{{style:{{{0}}}}}",string.Join(",", this.Style.Select(p => string.Format("'{0}':'{1}'", p.Key, p.Value)))));
            return s;
        }
    }
}
