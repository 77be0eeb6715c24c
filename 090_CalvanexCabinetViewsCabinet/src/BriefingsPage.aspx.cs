/*
 * Builds the briefing catalogue page inside the cabinet master layout, filling one placeholder
 * with scripts and another with the button carousel. RenderContent writes the scheduled and
 * unscheduled briefings through ButtonsList. It uses GetBriefingUrl and GetUnscheduledBriefingUrl
 * for the links and GetItemClassifier for the labels, and turns on QR icons only for a known
 * worker. RenderScripts wires those icons: a click posts the worker and briefing ids to GetQrCode.
 * On success it draws the returned text as a QR code inside a modal that is built once when the
 * document is ready.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Cabinet.ViewModels;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Briefing.UI;

namespace Calvanex.Cabinet.Views.Cabinet
{
    /// <summary>
    /// Страница каталога инструктажей.
    /// </summary>
    public class BriefingsPage : ViewPage<CabinetBriefingsViewModel>, IRequiresSessionState, IHttpHandler
    {
        #region Методы

        /// <summary>
        /// Подключает страницу к мастер-странице и задаёт её содержимое.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/CabinetLayout.master";
            // The names passed here must match content placeholder ids in the master page; ASP.NET
            // fails the request if a content template names a placeholder the master does not
            // have.
            AddContentTemplate("Briefing_Js", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderScripts)));
            AddContentTemplate("Briefing_Content", new CompiledTemplateBuilder(c => c.SetRenderMethodDelegate(RenderContent)));
        }

        #endregion Методы

        #region Приватные методы

        /// <summary>
        /// Выводит скрипты отображения QR-кода для загрузки курса.
        /// </summary>
        private void RenderScripts(HtmlTextWriter output, Control container)
        {
            // ShowQrCode empties #qrcode before drawing, so a repeated click replaces the previous
            // 250 by 250 code, drawn at the highest error-correction level, instead of stacking
            // another one. The click handler is bound only to icons inside buttons that lack the
            // disabled-button class.
            output.Write("\n    \n    <script>\n        \n" +
                "        function ShowQrCode(e) {\n\n" +
                "            var qrcode = document.getElementById(\"qrcode\");\n" +
                "            $(qrcode).html('');\n\n" +
                "            new QRCode(qrcode, {\n" +
                "                text: e,\n" +
                "                width: 250,\n" +
                "                height: 250,\n" +
                "                colorDark: \"#0966b9\",\n" +
                "                colorLight: \"#ffffff\",\n" +
                "                correctLevel: QRCode.CorrectLevel.H\n" +
                "            });\n\n" +
                "            pasteTitle('QR-code для загрузки курса');\n\n" +
                "            $(\"#background\").css('display', '');\n" +
                "        }\n\n" +
                "        $(function() {\n" +
                "            $('.briefing-button:not(.disabled-button) .qrcode-icon').click(function(e) {\n" +
                "                e.preventDefault();\n" +
                "                $.post('");
            output.Write(Url.Action("GetQrCode"));
            output.Write("', { workerId: ");
            // Written unquoted, so the numeric worker id becomes a JavaScript number literal in
            // the post data. The briefing id is read at click time from the icon's
            // data-briefing-id attribute.
            output.Write(Model.WorkerId);
            // A response without success set to true leaves the page unchanged. The modal body
            // holds the #qrcode target, the instructions and the store badges. It is created once
            // on ready and inserted into #modal-window-body, so #qrcode exists before any click
            // can call ShowQrCode.
            output.Write(", briefingId: e.target.attributes['data-briefing-id'].value }, function(result) {\n" +
                "                    if (result.success) {\n" +
                "                        ShowQrCode(result.data);\n" +
                "                    }\n" +
                "                });\n" +
                "            });\n" +
                "            \n" +
                "            var qrBody = $(\"<div>\").addClass(\"modal-body text-center\");\n" +
                "            qrBody.append($(\"<div>\").attr(\"id\", \"qrcode\"));\n" +
                "            qrBody.append($(\"<h3>\").text(\"Инструкция по загрузке курса по QR-code\"));\n" +
                "            var olQr = $(\"<ol>\").css(\"list-style-type\", \"none\");\n" +
                "            olQr.append($(\"<li>\").text(\"Отсканируйте QR-code с помощью кнопки \\\"+\\\" в мобильном приложении \\\"OLIMPOKS\\\"\").append($(\"<br>\")));\n" +
                "            olQr.append($(\"<li>\").text(\"Курс готов к изучению сразу после его загрузки через мобильную сеть оператора или в зоне действия Wi-Fi\").append($(\"<br>\")));\n" +
                "            qrBody.append(olQr);\n" +
                "            var storesQr = $(\"<div>\").addClass(\"mobile-store\");\n" +
                "            $(\"<a>\").attr(\"href\", \"https://play.google.com/store/apps/details?id=GOOGLE_PLAY_APP_ID&hl=ru\").append($(\"<img>\").addClass(\"play-market\").attr(\"src\", \"/Content/Images/google-play-badge.png\")).appendTo(storesQr);\n" +
                "            $(\"<a>\").attr(\"href\", \"https://itunes.apple.com/ru/app/APP_STORE_APP_ID?mt=8\").append($(\"<img>\").addClass(\"app-store\").attr(\"src\", \"/Content/Images/app-store-badge.png\")).appendTo(storesQr);\n" +
                "            qrBody.append(storesQr);\n" +
                "            $(\"#modal-window-body\").html(qrBody);\n" +
                "        });\n" +
                "    </script>\n");
        }

        /// <summary>
        /// Выводит содержимое страницы со списком инструктажей.
        /// </summary>
        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            output.Write(Html.HiddenFor(m => m.WorkerId));
            output.Write("\n    ");
            Html.RenderPartial("BriefingModalWindow");
            output.Write("<div id=\"items\" data-url=\"");
            // The data-url names the BriefingsItems action of the current controller; the list
            // inside uses the same id and page size as BriefingsItemsUserControl.
            output.Write(Url.Action("BriefingsItems"));
            output.Write("\">\n\t");
            // QR icons are requested only when ShowQRCode is set and WorkerId is not zero. For
            // example, ShowQRCode true with WorkerId 0 gives withQrCode false, and no worker id of
            // 0 reaches the click script.
            Html.ButtonsList(Model.Items, GetBriefingUrl, Model.UnscheduledItems, GetUnscheduledBriefingUrl, ButtonListType.Carousel,
                new Dictionary<string, object> { { "id", "briefings-list" }, { "data-items-per-page", 4 }, { "column-count", 1 } },
                GetItemClassifier,
                new Dictionary<string, object> { { "withQrCode", Model.ShowQRCode && Model.WorkerId != 0 } });
            // Restores the carousel page from the URL hash. For "#Page3", indexOf('Page') is 1
            // because "#" sits at index 0, the first run of digits gives 3, and subtracting one
            // selects zero-based slide 2.
            output.Write("</div>\n    <script type=\"text/javascript\">\n" +
                "        $(function () {\n" +
                "            var hashtag = window.location.hash;\n\n" +
                "            if (hashtag && hashtag.indexOf('Page') === 1) {\n" +
                "                var tagpage = parseInt(hashtag.match(/\\d+/)) - 1;\n" +
                "                $('.carousel').carousel(tagpage);\n" +
                "            }\n" +
                "        });\n" +
                "    </script>\n");
        }

        /// <summary>
        /// Возвращает URL страницы демонстрации курса по наглядному инструктажу.
        /// </summary>
        /// <param name="i">Экземпляр класса отображения кнопки управления для наглядного инструктажа.</param>
        /// <returns>URL страницы демонстрации курса по наглядному инструктажу.</returns>
        string GetBriefingUrl(Calvanex.Briefing.UI.BriefingButtonItem i)
        {
            // Link for a scheduled item: isAfter is false, q is empty, and the session id comes
            // from the model, not from the item.
            return Url.Action("Index", "ShowBriefing", new
            {
                q = String.Empty, id = i.Id, isAfter = false, sessionId = Model.SessionId, briefingType = i.BriefingType
            });
        }

        /// <summary>
        /// Возвращает URL страницы демонстрации курса по наглядному инструктажу.
        /// </summary>
        /// <param name="i">Экземпляр класса отображения кнопки управления для наглядного инструктажа.</param>
        /// <returns>URL страницы демонстрации курса по наглядному инструктажу.</returns>
        string GetUnscheduledBriefingUrl(Calvanex.Briefing.UI.BriefingButtonItem i)
        {
            // Same link as GetBriefingUrl except that isAfter is true, which is what separates
            // unscheduled items in the ShowBriefing request.
            return Url.Action("Index", "ShowBriefing", new
            {
                q = String.Empty, id = i.Id, isAfter = true, sessionId = Model.SessionId, briefingType = i.BriefingType
            });
        }

        /// <summary>
        /// Возвращает классификатор внепланового инструктажа.
        /// </summary>
        /// <param name="i">Экземпляр класса отображения кнопки управления для наглядного инструктажа.</param>
        /// <returns>Классификатор внепланового инструктажа.</returns>
        string GetItemClassifier(Calvanex.Briefing.UI.BriefingButtonItem i)
        {
            // Delegates to the view model, so the page holds no classification rule of its own.
            return Model.GetUnscheduledItemClassifier(i);
        }

        #endregion Приватные методы
    }
}
