using JALNOTIX.Core;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System;
using System.Web.Mvc;
using ServiceStack.Text;
using System.Web.Mvc.Html;
using Calvanex.UI.Helpers;

namespace Calvanex.UI.LearningCenter.Helpers
{

    /// <summary>
    /// Компонент для выбора учебных материалов.
    /// </summary>
    public static class CatalogueHelpers
    {
        private static string GetCatalogueInitializationScriptKey(string catalogueId)
        {
            return string.Format("___catalogue-initialization-script-for-{0}___", catalogueId);
        }

        /// <summary>
        /// Writes the script that Catalogue stored when DeferredInitializationScriptRendering was set.
        /// </summary>
        public static void CatalogueInitializationScript(this HtmlHelper html, string catalogueId)
        {
            object value;
            if (html.ViewContext.Controller.ViewData.TryGetValue(GetCatalogueInitializationScriptKey(catalogueId), out value))
                html.ViewContext.Writer.Write(value);
        }

        public static void Catalogue<TModel>(
            this HtmlHelper<TModel> html, CatalogueOptions options)
        {
            var output = html.ViewContext.Writer;
            options = options ?? new CatalogueOptions();

            if (string.IsNullOrEmpty(options.CheckBoxesName))
                options.CheckBoxesName = string.Format(
                    "MaterialsCatalogue-{0}", DateTime.Now.Ticks);
            if (string.IsNullOrEmpty(options.Id))
                options.Id = options.CheckBoxesName.Replace(".", "_");

            var className = "catalogue";
            if (options.Activatable) className += " activatable";
            if (!options.ShowCheckBoxes) className += " without-checkboxes";

            output.Write("<ul id=\"{0}\" class=\"{1} ",
                         options.Id, className);
            output.Write("ui-widget ui-widget-content materials-tree\" ");
            output.Write(
                "data-bind=\"template: {{ name: 'nodeTemplate{0}', {1}templateEngine: $root.templateEngine }}\"></ul>",
                options.TemplateEngine == TemplateEngines.DoT ? "_doTEngine" : "",
                options.TemplateEngine == TemplateEngines.DoT ? "" : "foreach: nodes, ");
            output.Write("<div style=\"clear:both;\"></div>");
            if (options.IsRenderTemplateEngine)
            {
                if (options.TemplateEngine == TemplateEngines.DoT) html.RenderPartial("CatalogueTemplates_doT");
                else html.RenderPartial("CatalogueTemplates");
            }
            // The page that sets this off builds the tree's view model and applies its bindings itself.
            if (!options.IsCreateMaterialsTreeViewModelAndApplyBindings)
                return;

            var writerBuilder = new StringBuilder();
            if (options.DeferredInitializationScriptRendering)
                output = new StringWriter(writerBuilder);

            output.Write("<script type=\"text/javascript\">");
            output.Write("$(function(){");

            output.Write("var element = $('#{0}'), viewModel = null;", options.Id);
            if (options.TreeData == null && !string.IsNullOrEmpty(options.SelectUrl))
            {
                output.Write("$.post('{0}', function(json){{", options.SelectUrl);
                output.Write(
                    "viewModel = new MaterialsTree(element, json, {{{0}}});", options);
                output.Write("element.data('viewModel', viewModel);");
                output.Write("ko.applyBindings(viewModel, element[0]);");
                output.Write("}, 'json');");
            }
            else if (options.TreeData != null)
            {
                output.Write("viewModel = new MaterialsTree(element, {0}, {{{1}}});",
                             JsonSerializer.SerializeToString(options.TreeData), options);
                output.Write("element.data('viewModel', viewModel);");
                output.Write("ko.applyBindings(viewModel, element[0]);");
            }
            else if (options.TreeDataRenderer != null)
            {
                output.Write("viewModel = new MaterialsTree(element, ");
                using (var buffer = new MemoryStream())
                {
                    options.TreeDataRenderer(buffer);
                    output.Write(html.ViewContext.HttpContext.Response.ContentEncoding.GetString(buffer.ToArray()));
                }
                output.Write(", {{{0}}});", options);
                output.Write("element.data('viewModel', viewModel);");
                output.Write("ko.applyBindings(viewModel, element[0]);");
            }
            else
            {
                output.Write("viewModel = new MaterialsTree(element, null, {{{0}}});", options);
                output.Write("element.data('viewModel', viewModel);");
                output.Write("ko.applyBindings(viewModel, element[0]);");
            }

            output.Write("});");
            output.Write("</script>");

            if (options.DeferredInitializationScriptRendering)
            {
                html.ViewContext.Controller.ViewData[GetCatalogueInitializationScriptKey(options.Id)] = writerBuilder.ToString();
                output.Dispose();
            }
        }
    }

    /// <summary>
    /// Параметры компонента.
    /// </summary>
    public class CatalogueOptions
    {
        public CatalogueOptions()
        {
            ShowCheckBoxes = true;
            InitialExpanded = true;
            IsCreateMaterialsTreeViewModelAndApplyBindings = true;
            IsRenderTemplateEngine = true;
        }

        /// <summary>
        /// Готовые данные для построения дерева из каталога.
        /// </summary>
        public object TreeData { get; set; }

        /// <summary>
        /// Обработчик потока в который необходимо вывести данные каталога.
        /// </summary>
        public Action<Stream> TreeDataRenderer { get; set; }

        /// <summary>
        /// УРЛ запроса дерева.
        /// </summary>
        public string SelectUrl { get; set; }

        /// <summary>
        /// Выбранные материалы при старте интерфейса.
        /// </summary>
        public IEnumerable<int> SelectedMaterials { get; set; }

