/*
 * Returns the exam client's front-end assets as strings: CSS link tags, inlined JavaScript,
 * localized JSON and HTML templates from the Content folder. Most actions pass their markup and
 * the caller's callback to the inherited Jsonp helper, but the print page is returned as plain
 * text/html. The output depends on process-wide GlobalState values (version, CSS style, activation
 * banner, proxy settings), which these actions only read. ActivationInfo and ProxyServerSettings
 * are dereferenced without null checks, so they must be assigned before requests arrive.
 * Placeholders inside templates are filled by plain string replacement.
 */
using Calvanex.Exam.Domain.Entities;
using Microsoft.AspNetCore.Mvc;
using System.Text;
using Microsoft.Extensions.Configuration;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class StaticFilesController : JsonpController
    {
        /// <summary>
        /// Placeholder token that is replaced by the banner info in splash.html and by the error
        /// reason in error.html.
        /// </summary>
        private const string ReasonReplaseName = "__PLACE_FOR_REASON__";

        public StaticFilesController(IConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Вернуть ссылки на URL css-файлов
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-css-links")]
        public IActionResult GetCssLinks(string callback)
        {
            // These two paths are the old and new prefixes used when image references inside the
            // custom LmsCss are rewritten below.
            var staticServicePath = "Admin/Appearance/ShowPicture?filename=";
            var newStaticServicePath = "Content/lmsimages/";
            // Every generated href and rewritten image path starts with this prefix.
            var fetchServiceLink = FetchServiceLink();

            // The version is added as a ?v= query only to the calvanex stylesheets, so a new
            // version changes their URLs. The favicon, bootstrap and jquery-ui links keep fixed
            // URLs.
            var version = GlobalState.Version;

            var baseLinks = new List<string>()
            {
                $"<link rel=\"shortcut icon\" href=\"{fetchServiceLink}Content/images/favicon.ico\" type=\"image/x-icon\" />",
                $"<link href=\"{fetchServiceLink}Content/css/bootstrap.min.css\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/calvanex.css?v={version}\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/calvanex.controls.css?v={version}\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/calvanex.splash.css?v={version}\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/calvanex.lms.css?v={version}\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/calvanex.examResult.css?v={version}\" rel=\"stylesheet\" />",
                $"<link href=\"{fetchServiceLink}Content/css/jquery-ui-1.12.1.css\" rel=\"stylesheet\" />"
            };

            // When no style is configured, only the base links are returned.
            var style = GlobalState.CSSStyle;
            if (style is not null)
            {
                if (!string.IsNullOrWhiteSpace(GlobalState.CSSStyle.LmsCss))
                {
                    // Custom CSS goes after the base links, so it wins over rules of equal
                    // specificity. Example:
                    // "{calvanex-path}Admin/Appearance/ShowPicture?filename=a.png" becomes the
                    // service link plus "Content/lmsimages/a.png".
                    baseLinks.Add(string.Concat(
                        "\r\n" + "<style>" + "\r\n" +
                        "    " + GlobalState.CSSStyle.LmsCss.Replace(
                            $"{{calvanex-path}}{staticServicePath}", fetchServiceLink + newStaticServicePath)
                        + "\r\n" +
                        "</style>" + "\r\n"));
                }
                // The branches are exclusive. If both buttons are hidden, both ids are hidden and
                // the width is left alone. If exactly one is hidden, that id is hidden and
                // #nodes-menu-container is set to 220px. If neither is hidden, nothing is added.
                if (style.HideExamButton && style.HidePrepareButton)
                {
                    baseLinks.Add(string.Concat(
                        "\r\n" + "<style>" + "\r\n" +
                        "    " + "#exam-link {display: none;}" + "\r\n" +
                        "    " + "#prepare-link {display: none;}" + "\r\n" +
                        "</style>" + "\r\n"));
                }
                else if (style.HideExamButton)
                {
                    baseLinks.Add(string.Concat(
                        "\r\n" + "<style>" + "\r\n" +
                        "    " + "#nodes-menu-container {width: 220px;}" + "\r\n" +
                        "    " + "#exam-link {display:none;}" + "\r\n" +
                        "</style>" + "\r\n"));
                }
                else if (style.HidePrepareButton)
                {
                    baseLinks.Add(string.Concat(
                        "\r\n" + "<style>" + "\r\n" +
                        "    " + "#nodes-menu-container {width: 220px;}" + "\r\n" +
                        "    " + "#prepare-link {display:none;}" + "\r\n" +
                        "</style>" + "\r\n"));
                }
            }

            // Environment.NewLine depends on the platform, so the separators are "\r\n" on Windows
            // and "\n" elsewhere, while the style blocks always use "\r\n".
            var links = string.Join(Environment.NewLine, baseLinks);
            return Jsonp(callback, links);
        }

        /// <summary>
        /// Вернуть содержимое js-файлов
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-js-links")]
        public async Task<IActionResult> GetJsLinks(string callback)
        {
            // Despite the route name, each file's contents are inlined in its own script tag
            // rather than linked, so the client needs no further requests.
            var sb = new StringBuilder();
            // The order is the execution order in the page. Libraries come before the code that
            // builds on them, for example jQuery before jQuery UI and knockout before
            // knockout.mapping.
            var jsFiles = new string[]
            {
                "bluebird.js",
                "polyfills.js",
                "jquery-3.6.0.min.js",
                "jquery-ui-1.13.2.min.js",
                "i18next.min.js",
                "knockout-3.0.0.js",
                "knockout.mapping-2.4.1.js",
                "doT.min.js",
                "Calvanex.js",
                "Calvanex.ViewModels.js",
                "Calvanex.Controls.js",
                "UpdateClock.js",
                "lms.js",
                "clamp.js",
                "setAreasImages.js"
            };

            // Files are read one at a time and awaited in turn, which keeps the output in array
            // order.
            foreach (var file in jsFiles)
            {
                sb.Append($"<script type=\"text/javascript\">{await GetCurrentFileAsStringByAsync("Content", "js", file)}</script>");
            }

            // Appended last, so it runs after all the inlined scripts and sets
            // calvanexContext.loadState.js to true only when that object and its loadState exist.
            sb.Append(@"
<script type=""text/javascript"">
    if (calvanexContext && calvanexContext.loadState)
        calvanexContext.loadState.js = true;
</script>");

            return Jsonp(callback, sb.ToString());
        }

        [HttpGet]
        [Route("get-js-angular-questions-player")]
        public async Task<IActionResult> GetAngularQuestionsPlayer(string callback)
        {
            // Inlines the three scripts from Content/js/AngularQuestionsPlayer in array order.
            // Unlike GetJsLinks, it adds no load-state flag.
            var sb = new StringBuilder();

            var jsFiles = new string[]
            {
                "Calvanex.QuestionsPlayerService.js",
                "main.js",
                "runtime.js"
            };

            foreach (var file in jsFiles)
            {
                sb.Append($"<script type=\"text/javascript\">{await GetCurrentFileAsStringByAsync("Content", "js", "AngularQuestionsPlayer", file)}</script>");
            }

            return Jsonp(callback, sb.ToString());
        }

        /// <summary>
        /// Вернуть html-страницу заставки на прием и проведение
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-splash-screen")]
        public async Task<IActionResult> GetSplashScreen(string callback)
        {
            var sb = new StringBuilder();
            // Both locales are embedded as application/json script blocks, which the browser does
            // not execute. The client can find them by the ids ru-locale-resource and
            // en-locale-resource.
            sb.Append($"<script id=\"ru-locale-resource\" type=\"application/json\">{await GetCurrentFileAsStringByAsync("Content", "locales", "ru", "common.json")}</script>");
            sb.Append($"<script id=\"en-locale-resource\" type=\"application/json\">{await GetCurrentFileAsStringByAsync("Content", "locales", "en", "common.json")}</script>");
            string bannerInfo = string.Empty;

            // Получаем информацию, как нужно показывать баннер
            ActivationInfo.BannerInfo? banner = GlobalState.ActivationInfo.GetBannerStatus();
            // The format is the state text, a pipe and the day count, so state S with 3 days gives
            // "S|3". When there is no banner, the placeholder is replaced with an empty string.
            if (banner != null)
                bannerInfo = banner.BannerState.ToString() + "|" + banner.DisplayedDays.ToString();

            // Replace swaps every occurrence of the placeholder in splash.html.
            sb.Append($"{(await GetCurrentFileAsStringByAsync("Content", "html", "splash.html")).Replace(ReasonReplaseName, bannerInfo)}");

            return Jsonp(callback, sb.ToString());
        }

        /// <summary>
        /// Вернуть html-страницу с сообщением, о том что страница может быть закрыта
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-close-window")]
        public async Task<IActionResult> GetCloseWindow(string callback)
        {
            // Returns closeWindow.html unchanged.
            return Jsonp(callback, await GetCurrentFileAsStringByAsync("Content", "html", "closeWindow.html"));
        }

        /// <summary>
        /// Вернуть html-страницу с сообщением, о том что экзамен завершается
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-quit-exam")]
        public static async Task<IActionResult> GetQuitExam(string callback)
        {
            // Returns quitExam.html unchanged.
            return Jsonp(callback, await GetCurrentFileAsStringByAsync("Content", "html", "quitExam.html"));
        }

        /// <summary>
        /// Вернуть html-страницу с сообщением, о том что на одной станции запускается несколько экзаменов/предэкзаменов одновременно.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-simultaneuos-exception")]
        public static async Task<IActionResult> GetExceptionStringOnSimultaneuosAction(string callback)
        {
            // Returns exceptionStringOnSimultaneuosAction.html unchanged.
            return Jsonp(callback, await GetCurrentFileAsStringByAsync("Content", "html", "exceptionStringOnSimultaneuosAction.html"));
        }

        /// <summary>
        /// Вернуть html-страницу, отображающую сдоржимое экзаменационного билета
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-exam-question-player")]
        public async Task<IActionResult> GetExamQuestion(string callback)
        {
            // Returns the question player template examQuestionPlayer.html unchanged.
            return Jsonp(callback, await GetCurrentFileAsStringByAsync("Content", "html", "examQuestionPlayer.html"));
        }

        /// <summary>
        /// Вернуть html-страницу с результатом экзамена
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-html-exam-result")]
        public async Task<IActionResult> GetExamResult(string callback)
        {
            // Returns examResult.html unchanged.
            return Jsonp(callback, await GetCurrentFileAsStringByAsync("Content", "html", "examResult.html"));
        }

        /// <summary>
        /// Вернуть html-страницу с результатами экзамена
        /// </summary>
        /// <param name="callback"></param>
        /// <returns>Страница с результатами сдачи экзамена</returns>
        [HttpGet]
        [Route("get-html-print-exam-result")]
        public async Task<IActionResult> GetPrintExamResult(string callback)
        {
            // Unlike the other templates, this page is returned directly as text/html through
            // Content rather than through Jsonp.
            var file = await GetCurrentFileAsStringByAsync("Content", "html", "printExamResult.html");

            var settings = GlobalState.ProxyServerSettings;
            // При переходе в маршрутизацию урла ноды через прокси-сервер URL для печати должен начинаться с /api-exam
            var replaceValue = settings.UseProxyServer && settings.IsNotLocalDefautNodeUrl() ? "/api-exam" : settings.IsProxyServerUsed() ? "/api-exam" : "";

            // Every occurrence of Consts.ProxyMarkTag is replaced, and an empty replaceValue
            // removes the tag.
            return Content(file.Replace(Consts.ProxyMarkTag, replaceValue), "text/html");
        }

        /// <summary>
        /// Вернуть содержимое js-файла локализации
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("get-js-locale-json")]
        public async Task<IActionResult> GetLocaleScript(string callback, string locale)
        {
            // Russian is the default when the locale is null, empty or whitespace.
            string localeFolder = "ru";

            if (!string.IsNullOrWhiteSpace(locale))
            {
                // The comparison is exact and case-sensitive. "ru-RU" gives ru, while "ru",
                // "ru-ru" or "de-DE" all give en.
                localeFolder = (locale == "ru-RU") ? "ru" : "en";
            }

            // The JSON is wrapped in a non-executing script block with id "locale" for the client
            // to read.
            return Jsonp(callback, "<script id=\"locale\" type=\"application/json\">" + (await GetCurrentFileAsStringByAsync("Content", "locales", localeFolder, "common.json")) + "</script>");
        }

        /// <summary>
        /// Вернуть html-страницу с формой выбора экзамена для прохождения
        /// </summary>
        /// <returns></returns>
        public static async Task<IActionResult> GetExamCoursesList(string callback)
        {
            // Returns the course selection template examCoursesList.html unchanged.
            return Jsonp(callback, (await GetCurrentFileAsStringByAsync("Content", "html", "examCoursesList.html")));
        }

        /// <summary>
        /// Reads the file synchronously and returns a string rather than an action result, so a
        /// caller can embed the page. The path is resolved against the process's current working
        /// directory. If the file is missing, ReadAllText throws. A null reason removes the
        /// placeholder.
        /// </summary>
        public static string GetErrorPageContent(string reason)
        {
            var path = Path.Combine(Directory.GetCurrentDirectory(), "Content", "html", "error.html");
            var result = System.IO.File.ReadAllText(path);
            return result.Replace(ReasonReplaseName, reason);
        }
    }
}
