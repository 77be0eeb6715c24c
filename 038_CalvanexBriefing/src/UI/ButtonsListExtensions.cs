/*
 * Renders a list of item buttons as a paged Bootstrap carousel and, separately, the pager that
 * steps through it. Every public ButtonsList overload except the one taking additionalParams only
 * fills in defaults and forwards. That overload turns the scheduled items, then the unscheduled
 * ones, into BriefingButtonDescriptor entries and opens a centered container. RenderButtons then
 * cuts the descriptors into carousel pages and each page into rows of Bootstrap columns. The
 * inline carousel script calls changePagerLable and
 * checkIfLeftRightButtonsNeedToBeDisabledOrEnabled, which RenderStrikeAndPager's script defines,
 * so the pager output must be on the page when the document-ready handler runs.
 */
extern alias webpages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.Mvc;
using System.Reflection;
using System.Web.Routing;
using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core;
using Calvanex.I18N;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;


namespace Calvanex.Briefing.UI
{
    public static class ButtonsListExtensions
    {
        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items)
        {
            // A bare null binds to the dictionary overload, so this gives the two-column layout
            // with no extra attributes.
            helper.ButtonsList(items, null);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, ButtonListType type)
        {
            // The null again binds to the dictionary overload, giving the chosen layout with no
            // attributes.
            helper.ButtonsList(items, type, null);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, object attributes)
        {
            // The anonymous object becomes a dictionary whose underscores turn into hyphens, so
            // new { data_items_per_page = 4 } reaches TryGetBatchSizeOrDefault as
            // "data-items-per-page".
            helper.ButtonsList(items, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, IDictionary<string, object> attributes)
        {
            // TwoColumn means the default page size is 12 unless "data-items-per-page" overrides
            // it.
            helper.ButtonsList(items, ButtonListType.TwoColumn, attributes);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, IDictionary<string, object> attributes, IDictionary<string, object> extraAttributes)
        {
            // No URL builders are given, so every button renders without a link. extraAttributes
            // becomes the additionalParams dictionary handed to each BriefingButton call, and its
            // QR and circle keys are rewritten per item.
            helper.ButtonsList(items, null, null, null, ButtonListType.TwoColumn, attributes, null, extraAttributes);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, ButtonListType type, IDictionary<string, object> attributes)
        {
            // A null URL builder makes every active item render as a button without a link.
            helper.ButtonsList<TItem>(items, null, type, attributes);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, ButtonListType type, object attributes)
        {
            helper.ButtonsList<TItem>(items, null, type, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, Func<TItem, String> getUrl, ButtonListType type, object attributes)
        {
            helper.ButtonsList(items, getUrl, type, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }
        
        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, Func<TItem, String> getUrl, ButtonListType type, IDictionary<string, object> attributes)
        {
            // With no unscheduled list, the unscheduled classifier added by the next overload
            // never applies to any item.
            helper.ButtonsList<TItem>(items, getUrl, null, null, type, attributes);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper, IEnumerable<TItem> items, Func<TItem, String> builder, IDictionary<string, object> attributes)
        {
            helper.ButtonsList(items, builder, ButtonListType.TwoColumn, attributes);
        }

        /// <summary>
        /// The unscheduled items first, each list with its URL builder, all named by the caller.
        /// </summary>
        public static void ButtonsList<TItem>(this HtmlHelper helper,
                                       IEnumerable<TItem> unscheduledItems,
                                       IEnumerable<TItem> items,
                                       Func<TItem, String> builder,
                                       Func<TItem, String> buttonUrlBuilder,
                                       ButtonListType listType,
                                       IDictionary<string, object> attributes,
                                       Func<TItem, String> classifier)
        {
            // The call passes items with buttonUrlBuilder first and unscheduledItems with builder
            // and classifier second. The full overload adds descriptors in that order, so the
            // buttons for items come before the unscheduled ones.
            helper.ButtonsList(items, buttonUrlBuilder, unscheduledItems, builder, listType, attributes, classifier);
        }

        /// <summary>
        /// Copies the collection and cuts it into consecutive ranges of batchSize, with a shorter
        /// last range. For example, 14 descriptors with a batch size of 6 give ranges of 6, 6 and
        /// 2. An empty collection gives no batches.
        /// </summary>
        private static ICollection<ICollection<BriefingButtonDescriptor<TTItem>>> SplitCollection<TTItem>(ICollection<BriefingButtonDescriptor<TTItem>> collection, int batchSize = 1)
        {
            var list = collection.ToList();
            var batches = new Collection<ICollection<BriefingButtonDescriptor<TTItem>>>();
            for (var i = 0; i < list.Count; i += batchSize)
            {
                batches.Add(list.GetRange(i, Math.Min(batchSize, list.Count - i)));
            }
            return batches;
        }

        private static void RenderButtons<TItem>(HtmlHelper helper, 
                                                IEnumerable<BriefingButtonDescriptor<TItem>> buttonsCollection,
                                                int columnCount = 1,
                                                int batchSize = 6,
                                                IDictionary<string, object> additionalParams = null)
        {
            // With no descriptors nothing is written, not even an empty carousel page.
            if (buttonsCollection == null)
                return;
            
            var writer = helper.ViewContext.Writer;
            // Reflection finds a public instance Id property on TItem. When there is none, the
            // item's ToString text serves as its data-id.
            var idProperty = typeof (TItem).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance);

            // Each batch becomes one carousel page holding up to batchSize buttons.
            var buttonBatches = SplitCollection(buttonsCollection.ToList(), batchSize);

            foreach (var buttonBatch in buttonBatches)
            {
                // Bootstrap's carousel shows the item marked active, so only the first page gets
                // that class. The reference comparison holds because SplitCollection builds a
                // separate list for every batch.
                writer.Write(buttonBatch == buttonBatches.First() ? "<div class=\"items-container item active\">" : "<div class=\"items-container item\">");

                // Each page is split again into rows of columnCount buttons.
                var buttonRows = SplitCollection(buttonBatch, columnCount);

                foreach (var buttonRow in buttonRows)
                {
                    writer.Write("<div class=\"row\">");

                    foreach (var buttonsDescription in buttonRow)
                    {
                        // A null descriptor is skipped without writing a column, so its row ends
                        // up shorter.
                        if (null == buttonsDescription)
                            continue;

                        var item = buttonsDescription.Item;
                        var text = Convert.ToString(item);
                        var title = helper.Encode(text);
                        var id = idProperty != null ? Convert.ToString(idProperty.GetValue(item, null)) : text;
                        
                        // A non-blank classifier is appended in bold parentheses, and both parts
                        // are HTML-encoded. For example, text "Morning" with classifier "X" gives
                        // "Morning <b>(X)</b>".
                        if (null != buttonsDescription.Classifier)
                        {
                            var classifier = buttonsDescription.Classifier(item);
                            if (!string.IsNullOrWhiteSpace(classifier))
                                title = string.Format("{0} <b>({1})</b>", title, helper.Encode(classifier));
                        }
                        
                        // Divides the 12-column grid evenly. One column gives col-lg-12 and three
                        // give col-lg-4. Five give col-lg-2 through integer division, leaving two
                        // grid units unused.
                        var colSpan = 12 / columnCount;

                        writer.Write("<div class=\"col-lg-{0}\">", colSpan);

                        var buttonAttributes = new Dictionary<string, object>
                        {
                            {"data-id", id}
                        };

                        // additionalParams is one dictionary shared by every button and by the
                        // caller. Per-item keys are set when the item has the data and removed
                        // when it lacks it, so an earlier item's values never carry over. The QR
                        // branch needs id to parse as an int; otherwise int.Parse throws a
                        // FormatException.
                        if (additionalParams != null && additionalParams.WithQrCode())
                        {
                            additionalParams["briefingId"] = int.Parse(id);
                            var briefingWithCode = item as ICode;
                            if (briefingWithCode != null)
                            {
                                additionalParams["briefingCode"] = briefingWithCode.Code;
                            }
                            else
                            {
                                additionalParams.Remove("briefingCode");
                            }
                        }

                        // Same per-item overwrite-or-remove rule as the QR keys, applied to the
                        // circle text and color.
                        if (additionalParams != null && additionalParams.WithCircleText())
                        {
                            var briefingWithCircleInfo = item as Domain.DataServices.PreshiftBriefingScheduler.IButtonWithCircleInfo;
                            if (briefingWithCircleInfo != null)
                            {
                                additionalParams["circleText"] = briefingWithCircleInfo.CircleText;
                                additionalParams["circleColor"] = briefingWithCircleInfo.CircleColor;
                            }
                            else
                            {
                                additionalParams.Remove("circleText");
                                additionalParams.Remove("circleColor");
                            }
                        }

                        // Url is null either because the caller gave no URL builder or because the
                        // item is inactive. Only an inactive item gets the disabled-button class,
                        // so an active item without a URL still looks enabled.
                        if (buttonsDescription.Url == null)
                        {
                            if (!buttonsDescription.IsActive)
                                buttonAttributes.Add("class", "disabled-button");

                            helper.BriefingButton(title, buttonAttributes, additionalParams);
                        }
                        else
                        {
                            // The URL is computed from the item only here, so inactive items never
                            // call the builder.
                            helper.BriefingButton(title, buttonsDescription.Url(item), buttonAttributes, additionalParams);
                        }
                        // The three closing writes end the column here, then the row and then the
                        // carousel page, in the reverse order of their opening.
                        writer.Write("</div>");
                    }
                    writer.Write("</div>");
                }

                writer.Write("</div>");
            }
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper,
                                       IEnumerable<TItem> items,
                                       Func<TItem, String> getUrl,
                                       IEnumerable<TItem> unscheduledItems,
                                       Func<TItem, String> getUnscheduledUrl,
                                       ButtonListType type, 
                                       object attributes)
        {
            helper.ButtonsList(items, getUrl, unscheduledItems, getUnscheduledUrl, type, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }
        
        public static void ButtonsList<TItem>(this HtmlHelper helper, 
                                       IEnumerable<TItem> items,
                                       Func<TItem, String> getUrl,
                                       IEnumerable<TItem> unscheduledItems,
                                       Func<TItem, String> getUnscheduledUrl,
                                       ButtonListType type,
                                       object attributes,
                                       Func<TItem, string> unscheduledItemClassifier)
        {
            helper.ButtonsList(items, getUrl, unscheduledItems, getUnscheduledUrl, type, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes), unscheduledItemClassifier);
        }

        public static void ButtonsList<TItem>(this HtmlHelper helper,
                                       IEnumerable<TItem> items,
                                       Func<TItem, string> getUrl,
                                       IEnumerable<TItem> unscheduledItems,
                                       Func<TItem, string> getUnscheduledUrl,
                                       ButtonListType type, 
                                       IDictionary<string, object> attributes)
        {
            helper.ButtonsList(items,
                getUrl,
                unscheduledItems,
                getUnscheduledUrl,
                type,
                attributes, i => Calvanex.I18N.Briefing.Journal.UnscheduledBriefing);
        }
        
        public static void ButtonsList<TItem>(this HtmlHelper helper,
                                       IEnumerable<TItem> items,
                                       Func<TItem, String> getUrl,
                                       IEnumerable<TItem> unscheduledItems,
                                       Func<TItem, String> getUnscheduledUrl,
                                       ButtonListType type, 
                                       IDictionary<string, object> attributes,
                                       Func<TItem, string> unscheduledItemClassifier)
        {
            helper.ButtonsList(items, getUrl, unscheduledItems, getUnscheduledUrl, type, attributes, unscheduledItemClassifier, null);
        }

        /// <summary>
        /// The only overload that writes markup. It produces a center element wrapping a Bootstrap
        /// carousel of button pages, followed by the script that keeps the pager label, URL hash
        /// and arrows in step with the visible page.
        /// </summary>
        public static void ButtonsList<TItem>(this HtmlHelper helper, 
                                       IEnumerable<TItem> items,
                                       Func<TItem, String> getUrl,
                                       IEnumerable<TItem> unscheduledItems,
                                       Func<TItem, String> getUnscheduledUrl,
                                       ButtonListType type, 
                                       IDictionary<string, object> attributes, 
                                       Func<TItem, String> unscheduledItemClassifier,
                                       IDictionary<string, object> additionalParams)
        {
            var writer = helper.ViewContext.Writer;

            var briefingButtonDescriptions = new List<BriefingButtonDescriptor<TItem>>();

            // Scheduled items go in first with no classifier, and unscheduled items follow with
            // theirs. A null list adds nothing, and the method returns the list so the calls can
            // be chained.
            briefingButtonDescriptions.AddBriefingButtonDescriptions(items, getUrl, null)
                .AddBriefingButtonDescriptions(unscheduledItems, getUnscheduledUrl, unscheduledItemClassifier);

            var builder = new TagBuilder("center");

            object cssSelectedClass;
            // The caller's class is moved into the builder's class list and removed from the
            // caller's own dictionary, which is changed. This way the later MergeAttributes does
            // not deal with it again.
            if (attributes != null && attributes.TryGetValue("class", out cssSelectedClass))
            {
                builder.AddCssClass(Convert.ToString(cssSelectedClass));
                attributes.Remove("class");
            }
            // OneColumn also lowers the default page size to 6 in TryGetBatchSizeOrDefault.
            if (type == ButtonListType.OneColumn)
                builder.AddCssClass("one-column");

            builder.AddCssClass("button-select-list container-fluid");
            builder.MergeAttributes(attributes);
            // A fresh Guid gives each render a distinct id. MergeAttribute does not replace
            // existing keys, so an id supplied in attributes wins.
            builder.MergeAttribute("id", "buttons-list-" + Guid.NewGuid());

            writer.Write(builder.ToString(TagRenderMode.StartTag));
            {
                // data-interval false stops automatic cycling, and data-wrap false stops the
                // carousel at its first and last page instead of looping.
                writer.Write(@"<div class=""carousel slide row"" data-ride=""carousel"" 
                                data-interval=""false"" data-wrap=""false"">");
                writer.Write(@"<div class=""carousel-inner"" role=""listbox"">");
                
                // Both settings are read after MergeAttributes, so "column-count" and
                // "data-items-per-page" also appear as attributes on the container.
                var columnCount = TryGetColumnCountOrDefault(attributes);
                var batchSize = TryGetBatchSizeOrDefault(attributes, type);

                RenderButtons(helper, briefingButtonDescriptions, columnCount, batchSize, additionalParams);

                writer.Write("</div>");
                writer.Write("</div>");

                // The script selects by class across the whole page rather than by this
                // container's id. lastCarouselPage is the count of every .item element. A slide to
                // page index 2 sets the hash to #Page3, and an index of -1 clears it. Pager button
                // 0 goes back and button 1 goes forward, matching the order RenderStrikeAndPager
                // writes them.
                writer.Write(@"<script>
                    function LoadCarousel() {
                        var buttonsCarousel = $('.carousel'),
                            navigationButtons = $('.pager button'),
                            leftArrowButton = $(navigationButtons[0]),
                            rightArrowButton = $(navigationButtons[1]),
                            lastCarouselPage = $('.item').length,
                            firstPageIndex = 0;

	                    changePagerLable(firstPageIndex, lastCarouselPage);
                        checkIfLeftRightButtonsNeedToBeDisabledOrEnabled(leftArrowButton, rightArrowButton, firstPageIndex, lastCarouselPage - 1, firstPageIndex);

                        buttonsCarousel.on('slide.bs.carousel', function (e) {
                            var targetIndex = $(e.relatedTarget).index();

                            if(targetIndex !== -1) {
                                var currentPage = targetIndex + 1;
                                window.location.hash = '#Page' + currentPage;
                            }
                            else
                                window.location.hash = '';

	                        changePagerLable(targetIndex, lastCarouselPage);
                            checkIfLeftRightButtonsNeedToBeDisabledOrEnabled(leftArrowButton, rightArrowButton, firstPageIndex, lastCarouselPage - 1, targetIndex);
	                    });

	                    $(navigationButtons[0]).on('click', function() {
	                        $('.carousel').carousel('prev');
	                    });

	                    $(navigationButtons[1]).on('click', function() {
	                        $('.carousel').carousel('next');
	                    });
                    }

                    $(function () {
                        LoadCarousel();
                    });");
                
                writer.Write("</script>");
            }
            writer.Write(builder.ToString(TagRenderMode.EndTag));
        }

        /// <summary>
        /// Writes a horizontal rule and a pager holding backward and forward buttons and a page
        /// label, then defines the script functions that the ButtonsList carousel script calls to
        /// update that label and the arrows.
        /// </summary>
        public static void RenderStrikeAndPager(this HtmlHelper helper, bool isMobileMode = false)
        {
            var writer = helper.ViewContext.Writer;
            var url = new UrlHelper(helper.ViewContext.RequestContext, helper.RouteCollection);

            if (isMobileMode)
            {
                // In mobile mode this opening wrapper surrounds the whole pager and is closed by
                // the matching write after it.
                writer.Write("<div class=\"pager-mobile-mode\"/>");
            }

            writer.Write("<hr class=\"strike\"/>");
            writer.Write("<div class=\"pager-wrapper\">");
            writer.Write("<div class=\"pager\">");
            // url.Content resolves the "~/" path against the application root, so the arrow images
            // load from any page depth.
            helper.BriefingButton(string.Format("<img src=\"{0}\" />", url.Content("~/Content/Images/briefing-page-backward.png")), new Dictionary<string, object>
            {
                {"class", "briefing-button-dark pager-button pager-button-backward"}
            });
            helper.BriefingButton(string.Format("<img src=\"{0}\" />", url.Content("~/Content/Images/briefing-page-forward.png")), new Dictionary<string, object>
            {
                {"class", "briefing-button-dark pager-button pager-button-forward"}
            });
            // Starts empty and is filled in by changePagerLable.
            writer.Write("<div class=\"inscription current\"></div>");
            writer.Write("</div>");
            writer.Write("</div>");

            if (isMobileMode)
            {
                writer.Write("</div>");
            }

            // changePagerLable shows a 1-based page number: index 0 of 3 pages reads "1", the
            // localized delimiter, then "3". An index of -1 reads 0 through the || fallback, and
            // zero pages clear the label. The arrow helpers only act on elements carrying the
            // briefing-button or briefing-checkbox class. The right arrow is also disabled when
            // lastPageIndex is -1, meaning there are no pages.
            writer.Write(@"<script>
                    function changePagerLable(currentPage, lastCarouselPage) {
                        var carouselPageIndexation = $('.pager .inscription');
                        if (lastCarouselPage > 0) {
                            carouselPageIndexation.text(((currentPage + 1) || 0) + ' " + Calvanex.I18N.Briefing.Controls.ButtonsCarouselPageDelimiterOutOf + @" ' + lastCarouselPage);
                        } else {
                            carouselPageIndexation.text('');
                        }
                    }

                    function enableArrow(arrow) {
	                    if (arrow.hasClass('briefing-button') || arrow.hasClass('briefing-checkbox'))
		                    arrow.removeClass('briefing-button-disabled');
                    }

                    function disableArrow(arrow) {
	                    if (arrow.hasClass('briefing-button') || arrow.hasClass('briefing-checkbox'))
		                    arrow.addClass('briefing-button-disabled');
                    }

                    function checkIfLeftRightButtonsNeedToBeDisabledOrEnabled(leftArrow, rightArrow, firstPageIndex, lastPageIndex, currentPageIndex) {
                        if(firstPageIndex == currentPageIndex) {
		                    disableArrow(leftArrow);
	                    } else {
		                    enableArrow(leftArrow);
	                    }
	
	                    if((lastPageIndex == currentPageIndex) || (lastPageIndex === -1)) {
		                    disableArrow(rightArrow);
	                    } else {
		                    enableArrow(rightArrow);
	                    }
                    }</script>");
        }

        /// <summary>
        /// A missing key, a null value or text that does not parse as an integer gives 1. The value
        /// is read through ToString, so both 3 and "3" give 3.
        /// </summary>
        private static int TryGetColumnCountOrDefault(IDictionary<string, object> attributes)
        {
            const int defaultColumnCount = 1;
            if (attributes == null || !attributes.ContainsKey("column-count"))
                return defaultColumnCount;
            var value = attributes["column-count"];
            if (value == null)
                return defaultColumnCount;
            int result;
            if (!int.TryParse(value.ToString(), out result))
                return defaultColumnCount;
            return result;
        }
        /// <summary>
        /// The default page size is 6 for OneColumn and 12 otherwise. "data-items-per-page"
        /// overrides it with the same parsing and fallback rules as the column count.
        /// </summary>
        private static int TryGetBatchSizeOrDefault(IDictionary<string, object> attributes, ButtonListType type)
        {
            var defaultSize = type == ButtonListType.OneColumn ? 6 : 12;
            if (attributes == null || !attributes.ContainsKey("data-items-per-page"))
                return defaultSize;
            var value = attributes["data-items-per-page"];
            if (value == null)
                return defaultSize;
            int result;
            if (!int.TryParse(value.ToString(), out result))
                return defaultSize;
            return result;
        }

        /// <summary>
        /// Items that are not BriefingButtonItem always count as active. An inactive
        /// BriefingButtonItem gets a null Url, so RenderButtons draws it as a disabled button with
        /// no link.
        /// </summary>
        private static ICollection<BriefingButtonDescriptor<TItem>> AddBriefingButtonDescriptions<TItem>(this ICollection<BriefingButtonDescriptor<TItem>> source,
                              IEnumerable<TItem> items,
                              Func<TItem, String> url,
                              Func<TItem, String> classifier) 
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (items != null)
            {
                foreach (var briefingButtonItem in items)
                {
                    var isActive = true;
                
                    if (briefingButtonItem is BriefingButtonItem)
                        isActive = (briefingButtonItem as BriefingButtonItem).IsActive;

                    source.Add(new BriefingButtonDescriptor<TItem> { Classifier = classifier, Item = briefingButtonItem, Url = isActive ? url : null, IsActive = isActive });
                }
            }
            
            return source;
        }

        /// <summary>
        /// True only when "withQrCode" holds a boxed bool true. A string "true" or a missing
        /// dictionary gives false.
        /// </summary>
        private static bool WithQrCode(this IDictionary<string, object> @params)
        {
            const string param = "withQrCode";
            return @params != null && @params.ContainsKey(param)
                && @params[param] is bool && (bool)@params[param];
        }

        /// <summary>
        /// Same test as WithQrCode for the "textInCircle" key.
        /// </summary>
        private static bool WithCircleText(this IDictionary<string, object> @params)
        {
            const string param = "textInCircle";
            return @params != null && @params.ContainsKey(param)
                && @params[param] is bool && (bool)@params[param];
        }
    }
}