        /// <summary>
        /// Пройденные материалы.
        /// </summary>
        public IEnumerable<object> PassedMaterials { get; set; }

        /// <summary>
        /// Имя свойства для сравнения в материале и в окончательном списке. По умолчанию - id.
        /// </summary>
        public string PassedComparisonField { get; set; }

        /// <summary>
        /// Идентификатор верхнего блока текущего компонента.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Отображать сообщение об отсутствии материалов вместо иконок.
        /// </summary>
        public string EmptyMessage { get; set; }

        /// <summary>
        /// Развернут интерфейс при старте.
        /// </summary>
        public bool InitialExpanded { get; set; }

        /// <summary>
        /// Индикатор отображения элементов управления выбора материалов.
        /// </summary>
        public bool ShowCheckBoxes { get; set; }

        /// <summary>
        /// Имя элементов управления выбора материалов.
        /// </summary>
        public string CheckBoxesName { get; set; }

        /// <summary>
        /// Поле материала, которое содержат элементы управления выбора материалов.
        /// </summary>
        public string CheckBoxesValue { get; set; }

        /// <summary>
        /// Сценарий инициализации не выводится сразу, а выводится через CatalogueInitializationScript.
        /// </summary>
        public bool DeferredInitializationScriptRendering { get; set; }

        /// <summary>
        /// УРЛ страницы для выбранного материала.
        /// </summary>
        public string MaterialLink { get; set; }

        /// <summary>
        /// Имя функции в контексте сценария которая вернет УРЛ для заданного материала.
        /// Имя функции разыменовывается и является приоритетнее УРЛ, заданного в MaterialLink.
        /// Рекомендуемый метод для заполнения.
        /// </summary>
        public string MaterialLinkFunction { get; set; }

        /// <summary>
        /// Идентификатор шаблона для вывода отдельного материала.
        /// </summary>
        public string MaterialTemplate { get; set; }

        /// <summary>
        /// Идентификатор шаблона для вывода динамически загружаемого контента выделенного материала.
        /// </summary>
        public string DynamicContentTemplate { get; set; }

        /// <summary>
        /// УРЛ для запроса динамически загружаемого контента выделенного материала.
        /// В контексте запроса устанавливается параметр materialId для идентификатора выделенного материала.
        /// </summary>
        public string DynamicContentUrl { get; set; }

        /// <summary>
        /// Индикация активации всех элементов управления при получении фокуса.
        /// </summary>
        public bool Activatable { get; set; }

        /// <summary>
        /// Индиктатор подсвечивания активного узла.
        /// Работает совместно со свойствами MaterialTemplate и DynamicContentTemplate
        /// и позволяет подсвечивать, например, несколько разных объектов учебного материала.
        /// </summary>
        public bool Highlighting { get; set; }


        public TemplateEngines? TemplateEngine { get; set; }

        /// <summary>
        /// Whether the component's script creates the tree's view model and applies its bindings.
        /// </summary>
        public bool IsCreateMaterialsTreeViewModelAndApplyBindings { get; set; }

        /// <summary>
        /// Whether the component renders the templates of its template engine.
        /// </summary>
        public bool IsRenderTemplateEngine { get; set; }


        public override string ToString()
        {
            List<string> options = new List<string>();

            if (!string.IsNullOrWhiteSpace(Id)) options.Add(string.Format("id:'{0}'", Id));
            if (TemplateEngine.HasValue && TemplateEngine.Value != TemplateEngines.Native)
            {
                if (TemplateEngine.Value == TemplateEngines.DoT)
                    options.Add("templateEngine: 'doTEngine'");
            }
            if (Activatable) options.Add("activatable:true");
            if (Highlighting) options.Add("highlighting:true");
            if (!string.IsNullOrWhiteSpace(MaterialTemplate))
                options.Add(string.Format("materialTemplate:'{0}'", MaterialTemplate));
            if (!string.IsNullOrWhiteSpace(DynamicContentTemplate))
                options.Add(string.Format("dynamicContentTemplate:'{0}'", DynamicContentTemplate));
            if (!string.IsNullOrWhiteSpace(DynamicContentUrl))
                options.Add(string.Format("dynamicContentUrl:'{0}'", DynamicContentUrl));
            if (!InitialExpanded) options.Add("initialExpanded:false");
            if (!ShowCheckBoxes) options.Add("checkboxes:false");
            else if (!string.IsNullOrEmpty(CheckBoxesName))
                options.Add(string.Format("checkboxesName:'{0}'", CheckBoxesName));
            if (ShowCheckBoxes && !string.IsNullOrEmpty(CheckBoxesValue))
                options.Add(string.Format("checkboxesValue:'{0}'", CheckBoxesValue));
            if (!string.IsNullOrEmpty(MaterialLinkFunction))
                options.Add("materialsLink:" + MaterialLinkFunction);
            else if (!string.IsNullOrEmpty(MaterialLink))
                options.Add(string.Format("materialsLink:'{0}'", MaterialLink));
            if (SelectedMaterials != null && SelectedMaterials.Any())
                options.Add(string.Format("selected:{0}", JsonSerializer.SerializeToString(SelectedMaterials)));
            if (PassedMaterials != null && PassedMaterials.Any())
                options.Add(string.Format("passed:{0}", JsonSerializer.SerializeToString(PassedMaterials)));
            if (!string.IsNullOrEmpty(PassedComparisonField) && PassedComparisonField != "id")
                options.Add(string.Format("passedComparisonField:'{0}'", PassedComparisonField));
            if (!string.IsNullOrEmpty(EmptyMessage))
                options.Add(string.Format("emptyMessage:'{0}'", EmptyMessage));

            return string.Join(",", options);
        }
    }
}
