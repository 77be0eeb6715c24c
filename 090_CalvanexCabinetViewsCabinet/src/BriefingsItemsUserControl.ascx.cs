/*
 * Renders the briefing buttons for a list fragment. When the model holds any scheduled or
 * unscheduled items, they all go into one carousel; otherwise a single "nothing found" heading is
 * written. FrameworkInitialize replaces normal child rendering with RenderTree, so all output
 * comes from that method. Scheduled and unscheduled items link to the same ShowBriefing action and
 * differ only in isAfter, which is false or true. The list id and the four items per page match
 * those on the briefings page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Cabinet.Views.Cabinet
{
    /// <summary>
    /// Пользовательский элемент управления блоков наглядных инструктажей.
    /// </summary>
	public class BriefingsItemsUserControl : ViewUserControl<BriefingsItemsViewModel>
	{
        #region Методы

        /// <summary>
        /// Назначает метод отображения содержимого контрола.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderTree);
        }

        /// <summary>
        /// Выполняет отображение содержимого контрола.
        /// </summary>
		private void RenderTree(HtmlTextWriter output, Control container)
		{
            // Проверяем наличие элементов
            if (Model.Items.Any() || Model.UnscheduledItems.Any()) {
                // Отображаем кнопки курсов
                Html.ButtonsList(Model.Items, i => Url.Action("Index", "ShowBriefing", new { q = String.Empty, id = i.Briefing.Id, isAfter = false, sessionId = Model.SessionId, briefingType = i.BriefingType }),
                    Model.UnscheduledItems, i => Url.Action("Index", "ShowBriefing", new { q = String.Empty, id = i.Briefing.Id, isAfter = true, sessionId = Model.SessionId, briefingType = i.BriefingType }),
                    ButtonListType.Carousel,
                    new Dictionary<string, object> { { "id", "briefings-list" }, { "data-items-per-page", 4 }, { "column-count", 1 } });
            } else {
                // Reached only when both collections are empty; the heading says nothing was found
                // for the request.
                output.Write("<center>\n\t\t<h1>По Вашему запросу ничего не найдено.</h1>\n\t</center>\n");
            }
		}

        #endregion Методы
	}
}
