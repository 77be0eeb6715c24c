/*
 * Builds the documents catalogue page inside the cabinet master layout and fills only its content
 * placeholder. RenderContent wraps the document carousel in a #items element whose data-url names
 * the DocumentsItems action. Each button links to ShowDocument with the item id and the model's
 * session id.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Cabinet.ViewModels;
using Calvanex.Briefing.Configuration;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.UI;
using Calvanex.Cabinet.Properties;

namespace Calvanex.Cabinet.Views.Cabinet
{
    public class DocumentsPage : ViewPage<ViewModels.CabinetDocumentsViewModel>, IRequiresSessionState, IHttpHandler
    {
        #region Методы

        /// <summary>
        /// Подключает страницу к мастер-странице и задаёт её содержимое.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/CabinetLayout.master";
            // Only Briefing_Content is supplied; unlike the briefings page, no script placeholder
            // is filled here.
            AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderContent)));
        }

        #endregion Методы

        #region Приватные методы

        /// <summary>
        /// Выводит содержимое страницы со списком документов.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t<div id=\"items\" data-url=\"");
            output.Write(Url.Action("DocumentsItems"));
            output.Write("\">\t\t\n\t");
            // The explicit Advert parameter fixes the lambda's item type. No empty check comes
            // before this call, unlike in DocumentsItemsUserControl, so an empty model still
            // reaches ButtonsList.
            Html.ButtonsList(Model.Items, (Advert i) => Url.Action("Index", "ShowDocument", new { q = String.Empty, id = i.Id, sessionId = Model.SessionId }),
                ButtonListType.Carousel,
                new Dictionary<string, object> { { "id", "documents-list" }, { "data-items-per-page", 4 }, { "column-count", 1 } });
            output.Write("</div>\n");
        }

        #endregion Приватные методы
    }
}
