using System;
using System.Text;
using System.Web.Mvc;

namespace Calvanex.UI.LearningCenter.Helpers
{
    public static class ScrollingHelper
    {
        public static void VirtualScrolling<TModel>(this HtmlHelper<TModel> html, ScrollingOptions options)
        {
            options = options ?? new ScrollingOptions();

            var builder = new StringBuilder();

            if (!string.IsNullOrEmpty(options.ButtonLinkId) && !string.IsNullOrEmpty(options.ButtonLinkTitle))
            {
                builder.Append($@"
<a id='{options.ButtonLinkId}' class='action icon icon-pencil-active' style='font-size: inherit; cursor: pointer; margin-bottom: 5px;'>
    <span style='margin-left: 20px; white-space: nowrap;'>{options.ButtonLinkTitle}</span>
</a>");
            }

            builder.Append("<div ");
            if (!string.IsNullOrEmpty(options.ScrollingContainerId))
                builder.Append($"id={options.ScrollingContainerId} ");
            if (!string.IsNullOrEmpty(options.ScrollingContainerClasses))
                builder.Append($"class='{options.ScrollingContainerClasses}' ");
            if (!string.IsNullOrEmpty(options.ScrollingContainerStyle))
                builder.Append($"style='{options.ScrollingContainerStyle}' ");
            builder.Append(">");

            builder.Append("<virtual-scroll ");
            if (!string.IsNullOrEmpty(options.Id))
                builder.Append($"id='{options.Id}' ");
            if (!string.IsNullOrEmpty(options.RequestUrl))
                builder.Append($"request='{options.RequestUrl}' ");
            if (options.Height > 0)
                builder.Append($"height='{options.Height}' ");
            if (options.Width > 0)
                builder.Append($"width='{options.Width}' ");
            if (options.FixedHeight)
                builder.Append($"fixed-height='{GetLowerString(options.FixedHeight)}' ");
            if (options.Search)
                builder.Append($"search='{GetLowerString(options.Search)}' ");
            if (options.Buttons)
                builder.Append($"buttons='{GetLowerString(options.Buttons)}' ");
            if (options.CreateButton)
                builder.Append($"create-button='{GetLowerString(options.CreateButton)}' ");
            if (!options.Checkboxes)
                builder.Append($"checkbox='{GetLowerString(options.Checkboxes)}' ");
            if (options.UseMultipleSelect)
                builder.Append($"multiple-select='{GetLowerString(options.UseMultipleSelect)}' ");
            if (!options.UseToggle)
                builder.Append($"use-toggle='{GetLowerString(options.UseToggle)}' ");
            if (options.ViewOnly)
                builder.Append($"view-only='{GetLowerString(options.ViewOnly)}' ");
            if (options.ShowValues)
                builder.Append($"show-values='{GetLowerString(options.ShowValues)}' ");
            if (options.ViewOnly && !options.ShowValues)
            {
                builder.Append("average-height='34' ");
                builder.Append("element-margin-top='10' ");
                builder.Append("element-border-bottom='0' ");
            }
            if (options.ViewOnly && options.ShowValues)
            {
                builder.Append("average-height='34' ");
                builder.Append("element-margin-top='10' ");
                builder.Append("element-border-bottom='0' ");
            }
            builder.Append("level-button='false'");
            if (!string.IsNullOrEmpty(options.Locale))
                builder.Append($"locale='{options.Locale}' ");
            builder.Append("></virtual-scroll>");
            builder.Append("</div>");
            html.ViewContext.Writer.WriteLine(builder.ToString());
        }

        public static void ScrollingTab<TModel>(this HtmlHelper<TModel> html, ScrollingTabOptions options)
        {
            options = options ?? new ScrollingTabOptions();

            StringBuilder builder = new StringBuilder();

            builder.Append($@"
$('#{options.ButtonLinkId}').click(function() {{
    {GetPostRequest(options)}
}});
");
            html.ViewContext.Writer.WriteLine(builder.ToString());
        }

        private static string GetPostRequest(ScrollingTabOptions options)
        {
            if (string.IsNullOrEmpty(options.PostUrl) && string.IsNullOrEmpty(options.PostUrlByFunction))
                return string.Empty;

            StringBuilder builder = new StringBuilder();

            if (!string.IsNullOrEmpty(options.PostParams))
            {
                builder.Append(options.PostParams);
                builder.Append(!string.IsNullOrEmpty(options.PostUrl)
                                   ? $"$.post('{options.PostUrl}', params, function(json) {{"
                                   : $"$.post({options.PostUrlByFunction}, params, function(json) {{");
            }
            else
            {
                builder.Append(!string.IsNullOrEmpty(options.PostUrl)
                                   ? $"$.post('{options.PostUrl}', function(json) {{"
                                   : $"$.post({options.PostUrlByFunction}, function(json) {{");
            }

            builder.Append($"{GetPostRequestBody(options)}");
            builder.Append("});");

            return builder.ToString();
        }

        private static string GetPostRequestBody(ScrollingTabOptions options)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append($@"
        var modalContentElement = $('#{options.DialogId}');
        var bottomPane = modalContentElement.parent().children('.calvanex-dialog-buttonpane');
        var bottomPaneHeight = bottomPane.outerHeight();
        var oldHeight = modalContentElement.height();
        bottomPane.hide();
        modalContentElement.height(oldHeight + bottomPaneHeight);

        $('#{options.TabId} button').removeClass('hidden');
        $('#{options.TabId} button.cancel-button, #{options.DialogId} div.back-container, #{options.TabId} button.confirm-button').off('click');
        $('#{options.TabId} button.cancel-button, #{options.DialogId} div.back-container').on('click', function () {{
            showMainTab();
        }});

        {GetConfirmButton(options)}
        {GetShowMainTab(options)}

        $('#{options.DialogId} div.back-container').removeClass('hidden');
        $('#{options.DialogId} div.tab').hide();
        $('#{options.TabId}').show();
        $('#{options.TabId}').trigger('tabShown');

        var scrollingMain = $('#{options.ScrollingId}')[0];
        {GetSelectedItems(options)}
        scrollingMain.items = json;");

            return builder.ToString();
        }

        private static string GetSelectedItems(ScrollingTabOptions options)
        {
            if (options.SelectWhenOpen)
            {
                StringBuilder buulder = new StringBuilder();

                buulder.Append($@"
        var scrollingView = $('#{options.ScrollingViewId}')[0];
        var selected = scrollingView.selected;
        if (selected && selected.length > 0) {{
            for (var i = 0; i < json.length; i++) {{
                for (var j = 0; j < selected.length; j++) {{
                    if (selected[j].id === json[i].id) {{
                        json[i].selected = true;
                        json[i].value = selected[j].value;
                        json[i].months = selected[j].months;
                        break;
                    }}
                }}
            }}
        }}");

                return buulder.ToString();
            }
            else return string.Empty;
        }

        private static string GetConfirmButton(ScrollingTabOptions options)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append($"$('#{options.TabId} button.confirm-button').on('click', function () {{");
            builder.Append($"var scrollingMain = $('#{options.ScrollingId}')[0];");
            if (options.ConfirmOnlyWithSelected)
            {
                builder.Append("var selected = scrollingMain.selected;");
                builder.Append("if (selected && selected.length > 0)");
                builder.Append("showMainTab(scrollingMain.branches);");
                builder.Append($"else $.Calvanex.showError('{Calvanex.I18N.Briefing.Briefing.RequiredItem}');");
            }
            else
            {
                builder.Append("showMainTab(scrollingMain.branches);");
            }
            builder.Append($"$('#{options.ScrollingViewId}').trigger('treeConfirm');");
            if (!string.IsNullOrEmpty(options.OnConfirm))
            {
                builder.Append($"{options.OnConfirm}();");
            }
            builder.Append("});");

            return builder.ToString();
        }

        private static string GetShowMainTab(ScrollingTabOptions options)
        {
            StringBuilder builder = new StringBuilder();
            string inputElement = string.Empty;
            if (!string.IsNullOrEmpty(options.InputId))
                inputElement = $"$('#{options.InputId}').val('');";

            builder.Append($@"
        function showMainTab(branches) {{
            {GetCreationRestricted(options)}
            $('#{options.DialogId} div.back-container').addClass('hidden');
            $('.tab').hide();
            $('.main-tab').show();
            modalContentElement.height(oldHeight);
            modalContentElement.css('overflow', 'auto');
            var scrollingView = $('#{options.ScrollingViewId}')[0];
            if (branches && branches.length > 0) {{
                var item = branches[branches.length - 1];
                item.children = [];
                scrollingView.items = branches;
                {GetInputElement(options)}
            }}

            if (branches && branches.length === 0) {{
                scrollingView.items = [];
                {inputElement}
            }}

            bottomPane.show();

            $('#{options.DialogId}').trigger('showMainTab');
        }}");

            return builder.ToString();
        }

        private static string GetCreationRestricted(ScrollingTabOptions options)
        {
            if (options.CreationRestricted && !string.IsNullOrEmpty(options.CreationRestrictedVariable))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append($"if ({options.CreationRestrictedVariable} === true && branches && branches.length === 0) {{");
                builder.Append($"$.Calvanex.showError(\"{options.CreationRestrictedErrorMessage}\");");
                builder.Append("return;");
                builder.Append("}");

                return builder.ToString();
            }
            else return string.Empty;
        }

        private static string GetInputElement(ScrollingTabOptions options)
        {
            if (!string.IsNullOrEmpty(options.InputId))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("var items = scrollingView.items;");
                builder.Append("if (items.length > 0) {");
                builder.Append($"$('#{options.InputId}').val(items[items.length - 1].id);");
                builder.Append("}");

                return builder.ToString();
            }
            else return string.Empty;
        }

        private static string GetLowerString(bool value)
        {
            return value.ToString().ToLower();
        }
    }

#if SCROLLING_OPTIONS_OLD_COPY
    // Older copies of ScrollingOptions and ScrollingTabOptions, out of the build: the fuller ones
    // stand in ScrollingTreeInputViewModel.cs.
    public class ScrollingOptions
    {
        public ScrollingOptions()
        {
            Checkboxes = true;
            UseToggle = true;
            Locale = "ru-Ru";
        }

