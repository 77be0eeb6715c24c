#pragma warning disable 1591

namespace Calvanex.Views.Shared
{
    
    /// <summary>
    /// Has no child controls or state of its own: all output comes from RenderTemplates, and the
    /// two protected properties only cast values taken from the current request context.
    /// </summary>
    public class TableTemplatesUserControl : System.Web.Mvc.ViewUserControl
    {
        public TableTemplatesUserControl()
        {
            // The base template control resolves relative paths from this app-relative path, so it
            // has to change if the view file moves.
            AppRelativeVirtualPath = "~/Views/Shared/TableTemplates.ascx";
        }
        /// <summary>
        /// Declared with new, so it hides the inherited member only for code typed as this control;
        /// it casts the context's application object to HttpApplication.
        /// </summary>
        protected new virtual System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.HttpApplication)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// The cast throws InvalidCastException if a profile of another type is configured; a null
        /// profile passes through as null.
        /// </summary>
        protected virtual System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(Context.Profile));
            }
        }
        /// <summary>
        /// Runs the base initialization first, then replaces child rendering with RenderTemplates;
        /// since no child controls are ever added, that delegate produces all of this control's
        /// output.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTemplates);
        }
        /// <summary>
        /// Writes one long markup string in sections. Between the sections it writes resource
        /// strings as they are, so their text becomes part of the surrounding HTML attribute or
        /// JavaScript string literal.
        /// </summary>
        private void RenderTemplates(System.Web.UI.HtmlTextWriter output, System.Web.UI.Control container)
        {
            // tableHeadTemplate builds one header row whose cells line up with the body cells.
            // With addColumnForGroupsSorting set, column 0's caption comes first and fills the
            // place of the action cell, and the later column loop leaves column 0's own cell
            // empty. For example, with three columns, actions present, no header actions and no
            // checkboxes, the row is caption 0, then an empty cell, then captions 1 and 2.
            // Otherwise one blank cell covers the actions. A select-all box appears only in
            // checkbox mode, not in radio mode.
            output.Write(@"<script id=""tableHeadTemplate"" type=""text/html"">
    <tr>
        <!-- ko if: $root.rowHighlighting -->
        <th class=""highlight""></th>
        <!-- /ko -->

        <!-- ko if: $root.addColumnForGroupsSorting -->
            <!-- ko foreach: columns -->        
                <!-- ko if: $index() == 0 -->
                <th data-bind=""style: style, attr: { 'class': headerClass }"">
                    <a data-bind=""text: caption, attr: _attrs, click: $root._sort, css: { 'no-sort-label': typeof enableSorting != 'undefined' && enableSorting === 'false'}""></a>
                    <!-- ko if: $root.sorting -->
                        <span data-bind=""attr: { 'class': sortClass }""></span>
                    <!-- /ko -->
                </th>
                <!-- /ko -->
            <!-- /ko -->
        <!-- /ko -->

        <!-- ko if: actions().length -->
        <!-- ko if: $root.headerActions -->
        <th class=""min-size"" data-bind=""foreach: $root.actions"">
            <!-- ko ifnot: $data.templateId -->
            &nbsp;<!-- /ko -->

            <!-- ko if: $data.templateId -->
            <!-- ko template: { name: templateId, data: { _header:true }, templateEngine: $root.tbodyEngine } -->
            <!-- /ko -->
            <!-- /ko -->
        </th>
        <!-- /ko -->

        <!-- ko if: $root.headerActions !== true && $root.addColumnForGroupsSorting !== true -->
        <th class=""min-size"">&nbsp;</th>
        <!-- /ko -->
        <!-- /ko -->

        <!-- ko if: $root.checkboxes -->
        <!-- ko if: $root.typeRadio-->
        <th class=""min-size checkbox""></th>
        <!-- /ko  -->
        <!-- ko ifnot: $root.typeRadio-->
        <th class=""min-size checkbox"">
            <input type=""checkbox"" data-bind=""checked: allChecked"" /></th>
        <!-- /ko  -->
        <!-- /ko  -->

        <!-- ko if: $root.addColumnForGroupsSorting -->
            <!-- ko foreach: columns -->
                <th data-bind=""style: style, attr: { 'class': headerClass }"">
                    <!-- ko if: $index() !== 0 -->
                        <a data-bind=""text: caption, attr: _attrs, click: $root._sort, css: { 'no-sort-label': typeof enableSorting != 'undefined' && enableSorting === 'false'}""></a>

                        <!-- ko if: $root.sorting -->
                            <span data-bind=""attr: { 'class': sortClass }""></span>
                        <!-- /ko -->
                    <!-- /ko -->
                </th>
            <!-- /ko -->
        <!-- /ko -->

        <!-- ko ifnot: $root.addColumnForGroupsSorting -->
            <!-- ko foreach: columns -->
                <th data-bind=""style: style, attr: { 'class': headerClass }"">
                    <a data-bind=""text: caption, attr: _attrs, click: $root._sort, css: { 'no-sort-label': typeof enableSorting != 'undefined' && enableSorting === 'false'}""></a>
                    <!-- ko if: $root.sorting -->
                        <span data-bind=""attr: { 'class': sortClass }""></span>
                    <!-- /ko -->
                </th>
            <!-- /ko -->
        <!-- /ko -->
    </tr>
</script>

<script id=""defaultRowLockedTemplate"" type=""text/html"">
    <a class=""icon icon-lock-small-active action"" title=""");
            // Localized tooltip for the locked-row icon, written inside the double-quoted title
            // attribute opened just before.
            output.Write(Calvanex.I18N.Calvanex.Shared.Locked);
            // Rows draw their cells in the header's order: highlight, actions, checkbox, columns.
            // A locked row shows rowLockedTemplate instead of action links and disables its box. A
            // confirm action is disabled for rows with DisableDeleteAction, and is kept but
            // invisible for rows with DoNotShowDeleteAction, so it still takes up its space.
            // Columns without a template bind raw HTML from the row field that the column names.
            // In tableGroupsTemplate a notification group is one row spanning a fixed seven
            // columns. Any other group gets a header row spanning $root.columnsCount, then
            // tableBodyTemplate with the group as data, so each group needs its own rows.
            output.Write(@"""></a>
</script>

<script id=""tableBodyTemplate"" type=""text/html"">
    <!-- ko foreach: rows -->
    <tr data-bind=""attr: { 'class': _className }, click: $root._rowHighlight.bind($data)"">
        <!-- ko if: $root.rowHighlighting -->
        <td class=""highlight""></td>
        <!-- /ko -->
        <!-- ko if: $root.actions().length -->
        <!-- ko ifnot: _isLocked -->
        <td class=""actions"" data-bind=""foreach: $root.actions"">
            <!-- ko ifnot: $data.templateId -->
            <!-- ko ifnot: $data.confirm -->
            <a data-bind=""attr: attrs, click: $root._rowAction.bind($data, $parent)""></a>
            <!-- /ko -->
            <!-- ko if: $data.confirm -->
            <!-- ko ifnot: $parent.DoNotShowDeleteAction -->
            <!-- ko ifnot: $parent.DisableDeleteAction -->
            <a data-bind=""attr: attrs, click: $root._rowAction.bind($data, $parent)""></a>
            <!-- /ko -->
            <!-- ko if: $parent.DisableDeleteAction -->
            <a data-bind=""attr: attrs, click: $root._rowAction.bind($data, $parent)"" disabled></a>
            <!-- /ko -->
            <!-- /ko -->
            <!-- ko if: $parent.DoNotShowDeleteAction -->
            <a style=""visibility: hidden"" data-bind=""attr: attrs, click: $root._rowAction.bind($data, $parent)""></a>
            <!-- /ko -->
            <!-- /ko -->
            <!-- /ko -->

            <!-- ko if: $data.templateId -->
            <!-- ko template: { name: templateId, data: $parent } -->
            <!-- /ko -->
            <!-- /ko -->
        </td>
        <!-- /ko -->

        <!-- ko if: _isLocked -->
        <td class=""actions"" data-bind=""template: { name: $root.rowLockedTemplate, data: $data}""></td>
        <!-- /ko -->
        <!-- /ko -->

        <!-- ko if: $root.checkboxes -->
        <td class=""checkbox"">
            <!-- ko if: $root.typeRadio-->
            <input type=""radio"" data-bind=""checked: _checked, enable: !_isLocked(), checkedValue: true"" />
            <!-- /ko  -->
            <!-- ko ifnot: $root.typeRadio-->
            <input type=""checkbox"" data-bind=""checked: _checked, enable: !_isLocked()"" />
            <!-- /ko  -->
        </td>
        <!-- /ko  -->

        <!-- ko foreach: $root.columns -->
        <!-- ko if: $data.templateId -->
        <td data-bind=""template: { name: templateId, data: $parent}""></td>
        <!-- /ko -->

        <!-- ko ifnot: $data.templateId -->
        <td data-bind=""html: $parent[$data.name]""></td>
        <!-- /ko -->
        <!-- /ko -->
    </tr>
    <!-- /ko -->
</script>

<script id=""groupHeaderTemplate"" type=""text/html"">
    <td class=""highlight""></td>
    <!-- // Отступ слева. -->
    <!-- ko if: $root.groupActions().length -->
    <td class=""actions"" data-bind=""foreach: $root.groupActions"">
        <!-- ko ifnot: $data.templateId -->
        <a data-bind=""attr: attrs, click: $root._rowAction.bind($data, $parent)""></a>
        <!-- /ko -->

        <!-- ko if: $data.templateId -->
        <!-- ko template: { name: templateId, data: $parent } -->
        <!-- /ko -->
        <!-- /ko -->
    </td>
    <!-- /ko -->

    <td data-bind=""attr: { colSpan: $root.columnsCount }"">
        <span class=""monitoring-employee-name"" data-bind=""text: name""></span>
    </td>
</script>

<script id=""tableGroupsTemplate"" type=""text/html"">
    <!-- ko foreach: groups -->
    <!-- ko if: $data.isNotification -->
    <tr class=""table-row-notification"">
        <td colspan=""7"" data-bind=""text: displayName""></td>
    </tr>
    <!-- /ko -->

    <!-- ko ifnot: $data.isNotification -->
    <tr class=""odd grouping"" data-bind=""template: 'groupHeaderTemplate'""></tr>
    <!-- ko template: { name: 'tableBodyTemplate', data: $data } -->
    <!-- /ko -->
    <!-- /ko -->
    <!-- /ko -->
</script>

<script id=""tablePagingTemplate"" type=""text/html"">
    <!-- ko if: checkboxes -->
    <!-- ko ifnot: $root.typeRadio-->
    <div class=""selected-items-count"">
        <span data-bind=""text: $.i18n.t('chosen') + ':&nbsp;'""></span>
        <span data-bind=""text: selectedItemsCount""></span>
    </div>
    <!-- /ko -->
    <!-- ko foreach: selectedIds -->
    <input type=""hidden"" data-bind=""attr: { name: $root.checkboxesName, value: $data }"" />
    <!-- /ko -->

    <!-- /ko -->
    <div class=""pages"">
        <a href=""#"" class=""icon icon-left"" data-bind=""click: paging.leftPage""></a>
        <div class=""links"">
            <!-- ko foreach: paging.pages -->
            <!-- ko if: isSeparator -->
            <span class=""separator"">...</span>
            <!-- /ko -->

            <!-- ko ifnot: isSeparator -->
            <a href=""#"" data-bind=""text: number, attr: { 'class': selectedClass }, click: $root.paging.select""></a>
            <!-- /ko -->
            <!-- /ko -->
        </div>
        <a href=""#"" class=""icon icon-right"" data-bind=""click: paging.rightPage""></a>
    </div>
    <div class=""total"">
        <span data-bind=""text: $.i18n.t('onThePage') + ':'""></span>
        <select class=""paging-size-select""
            data-bind=""
            optionsText: function(item) { return item === 99999 ? '");
            // The page-size option whose value is 99999 is labelled with this resource text
            // instead of the number, which is written inside the single-quoted literal of the
            // optionsText function. Earlier in this template, one hidden input per selected id,
            // named by checkboxesName, lets a surrounding form post the selection.
            output.Write(Calvanex.I18N.Calvanex.Shared.TableShowAll);
            // In tablePagingAlternativeTemplate, page sizes become buttons, and the one equal to
            // paging.size() is marked active. Whatever paging.hasPrevious() and paging.hasNext()
            // return is placed at the front of the previous and next buttons' class lists.
            // Separator entries in paging.pages show as "..." in the classic pager and as a dots
            // item here.
            output.Write(@"' : item },
            options: paging.rowAmounts, 
            value: paging.size,
            event: { change: paging.sizeChanged }"">
        </select>
    </div>
    <div class=""status"">
        <span data-bind=""text: $.i18n.t('results')""></span>
        <span data-bind=""text: paging.rowsSpan""></span><span data-bind=""text: '&nbsp;' + $.i18n.t('from')""></span>
        <span data-bind=""text: rowsCount""></span>
    </div>
</script>

<script id=""tablePagingAlternativeTemplate"" type=""text/html"">
    <div class=""nvigation-header"">
        <div class=""paging-offset"">
            <div class=""page-size-warapper"">
                <ul class=""pagination"">
                    <p class=""text"" data-bind=""text: $.i18n.t('onThePageAlternative') + ':'""></p>
                    <!-- ko foreach: paging.rowAmounts -->
                    <li class=""page-size-item"" data-bind=""css: { 'active': $parent.paging.size() == $data }"">
                        <button class=""page-link"" data-bind=""click: $parent.paging.selectSize, text: $data === 99999 ? '");
            // Same 99999 check as the select-based pager, here choosing the button caption.
            output.Write(Calvanex.I18N.Calvanex.Shared.TableShowAll);
            // ShufflingMenuTurnOnOff keeps its open state only in classes: a droplist icon marked
            // shuffling-menu-closed is opened, anything else is closed, and the jQuery selectors
            // act on every matching element on the page. tableTemplate is the entry point. In
            // paged alternative view it adds the sort dropdown, reset, shuffle menu and a top
            // pager, and it drops the table head. The body's template name and engine come from
            // the root view model. Below the table comes either the classic pager or a bottom
            // pager with mobilePaging, then the buttons. Each pager calls paging.reset after it
            // renders.
            output.Write(@"' : $data""></button>
                    </li>
                    <!-- /ko -->
                </ul>
                <div class=""text-from-to calvanex-text"">
                    <span data-bind=""text: $.i18n.t('resultsAlternative')""></span>
                    <span data-bind=""text: paging.rowsSpanAlternative""></span><span data-bind=""text: '&nbsp;' + $.i18n.t('from')""></span>
                    <span data-bind=""text: rowsCount""></span>
                </div>
            </div>
            <ul class=""pagination"">
                <li class=""page-item"">
                    <button data-bind=""click: paging.leftPage, attr: {'class': paging.hasPrevious() + ' page-link nav-btn'}"">
                        <div class=""previous-icon previous-icon-text"" data-bind=""text: $.i18n.t('previousButton')""></div>
                    </button>
                </li>
                <!-- ko foreach: paging.pages -->
                <!-- ko if: isSeparator -->
                <li class=""dots-icon page-item""></li>
                <!-- /ko -->

                <!-- ko ifnot: isSeparator -->
                <li data-bind=""attr: { 'class': selectedClass() + ' page-item' }"">
                    <button class=""page-link page-num"" data-bind=""text: number, click: $root.paging.select""></button>
                </li>
                <!-- /ko -->
                <!-- /ko -->
                <li class=""page-item"">
                    <button data-bind=""click: paging.rightPage, attr: {'class': paging.hasNext() + ' page-link nav-btn'}"">
                        <div class=""next-icon next-icon-text"" data-bind=""text: $.i18n.t('nextButton')""></div>
                    </button>
                </li>
            </ul>
        </div>
    </div>
</script>

<script id=""tableButtonsTemplate"" type=""text/html"">
    <!-- ko if: adding -->
    <button type=""button"" data-bind=""text: adding.text, click: adding.action, disable: adding.disabled""></button>
    <!-- /ko -->

    <!-- ko foreach: tableActions -->
    <button type=""button"" data-bind=""text: text, style: style, attr: attrs, click: $root._tableAction.bind($data), disable: disabled""></button>
    <!-- /ko -->
</script>

<script id=""tableSortingAlternativeTemplate"" type=""text/html"">
    <div class=""sorted-by"">
        <div class=""form-title"" data-bind=""text: $.i18n.t('sorting')""></div>
        <div class=""dropdown navbar-nav me-auto nav-select-list"">
            <button class=""form-select-custom btn text"" type=""button"" id=""dropdownMenuButton"" data-bs-toggle=""dropdown"" aria-expanded=""false"" data-bind=""text: $root.currentSortField""></button>
            <div class=""dropdown-menu"" aria-labelledby=""dropdownMenuButton"">
                <!-- ko foreach: $data -->
                <a class=""dropdown-item text"" data-bind=""text: value, click: $root._dropdownSort""></a>
                <!-- /ko -->
            </div>
        </div>
    </div>
</script>

<script type=""text/javascript"">
    function ShufflingMenuTurnOnOff() {
        var droplist = $('.shuffling-menu-droplist-icon');
        var orderArea = $('.shuffling-menu-order-area');
        var shufflingMenuArea = $('.shuffling-menu-area');

        if (droplist.hasClass('shuffling-menu-closed')) {
            droplist.removeClass('shuffling-menu-closed');
            droplist.addClass('shuffling-menu-opened');
            orderArea.removeClass('hidden');
            shufflingMenuArea.addClass('open');
        }
        else {
            droplist.removeClass('shuffling-menu-opened');
            droplist.addClass('shuffling-menu-closed');
            orderArea.addClass('hidden');
            shufflingMenuArea.removeClass('open');
        }
    }
</script>

<script id=""tableResetResultsTemplate"" type=""text/html"">
    <div id=""resetButton"" class=""reset-all-div"">
        <table>
            <tbody>
                <tr>
                    <td class=""border-0"">
                        <div class=""bi-refresh""></div>
                    </td>
                    <td class=""calvanex-btn-text border-0 align-middle"" data-bind=""text: $.i18n.t('resetResults')"">
                    </td>
                </tr>
            </tbody>
        </table>
    </div>
</script>

<script id=""tableMenuShuffling"" type=""text/html"" >
    <div class=""d-flex shuffling-menu"">
        <div class=""shuffling-menu-button"" data-bind=""click: $root._shuffle"">
            <div class=""shuffling-menu-icon""></div>
            <span class=""shuffling-menu-text"" data-bind=""text: $.i18n.t('Shuffle')""></span>
        </div>
        <div class=""shuffling-menu-button"" data-bind=""click: $root._order"">
            <div class=""shuffling-menu-order-icon""></div>
            <span class=""shuffling-menu-order-text"" data-bind=""text: $.i18n.t('Order')""></span>
        </div>
    </div>
</script>


<script id=""tableTemplate"" type=""text/html"">
    <!-- ko if: paging && alternativeView -->
    <div class=""row min-row-size"">
        <!-- ko if: sorting -->
        <div class=""col"">
            <div data-bind=""template: { name: 'tableSortingAlternativeTemplate', data: $data.sortingFields}""></div>
        </div>
        <!-- /ko -->
        <!-- ko if: resetResults -->
        <div class=""shuffle-reset-col"">
            <div data-bind=""template: { name: 'tableResetResultsTemplate', data: $data}""></div>
        </div>
        <!-- /ko -->
        <div class=""col col-md shuffling-menu-block"">
            <!-- ko if: menuShuffling -->
            <div data-bind=""template: { name: 'tableMenuShuffling'}""></div>
            <!-- /ko -->
        </div>
        <div class=""col-md paging paging-top paging-right"" data-bind=""template: { name: 'tablePagingAlternativeTemplate', data: $data, afterRender: paging.reset }""></div>
    </div>
    <!-- /ko -->

    <div class=""body"">
        <table cellpadding=""0"" cellspacing=""0"">
            <!-- ko ifnot: alternativeView -->
            <thead data-bind=""template: { name: 'tableHeadTemplate', data: $data }""></thead>
            <!-- /ko -->
            <tbody data-bind=""template: { name: $root.tbodyTemplate, data: $data, templateEngine: $root.tbodyEngine }""></tbody>
        </table>
    </div>

    <!-- ko if: paging -->
   <!-- ko ifnot: alternativeView -->
    <div class=""paging"" data-bind=""template: { name: 'tablePagingTemplate', data: $data, afterRender: paging.reset }""></div>
    <!-- /ko -->
    <!-- ko if: alternativeView -->
    <div class=""row min-row-size"">
        <div class=""col""></div>
        <div class=""col-md paging paging-bottom paging-right"" data-bind=""template: { name: 'tablePagingAlternativeTemplate', data: $data, afterRender: paging.reset }""></div>
        <div data-bind=""template: { name: 'mobilePaging', data: $data }""></div>
    </div>
    <!-- /ko -->
    <!-- /ko -->

    <!-- ko if: buttons -->
    <div class=""buttons"" data-bind=""template: { name: 'tableButtonsTemplate', data: $data }""></div>
    <!-- /ko -->

</script>

<script id=""mobilePaging"" type=""text/html"" >
    <div class=""mobile-show"" style=""display:none"">
        <div class=""mobile-paging-buttons justify-content-between""  data-bind=""css: !paging.hasPrevious() && !paging.hasNext() ? 'd-none' : 'd-flex'"">
            <button 
                class=""m-0 btn calvanex-btn back-page"" 
                data-bind=""click: paging.leftPage, css: { 'calvanex-btn-white': !paging.hasPrevious() }"">");
            // mobilePaging starts hidden through its inline style and gets d-none when there is
            // neither a previous nor a next page. A button with no page in its direction gets the
            // white style. Its labels are resource text written as is into the button body.
            output.Write(Calvanex.I18N.Calvanex.Prepare.ShowPreviousChapter);
            output.Write(@"
            </button>
            <button 
                class=""m-0 btn calvanex-btn next-page"" 
                data-bind=""click: paging.rightPage, css: { 'calvanex-btn-white': !paging.hasNext() }"">");
            // Label for the next-page button, written the same way as the previous-page label.
            output.Write(Calvanex.I18N.Calvanex.Prepare.ShowNextChapter);
            output.Write(@"
            </button>
        </div>
    </div>
</script>
");
        }
    }
}
#pragma warning restore 1591
