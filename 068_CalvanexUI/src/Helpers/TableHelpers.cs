/*
 * Builds the HTML and JavaScript for a client-side data table. Table writes a div bound to a
 * knockout template and then a script that builds the view model from TableOptions.ToString and
 * applies the bindings. With deferred rendering, that script is stored in the controller's
 * ViewData and written later by TableInitializationScript under the same key. TableOptions and the
 * option classes below turn their settings into JavaScript source text through ToString, nesting
 * one another: columns, row and table actions, dialog options, buttons and request parameter
 * names. Many options are written only when they differ from their defaults, so omitted keys fall
 * back to whatever the client-side Table assumes.
 */
extern alias webpages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;
using ServiceStack.Text;

namespace Calvanex.UI.Helpers
{
    public static class TableHelpers
    {
        public static void Table(this HtmlHelper html, TableOptions options)
        {
            // Delegates with an empty attribute dictionary, so the div gets only the class, the id
            // and the data-bind that the main overload adds.
            Table(html, options, new Dictionary<string, object>(0));
        }

        public static void Table(this HtmlHelper html, TableOptions options, object htmlAttributes)
        {
            // Anonymous-object attributes are converted by MVC, which also turns underscores in
            // property names into hyphens; for example, data_x becomes data-x.
            Table(html, options, HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));
        }

        private static string GetTableInitializationScriptKey(string tableId)
        {
            // For example, a table id of "orders" gives the key
            // "___table-initialization-script-for-orders___". Table and TableInitializationScript
            // must build the same key for a stored script to be found.
            return $"___table-initialization-script-for-{tableId}___";
        }

        /// <summary>
        /// Writes the script that Table stored when DeferredInitializationScriptRendering was set.
        /// The tableId must equal the div id, so a caller planning to defer should pass an explicit
        /// id in htmlAttributes; otherwise the generated GUID id is unknown to the caller.
        /// </summary>
        public static void TableInitializationScript(this HtmlHelper html, string tableId)
        {
            var key = GetTableInitializationScriptKey(tableId);
            // Reads the controller's ViewData, not the view's, which is the same store that Table
            // writes to. If nothing was stored for this id, nothing is written.
            if (html.ViewContext.Controller.ViewData.TryGetValue(key, out var value))
            {
                html.ViewContext.Writer.Write(value);
            }
        }
        
