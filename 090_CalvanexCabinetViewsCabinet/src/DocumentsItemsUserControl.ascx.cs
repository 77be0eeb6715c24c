/*
 * Renders the documents list fragment: a carousel of document buttons when the model has any
 * items, or a "nothing found" heading otherwise. All rendering runs through RenderTree, set as the
 * render delegate during FrameworkInitialize. Each document link carries only an empty q, the item
 * id and the model's session id.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.UI;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.ViewModels;
using JALNOTIX.Core.Extensions;

using System.Collections.Generic;

namespace Calvanex.Cabinet.Views.Cabinet
{
    public class DocumentsItemsUserControl : ViewUserControl<DocumentsItemsViewModel>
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
            if (Model.Items.Count() > 0) {
                // Отображаем кнопки курсов
                Html.ButtonsList(Model.Items, i => Url.Action("Index", "ShowDocument", new { q = String.Empty, id = i.Id, sessionId = Model.SessionId }),
                    ButtonListType.Carousel,
                    new Dictionary<string, object> { { "id", "documents-list" }, { "data-items-per-page", 4 }, { "column-count", 1 } });
            } else {
                // Reached when Items has no elements; the heading says nothing was found for the
                // request.
                output.Write("<center>\n\t\t<h1>По Вашему запросу ничего не найдено.</h1>\n\t</center>\n");
            }
		}

        #endregion Методы
	}
}