        public string Id { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public bool FixedHeight { get; set; }
        public bool Search { get; set; }
        public bool Buttons { get; set; }
        public bool CreateButton { get; set; }
        public bool Checkboxes { get; set; }
        public bool UseMultipleSelect { get; set; }
        public bool UseToggle { get; set; }
        public bool ViewOnly { get; set; }
        public bool ShowValues { get; set; }
        public string RequestUrl { get; set; }
        public string Locale { get; set; }
        public string ButtonLinkId { get; set; }
        public string ButtonLinkTitle { get; set; }
        public string ScrollingContainerId { get; set; }
        public string ScrollingContainerClasses { get; set; }
        public string ScrollingContainerStyle { get; set; }
    }

    public class ScrollingTabOptions
    {
        public string DialogId { get; set; }
        public string TabId { get; set; }
        public string InputId { get; set; }
        public string ScrollingId { get; set; }
        public string ScrollingViewId { get; set; }
        public string ButtonLinkId { get; set; }
        public string PostUrl { get; set; }
        public string PostUrlByFunction { get; set; }
        public string PostParams { get; set; }
        public bool ConfirmOnlyWithSelected { get; set; }
        public bool CreationRestricted { get; set; }
        public string CreationRestrictedVariable { get; set; }
        public string CreationRestrictedErrorMessage { get; set; }
        public bool SelectWhenOpen { get; set; }
        public string OnConfirm { get; set; }
    }
#endif
}