        public static void Table(this HtmlHelper html, TableOptions options, IDictionary<string, object> htmlAttributes)
        {
            // Held in a local variable so that it can be swapped for a StringWriter below without
            // touching the view's own writer.
            TextWriter writer = html.ViewContext.Writer;
            var div = new webpages::System.Web.Mvc.TagBuilder("div");
            div.MergeAttributes(htmlAttributes);
            div.AddCssClass("table");
            // An id is generated only when the caller gave none, because the script below selects
            // the table by this id. The GUID's hyphens are stripped, giving "table" followed by 32
            // hex digits.
            if (!div.Attributes.ContainsKey("id"))
                div.Attributes["id"] = "table" + Guid.NewGuid().ToString().Replace("-", "");
            // The data-bind written below always refers to TableTemplate.TemplateName, so with
            // OmitTemplates set, a template with that name must already be present on the page.
            if (!options.OmitTemplates)
                html.RenderPartial(options.TableTemplate.ViewName);
            // The doT template partial is added only when the DoT engine is requested explicitly;
            // null and Native render nothing extra.
            if (options.BodyTemplateEngine == TemplateEngines.DoT)
                html.RenderPartial("TableTemplates_doT");
            div.Attributes["data-bind"] = "template: '" + options.TableTemplate.TemplateName + "'";
            // The div is written before any possible writer swap, so the markup always goes
            // straight to the view, and only the script can be deferred.
            writer.Write(div);
            var writerBuilder = new StringBuilder();
            if (options.DeferredInitializationScriptRendering)
                writer = new StringWriter(writerBuilder);

            writer.Write("<script type=\"text/javascript\">");
            // Composite formatting turns "{{" into "{" and inserts TableOptions.ToString for {1},
            // giving, for example, "$(function() { var table=$('#table3f…'), viewModel=new
            // Table([...], {...});".
            writer.Write("$(function() {{ var table=$('#{0}'), viewModel={1};", div.Attributes["id"], options);
            writer.Write("table.data('viewModel', viewModel);");
            writer.Write("ko.applyBindings(viewModel, table[0]);");
            // Button styling is applied only when the table has an add button or at least one
            // table action.
            if (options.Adding != null || (options.TableActions != null && options.TableActions.Length > 0))
                writer.Write("table.find('.buttons button').olimpbutton();");
            writer.Write("})</script>");

            // In deferred mode, the script text is stored under the id-derived key for
            // TableInitializationScript to write later. Dispose here affects only the
            // StringWriter, since the view writer was never replaced in the other branch.
            if (options.DeferredInitializationScriptRendering)
            {
                var key = GetTableInitializationScriptKey(div.Attributes["id"]);
                html.ViewContext.Controller.ViewData[key] = writerBuilder.ToString();
                writer.Dispose();
            }
        }
    }

    /// <summary>
    /// Collects every setting of a client table, and serializes itself through ToString into a
    /// JavaScript expression "new Table(columns, options)" that Table embeds in its script.
    /// </summary>
    public class TableOptions
    {
        /// <summary>
        /// These defaults match the values that GetOptions leaves out (sorting on, paging on with
        /// 10 rows, odd-row marking on), so a default-constructed instance emits only the keys that
        /// are always written.
        /// </summary>
        public TableOptions()
        {
            Actions = new RowAction[0];
            ParamsMapping = new ParamsMapping();
            OmitTemplates = false;
            Sorting = true;
            MenuShuffling = false;
            Paging = true;
            PagingDefaultSize = 10;
            Checkboxes = false;
            DefaultSortAsc = true;
            UseCachedTableData = false;
            UseSearchLoadSync = false;
            OddRowMarking = true;
            UseSeed = false;
            AlternativeView = false;
            SortingFields = new Dictionary<string, string>();
            TableTemplate = new TableTemplate("TableTemplates", "tableTemplate");
            AddColumnForGroupsSorting = false;
        }

        public bool OmitTemplates { get; set; }
        public TableTemplate TableTemplate { get; set; }
        public bool Sorting { get; set; }
        public bool MenuShuffling { get; set; } 
        public string DefaultSortColumn { get; set; }
        public bool DefaultSortAsc { get; set; }
        public bool Paging { get; set; }
        public bool RowsHighlighting { get; set; }
        public int PagingDefaultSize { get; set; }
        public bool PagingAllowAll { get; set; }
        public bool Checkboxes { get; set; }
        public string CheckboxesName { get; set; }
        public ColumnOptions[] Columns { get; set; }
        public AddingOptions Adding { get; set; }
        public bool HeaderActions { get; set; }
        public RowAction[] Actions { get; set; }
        public RowAction[] GroupActions { get; set; }
        public TableAction[] TableActions { get; set; }
        /// <summary>
        /// Zero means no reload entry is emitted; any other value is written as the number given.
        /// </summary>
        public int ReloadInterval { get; set; }
        /// <summary>
        /// OnReload is emitted unquoted, so it must hold a JavaScript expression such as a function
        /// name, not plain text.
        /// </summary>
        public string OnReload { get; set; }
        public string RowId { get; set; }
        public string RowLocked { get; set; }
        public string RowLockedTemplate { get; set; }
        public string RowAllowEdit { get; set; }
        public bool ShowNotification { get; set; }
        public NotificationItem Notification { get; set; }
        public string PropertyTitle { get; set; }
        public string SelectUrl { get; set; }
        /// <summary>
        /// When set, Table stores the initialization script in ViewData instead of writing it, and
        /// TableInitializationScript must be called with the div id to output it.
        /// </summary>
        public bool DeferredInitializationScriptRendering { get; set; }
        public bool ManualLoad { get; set; }
        public string GroupBy { get; set; }
        public TemplateEngines? BodyTemplateEngine { get; set; }
        /// <summary>
        /// When TableData is set, it is serialized to JSON with ServiceStack and takes precedence
        /// over SelectUrl, which is then not emitted.
        /// </summary>
        public object TableData { get; set; }

        public ParamsMapping ParamsMapping { get; set; }
        public bool UseCachedTableData { get; set; }
        public bool UseSearchLoadSync { get; set; }
        public bool OddRowMarking { get; set; }
        public string BodyTemplate { get; set; }
        public bool UseSeed { get; set; }
        public bool AlternativeView { get; set; }
        public Dictionary<string, string> SortingFields { get; set; }
        public bool ResetResults { get; set; }
        public bool TypeRadio { get; set; }
        public PagesGeneratorSettings PagesGeneratorSettings { get; set; }
        public string OnCheckboxClick { get; set; }
        
        public bool AddColumnForGroupsSorting { get; set; }

        protected virtual string GetColumnsMapping()
        {
            // A null Columns array produces "[]". Otherwise each column's ToString is joined with
            // commas, for example "[{'name':'Id',...},{'name':'Title',...}]".
            var columns = Columns ?? new ColumnOptions[0];
            return "[" + string.Join<ColumnOptions>(",", columns) + "]";
        }

        private string GetSortingFieldsMapping()
        {
            var result = "";
            // Each entry becomes "{'key':'K', 'value':'V'}" with a comma after it. With no
            // entries, the result is empty, and GetOptions writes "sortingFields:[]".
            foreach (var sortingField in SortingFields)
            {
                result = result + "{'key':'" + sortingField.Key + "', 'value':'" + sortingField.Value + "'},";
            }
            
            return result;
        }

        /// <summary>
        /// Builds the options object literal by collecting "key:value" fragments and joining them
        /// with commas. Values are written either as quoted strings, as bare numbers and booleans,
        /// or as raw JavaScript for callback properties.
        /// </summary>
        protected virtual string GetOptions()
        {
            var options = new List<string>();
            if (TableData != null)
                options.Add("tableData:" + JsonSerializer.SerializeToString(TableData));
            else if (!string.IsNullOrEmpty(SelectUrl))
                options.Add("selectUrl:'" + SelectUrl + "'");
            if (!OddRowMarking)
                options.Add("oddRowMarking:false");
            if (ManualLoad)
                options.Add("manualLoad:true");
            if (ShowNotification)
                options.Add("showNotification:true");
            // The null-conditional check guards against a null Notification, and &&
            // short-circuits, so the later Notification.Name and Notification.Message reads happen
            // only when it exists. All three values must be non-empty for the entry to appear.
            if (!string.IsNullOrEmpty(Notification?.DataName) && !string.IsNullOrEmpty(Notification.Name) && !string.IsNullOrEmpty(Notification.Message))
                options.Add("dataName:'" + Notification.DataName + "',notificationName:'" + Notification.Name + "',notificationMessage:'" + Notification.Message + "'");
            if (!Sorting)
                options.Add("sorting:false");
            // Sort defaults matter only when sorting is enabled, so both are suppressed when
            // Sorting is false.
            if (Sorting && !string.IsNullOrEmpty(DefaultSortColumn))
                options.Add("defaultSortColumn:'" + DefaultSortColumn + "'");
            if (Sorting && !DefaultSortAsc)
                options.Add("defaultSortAsc:false");
            if (!Paging)
                options.Add("paging:false");
            if (Paging && PagingAllowAll)
                options.Add("pagingAllowAll:true");
            // The page size is omitted when it equals the default of 10. For example, 25 is
            // written as "pagingDefaultSize:25".
            if (Paging && PagingDefaultSize != 10)
                options.Add(String.Format("pagingDefaultSize:{0}", PagingDefaultSize));
            // These two flags are always emitted, unlike most options, which appear only when they
            // differ from their defaults.
            options.Add("useCachedTableData:" + (UseCachedTableData ? "true" : "false"));
            options.Add("useSearchLoadSync:" + (UseSearchLoadSync ? "true" : "false"));
            if (RowsHighlighting)
                options.Add("rowHighlighting:true");
            if (AddColumnForGroupsSorting)
                options.Add("addColumnForGroupsSorting:true");
            // ParamsMapping returns an empty string when every parameter name is at its default,
            // in which case no paramsMapping entry is written.
            var paramsMapping = ParamsMapping.ToString();
            if (!string.IsNullOrEmpty(paramsMapping))
                options.Add("paramsMapping:" + paramsMapping);

            // The checkbox name and click handler are emitted only when checkboxes are enabled;
            // otherwise they are ignored even if set.
            if (Checkboxes)
            {
                options.Add("checkboxes:true");
                if (!string.IsNullOrEmpty(CheckboxesName))
                    options.Add("checkboxesName:'" + CheckboxesName + "'");
                if (!string.IsNullOrEmpty(OnCheckboxClick))
                    options.Add("onCheckboxClick:'" + OnCheckboxClick + "'");
            }

            if (TypeRadio) options.Add("typeRadio:true");
            if (HeaderActions)
                options.Add("headerActions:true");
            var actions = new List<string>();
            if (Actions != null)
                actions.AddRange(Actions.Select(a => a.ToString()));
            if (actions.Count > 0)
                options.Add("actions:[" + string.Join(",", actions) + "]");

            var groupActions = new List<string>();
            if (GroupActions != null)
                groupActions.AddRange(GroupActions.Select(a => a.ToString()));
            if (groupActions.Count > 0)
                options.Add("groupActions:[" + string.Join(",", groupActions) + "]");

            var tableActions = new List<string>();
            if (TableActions != null)
                tableActions.AddRange(TableActions.Select(a => a.ToString()));
            if (tableActions.Count > 0)
                options.Add("tableActions:[" + string.Join(",", tableActions) + "]");

            if (Adding != null)
            {
                // AddingOptions returns an empty string when none of its fields are set, which is
                // written as "adding:{}". The presence of the key alone still gives the client an
                // add entry.
                var adding = Adding.ToString();
                options.Add("adding:" + (string.IsNullOrEmpty(adding) ? "{}" : adding));
            }

            if (!string.IsNullOrEmpty(RowId))
                options.Add("rowId:'" + RowId + "'");
            // The row-locked template is meaningful only together with RowLocked, so it is emitted
            // only inside this branch.
            if (!string.IsNullOrEmpty(RowLocked))
            {
                options.Add("rowLocked:'" + RowLocked + "'");
                if (!string.IsNullOrWhiteSpace(RowLockedTemplate))
                    options.Add("rowLockedTemplate:'" + RowLockedTemplate + "'");
            }
            if (!string.IsNullOrEmpty(RowAllowEdit))
                options.Add("rowAllowEdit:'" + RowAllowEdit + "'");
            if (!string.IsNullOrWhiteSpace(PropertyTitle))
                options.Add("propertyTitle: '" + PropertyTitle + "'");
            if (ReloadInterval != 0)
                options.Add(String.Format("reloadInterval: {0}", ReloadInterval));
            if (!string.IsNullOrWhiteSpace(OnReload))
                options.Add("onReload: " + OnReload);
            if (!string.IsNullOrWhiteSpace(GroupBy))
                options.Add("groupBy: '" + GroupBy + "'");
            if (!string.IsNullOrWhiteSpace(BodyTemplate))
                options.Add("bodyTemplate: '" + BodyTemplate + "'");
            // Only DoT produces an entry. Null and Native write nothing.
            if (BodyTemplateEngine != null && BodyTemplateEngine != TemplateEngines.Native)
            {
                if (BodyTemplateEngine == TemplateEngines.DoT)
                    options.Add("bodyTemplateEngine: 'doTEngine'");
            }

            // The flags from here down are always written, so the client receives an explicit
            // false rather than a missing key.
            options.Add("useSeed:" + (UseSeed ? "true" : "false"));
            options.Add("alternativeView:" + (AlternativeView ? "true" : "false"));
            options.Add("sortingFields:[" + GetSortingFieldsMapping() + "]");
            options.Add("menuShuffling:" + (MenuShuffling ? "true" : "false"));
            options.Add("resetResults:" + (ResetResults ? "true" : "false"));

            // The doubled braces in the format string produce literal braces. Settings of 1, 3 and
            // 1 give "pagesGeneratorSettings: { leftNumbers: 1, middleNumbers: 3, rightNumbers:
            // 1}", including the line breaks from the verbatim string.
            if (PagesGeneratorSettings != null)
                options.Add(string.Format(@"pagesGeneratorSettings: {{
                    leftNumbers: {0},
                    middleNumbers: {1},
                    rightNumbers: {2}}}", PagesGeneratorSettings.LeftNumbers, PagesGeneratorSettings.MiddleNumbers, PagesGeneratorSettings.RightNumbers));

            return "{" + string.Join(",", options) + "}";
        }

        public override string ToString()
        {
            // This is the text that Table inserts as the view model. For a default instance with
            // no columns, it starts with "new Table([],
            // {useCachedTableData:false,useSearchLoadSync:false,...".
            return "new Table(" + GetColumnsMapping() + ", " + GetOptions() + ")";
        }
    }

    /// <summary>
    /// Pairs the partial view that Table renders (ViewName) with the name of the knockout template
    /// that the div's data-bind uses (TemplateName).
    /// </summary>
    public class TableTemplate
    {
        public TableTemplate(string viewName, string templateName)
        {
            ViewName = viewName;
            TemplateName = templateName;
        }

        public string ViewName { get; set; }
        public string TemplateName { get; set; }
    }

    /// <summary>
    /// Holds three counts that GetOptions writes into pagesGeneratorSettings as leftNumbers,
    /// middleNumbers and rightNumbers.
    /// </summary>
    public class PagesGeneratorSettings
    {
        public PagesGeneratorSettings(int leftNumbers, int middleNumbers, int rightNumbers)
        {
            LeftNumbers = leftNumbers;
            MiddleNumbers = middleNumbers;
            RightNumbers = rightNumbers;
        }

        public int LeftNumbers { get; set; }
        public int MiddleNumbers { get; set; }
        public int RightNumbers { get; set; }
    }

    public class ColumnOptions
    {
        public ColumnOptions(string name, string caption = null, string width = null, bool sortable = true, string headerClass = null)
        {
            Name = name;
            // A missing caption falls back to the column name, so a column created as new
            // ColumnOptions("Title") shows "Title" as its header.
            Caption = caption ?? name;
            Width = width;
            EnableSorting = sortable;
            HeaderClass = headerClass;
        }

        public string TemplateId { get; set; }

        public string Name { get; }
        public string Caption { get; }
        public string Width { get; }
        public bool EnableSorting { get; }
        public string HeaderClass { get; }

        /// <summary>
        /// Emits an object literal with every value single-quoted, including enableSorting. For
        /// example, new ColumnOptions("Id") gives
        /// "{'name':'Id','caption':'Id','enableSorting':'true'}". The width, templateId and
        /// headerClass keys appear only when they are non-empty.
        /// </summary>
        public override string ToString()
        {
            var dictionary = new Dictionary<string, string>(3);
            dictionary["name"] = Name;
            dictionary["caption"] = Caption;
            dictionary["enableSorting"] = EnableSorting.ToString().ToLower();
            if (!string.IsNullOrEmpty(Width)) dictionary["width"] = Width;
            if (!string.IsNullOrEmpty(TemplateId)) dictionary["templateId"] = TemplateId;
            if (!string.IsNullOrEmpty(HeaderClass)) dictionary["headerClass"] = HeaderClass;

            return string.Format("{{{0}}}", string.Join(",", dictionary.Select(p => string.Format("'{0}':'{1}'", p.Key, p.Value))));
        }
    }

    /// <summary>
    /// Describes one per-row button as JavaScript source "new RowAction('icon', action, options)".
    /// Subclasses change the icon, drop the confirm text or add options through the GetConfirm and
    /// ExtendOptions hooks called from GetOptions.
    /// </summary>
    public class RowAction
    {
        /// <summary>
        /// Declared virtual so that DeleteAction and EditAction can compute the icon from their
        /// Disabled flag. The value assigned in the constructor is then not read by those
        /// subclasses.
        /// </summary>
        protected virtual string Icon { get; private set; }

        protected string Action { get; private set; }

        protected string Confirm { get; private set; }

        protected IDictionary<string, object> Attributes { get; private set; }

        public RowAction(string icon, string action, string confirm = null, object htmlAttributes = null)
        {
            Icon = icon;
            Action = action;
            Confirm = confirm;
            // MVC returns an empty dictionary for null, so Attributes is never null and subclasses
            // can add a default title to it after the base constructor runs.
            Attributes = HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes);
        }

        public RowAction(CalvanexIcon icon, string action, string confirm, object htmlAttributes) : this(
            icon.ToIconPostfix(), action, confirm, htmlAttributes)
        {
        }

        protected virtual string GetConfirm()
        {
            // The confirm text is encoded for a JavaScript string, so quotes and line breaks in
            // the message do not break the single-quoted literal.
            return string.IsNullOrEmpty(Confirm) ? null : string.Format("confirm:'{0}'", HttpUtility.JavaScriptStringEncode(Confirm));
        }

        /// <summary>
        /// Fragments are assembled in a fixed order: attrs first, then confirm, then whatever the
        /// subclass appends in ExtendOptions. For example, htmlAttributes new { title = "Open" }
        /// with confirm "Sure?" gives "{attrs:{'title':'Open'},confirm:'Sure?'}".
        /// </summary>
        protected virtual string GetOptions()
        {
            var options = new List<string>();
            if (Attributes.Count > 0)
            {
                var attributes =
                    string.Join(",",
                        Attributes.Select(p => string.Format("'{0}':'{1}'", p.Key, HttpUtility.JavaScriptStringEncode(Convert.ToString(p.Value)))));
                options.Add(string.Format("attrs:{{{0}}}", attributes));
            }

            var confirm = GetConfirm();
            if (confirm != null) options.Add(confirm);
            ExtendOptions(options);

            if (options.Any()) return string.Format("{{{0}}}", string.Join(",", options));
            else return "{}";
        }

        protected virtual void ExtendOptions(IList<string> optionsList)
        {
        }

        public override string ToString()
        {
            // Action is inserted unquoted as a JavaScript expression, and null becomes the literal
            // null. For example, new RowAction("view", "openRow") gives "new RowAction('view',
            // openRow, {})".
            return string.Format("new RowAction('{0}', {1}, {2})", Icon, Action ?? "null", GetOptions());
        }
    }

    public class DeleteAction : RowAction
    {
        protected string DeleteUrl { get; private set; }

        protected string GetData { get; private set; }

        protected string Callback { get; private set; }

        /// <summary>
        /// The base class receives a null action, because deletion is driven by DeleteUrl in this
        /// class's own constructor string. A title attribute is added only when the caller did not
        /// give one.
        /// </summary>
        public DeleteAction(string deleteUrl, string confirm, string getData = null, object htmlAttributes = null,
            string callback = null)
            : base(CalvanexIcon.DeleteActive, null, confirm, htmlAttributes)
        {
            DeleteUrl = deleteUrl;
            GetData = getData;
            Callback = callback;
            if (!Attributes.ContainsKey("title"))
                Attributes["title"] = Calvanex.I18N.PlatformShared.Delete;
        }

        public bool Disabled { get; set; }
        public string NotifyId { get; set; }
        public string ConfirmModalId { get; set; }
        public string Notification { get; set; }

        protected override string Icon
        {
            get { return Disabled ? CalvanexIconExtensions.ToIconPostfix(CalvanexIcon.DeleteDisabled) : CalvanexIconExtensions.ToIconPostfix(CalvanexIcon.DeleteActive); }
        }

        public string OnDeleted { get; set; }

        /// <summary>
        /// Returns null so the confirm text is not duplicated in the options; ToString passes it as
        /// the second constructor argument instead.
        /// </summary>
        protected override string GetConfirm()
        {
            return null;
        }

        /// <summary>
        /// OnDeleted and Notification are inserted as raw JavaScript, while NotifyId and
        /// ConfirmModalId are wrapped in double quotes.
        /// </summary>
        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!String.IsNullOrWhiteSpace(OnDeleted))
                optionsList.Add(string.Format("onDeleted:{0}", OnDeleted));
            if (Disabled) optionsList.Add("disabled:true");
            if (!string.IsNullOrWhiteSpace(NotifyId)) 
                optionsList.Add("notifyId: \"" + NotifyId + "\"");
            if (!string.IsNullOrWhiteSpace(ConfirmModalId))
            {
                optionsList.Add("confirmModalId: \"" + ConfirmModalId + "\"");
            }
            if (!string.IsNullOrWhiteSpace(Notification))
            {
                optionsList.Add("notification: " + Notification);
            }
        }

        public override string ToString()
        {
            // Missing GetData and Callback become the literal null, and otherwise they are
            // inserted as JavaScript expressions. For example, the result is "new
            // DeleteAction('/items/delete', 'Delete?', null, {attrs:{...}}, 'icon', null)", with
            // the icon computed from Disabled.
            var getData = string.IsNullOrEmpty(GetData) ? "null" : GetData;
            var callback = string.IsNullOrEmpty(Callback) ? "null" : Callback;
            return string.Format("new DeleteAction('{0}', '{1}', {2}, {3}, '{4}', {5})", DeleteUrl, HttpUtility.JavaScriptStringEncode(Confirm), getData,
                GetOptions(),
                Icon, callback);
        }
    }

    public class EditAction : RowAction
    {
        protected string DialogId { get; private set; }

        protected DialogOptions DialogOptions { get; private set; }

        /// <summary>
        /// A null dialogOptions is replaced with an empty DialogOptions, so ExtendOptions can read
        /// its Buttons and InitUrl without a null check on the object.
        /// </summary>
        public EditAction(string dialogId, DialogOptions dialogOptions = null, object htmlAttributes = null)
            : base(CalvanexIcon.PencilActive, null, null, htmlAttributes)
        {
            DialogId = dialogId;
            DialogOptions = dialogOptions ?? new DialogOptions();
            if (!Attributes.ContainsKey("title"))
                Attributes["title"] = Calvanex.I18N.PlatformShared.Edit;
        }

        public string LoadModelUrl { get; set; }
        public string OnOpen { get; set; }
        public string OnClose { get; set; }
        public string OnSubmit { get; set; }
        public string OnEditError { get; set; }

        protected override string GetConfirm()
        {
            return null;
        }

        public bool Disabled { get; set; }

        protected override string Icon
        {
            get { return Disabled ? CalvanexIconExtensions.ToIconPostfix(CalvanexIcon.PenDisabled) : CalvanexIconExtensions.ToIconPostfix(CalvanexIcon.PencilActive); }
        }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            // The dialogButtons entry is always written; with no Buttons set, it uses localized
            // Save and Cancel text and an empty list of custom buttons.
            var buttons = DialogOptions.Buttons ?? new DialogButtons();
            // DialogOptions.ToString returns an empty string when it has nothing to write, and
            // then the dialogOptions key is omitted.
            var dialogOptions = DialogOptions.ToString();
            optionsList.Add(string.Format("dialogButtons:{0}", buttons));
            if (!string.IsNullOrEmpty(dialogOptions))
                optionsList.Add(string.Format("dialogOptions:{0}", dialogOptions));
            if (!string.IsNullOrWhiteSpace(OnOpen))
                optionsList.Add("onOpen: " + OnOpen);
            if (!string.IsNullOrWhiteSpace(OnClose))
                optionsList.Add("onClose: " + OnClose);
            if (!string.IsNullOrWhiteSpace(OnSubmit))
                optionsList.Add("onSubmit: " + OnSubmit);
            if (!string.IsNullOrWhiteSpace(OnEditError))
                optionsList.Add("onEditError:" + OnEditError);
            if (!string.IsNullOrEmpty(LoadModelUrl))
                optionsList.Add(string.Format("loadModel:'{0}'", LoadModelUrl));
            if (Disabled) optionsList.Add("disabled:true");
            if (DialogOptions != null && !string.IsNullOrEmpty(DialogOptions.InitUrl))
                optionsList.Add(string.Format("initDialog:'{0}'", DialogOptions.InitUrl));
        }

        public override string ToString()
        {
            // For example, "new EditAction('editDialog', {attrs:{'title':'...'},dialogButtons:{
            // saveText:'...', ... }}, 'icon')".
            return string.Format("new EditAction('{0}', {1}, '{2}')", DialogId, GetOptions(), Icon);
        }
    }

    /// <summary>
    /// Maps the client's paging and sorting request parameters to custom names. Only names that
    /// differ from the constants below are serialized, so a default instance adds nothing to the
    /// table options.
    /// </summary>
    public class ParamsMapping
    {
        public const string DefaultPageSize = "PageSize";
        public const string DefaultCurrentPage = "CurrentPage";
        public const string DefaultSortColumn = "SortColumn";
        /// <summary>
        /// The empty default means no sortAsc mapping is written unless a name is assigned.
        /// </summary>
        public const string DefaultSortAsc = "";

        public ParamsMapping()
        {
            PageSize = DefaultPageSize;
            CurrentPage = DefaultCurrentPage;
            SortColumn = DefaultSortColumn;
            SortAsc = DefaultSortAsc;
        }

        public string PageSize { get; set; }
        public string CurrentPage { get; set; }
        public string SortColumn { get; set; }
        public string SortAsc { get; set; }

        public override string ToString()
        {
            var mappings = new List<string>();
            // For example, setting PageSize to "Take" while leaving the rest at their defaults
            // gives "{pageSize: 'Take'}".
            if (PageSize != DefaultPageSize)
                mappings.Add(string.Format("pageSize: '{0}'", PageSize));
            if (CurrentPage != DefaultCurrentPage)
                mappings.Add(string.Format("currentPage: '{0}'", CurrentPage));
            if (SortColumn != DefaultSortColumn)
                mappings.Add(string.Format("sortColumn: '{0}'", SortColumn));
            if (SortAsc != DefaultSortAsc)
                mappings.Add(string.Format("sortAsc: '{0}'", SortAsc));

            return mappings.Count > 0 ? string.Format("{{{0}}}", string.Join(",", mappings)) : string.Empty;
        }
    }

    public class DialogOptions
    {
        public DialogButtons Buttons { get; set; }
        public string InitUrl { get; set; }
        public string Title { get; set; }
        public string TitleLinkButton { get; set; }
        public string AddingTitle { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        
        public double FixedHeight { get; set; }
        public bool AlternativeView { get; set; }
        public bool CanMaximize { get; set; }
        public bool DefaultClose { get; set; }
        public bool NoCloseDialog { get; set; }
        public bool DoesNotCloseForm { get; set; }

        /// <summary>
        /// Booleans are formatted through their ToString inside quotes, so a true AlternativeView
        /// becomes "alternativeView:'True'". The client receives strings, not JavaScript booleans.
        /// </summary>
        public override string ToString()
        {
            var options = new List<string>();
            if (Title != null)
                options.Add(string.Format("title:'{0}'", Title));
            if (TitleLinkButton != null)
                options.Add(string.Format("titleLinkButton:'{0}'", TitleLinkButton));
            if (AlternativeView)
                options.Add(string.Format("alternativeView:'{0}'", AlternativeView));
            if (CanMaximize)
                options.Add(string.Format("canMaximize:'{0}'", CanMaximize));
            // This is written when DefaultClose is false, which is the default for a new instance,
            // so an unchanged DialogOptions still yields "{canForceClose:'False'}".
            if (!DefaultClose)
                options.Add(string.Format("canForceClose:'{0}'", DefaultClose));
            if (AddingTitle != null)
                options.Add(string.Format("addingTitle:'{0}'", AddingTitle));
            if (Width != null)
                options.Add(string.Format("width:'{0}'", Width));
            if (Height != null)
                options.Add(string.Format("height:'{0}'", Height));
            if (FixedHeight != 0)
                options.Add(string.Format("fixedHeight:'{0}'", FixedHeight.ToString().Replace(',', '.')));
            if (NoCloseDialog)
                options.Add(string.Format("noCloseDialog:'{0}'", NoCloseDialog));
            if (DoesNotCloseForm)
                options.Add("doesNotCloseForm:true");

            return options.Any() ? string.Format("{{{0}}}", string.Join(",", options)) : "";
        }
    }

    public class DialogButtons
    {
        public DialogButtons()
        {
            CustomButtons = new List<CustomDialogButton>();
        }

        public string SaveButtonText { get; set; }
        public string CancelButtonText { get; set; }
        public ICollection<CustomDialogButton> CustomButtons { get; }

        /// <summary>
        /// Unset texts fall back to the localized Save and Cancel strings. Custom buttons are
        /// joined through their own ToString, giving, for example, "{ saveText:'Save',
        /// cancelText:'Cancel', customButtons: [] }".
        /// </summary>
        public override string ToString()
        {
            var saveText = SaveButtonText ?? Calvanex.I18N.PlatformShared.Save;
            var cancelText = CancelButtonText ?? Calvanex.I18N.PlatformShared.Cancel;
            var customButtons = string.Join(",", CustomButtons);
            return "{ saveText:'" + saveText + "', cancelText:'" + cancelText + "', customButtons: [" + customButtons + "] }";
        }
    }

    /// <summary>
    /// Settings for the table's add button, serialized into the adding entry of the table options.
    /// Setting TableOptions.Adding also makes Table style the buttons.
    /// </summary>
    public class AddingOptions
    {
        public RowAction Action { get; set; }
        public string Text { get; set; }
        public object New { get; set; }
        public string LoadModelUrl { get; set; }
        public bool Disabled { get; set; }
        public string DialogTitle { get; set; }

        public override string ToString()
        {
            var options = new List<string>();
            // The nested action is written through its own ToString, for example "action:new
            // RowAction(...)".
            if (Action != null)
                options.Add(string.Format("action:{0}", Action));
            if (Disabled) options.Add("disabled:true");
            if (!string.IsNullOrEmpty(Text))
                options.Add(string.Format("text:'{0}'", HttpUtility.JavaScriptStringEncode(Text)));
            // LoadModelUrl takes precedence, so New is serialized to JSON as newRow only when no
            // load URL is set.
            if (LoadModelUrl != null)
                options.Add(string.Format("loadModel: '{0}'", LoadModelUrl));
            else if (New != null)
                options.Add(string.Format("newRow: {0}", JsonSerializer.SerializeToString(New)));
            if (!string.IsNullOrEmpty(DialogTitle))
                options.Add(string.Format("dialogTitle:'{0}'", DialogTitle));

            // An empty string is returned when nothing is set, and TableOptions writes that as
            // "adding:{}".
            return options.Any() ? string.Format("{{{0}}}", string.Join(",", options)) : string.Empty;
        }
    }

    /// <summary>
    /// Base type for the actions in TableOptions.TableActions. Only the ExtendOptions hook is
    /// declared here, and each entry is serialized by its own ToString.
    /// </summary>
    public abstract class TableAction
    {
        protected virtual void ExtendOptions(IList<string> optionsList)
        {
        }
    }

    public class FileUploadAction : TableAction
    {
        public string DialogId { get; private set; }
        public DialogButtons Buttons { get; private set; }
        public DialogOptions Options { get; private set; }
        public string IframeId { get; private set; }
        public bool Disabled { get; set; }
        public string Caption { get; private set; }

        /// <summary>
        /// Buttons and options may stay null; GetOptions substitutes default buttons and skips the
        /// dialog options when they are absent.
        /// </summary>
        public FileUploadAction(string dialogId, string iframeId, string caption, DialogOptions options = null,
            DialogButtons buttons = null)
        {
            DialogId = dialogId;
            Buttons = buttons;
            Options = options;
            IframeId = iframeId;
            Caption = caption;
        }

        public string OnUploaded { get; set; }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!string.IsNullOrEmpty(Caption))
                optionsList.Add(string.Format("text: '{0}'", HttpUtility.JavaScriptStringEncode(Caption)));
            if (!string.IsNullOrWhiteSpace(OnUploaded))
                optionsList.Add(string.Format("onUploaded:{0}", OnUploaded));
            if (Disabled) optionsList.Add("disabled:true");
        }

        /// <summary>
        /// The dialogButtons and dialogOptions entries come first, followed by the entries from
        /// ExtendOptions. Because dialogButtons is always present, the "{}" fallback is never
        /// reached for this class.
        /// </summary>
        protected virtual string GetOptions()
        {
            var options = new List<string>();
            var buttons = Buttons ?? new DialogButtons();
            options.Add(string.Format("dialogButtons:{0}", buttons));
            var dialogOptions = Options != null ? Options.ToString() : null;
            if (!string.IsNullOrEmpty(dialogOptions))
                options.Add(string.Format("dialogOptions:{0}", dialogOptions));

            ExtendOptions(options);

            if (options.Any()) return string.Format("{{{0}}}", string.Join(",", options));
            else return "{}";
        }

        public override string ToString()
        {
            // For example, "new FileUploadAction('uploadDialog', 'uploadFrame',
            // {dialogButtons:{...},text: 'Upload'})".
            return string.Format("new FileUploadAction('{0}', '{1}', {2})", DialogId, IframeId, GetOptions());
        }
    }
    
    
    public class TemplateAction : RowAction
    {
        public string TemplateId { get; private set; }

        /// <summary>
        /// All base values are null, so the inherited ToString writes an empty icon and a null
        /// action. The result is, for example, "new RowAction('', null, {templateId:'rowTpl'})".
        /// </summary>
        public TemplateAction(string templateId) : base(null, null, null, null)
        {
            TemplateId = templateId;
        }

        protected override void ExtendOptions(IList<string> optionsList)
        {
            if (!string.IsNullOrWhiteSpace(TemplateId))
                optionsList.Add(string.Format("templateId:'{0}'", TemplateId));
        }
    }
}
