/*
 * Abstract base for controllers: it holds a unit-of-work factory and adds response helpers that
 * derived actions call. MVC's Json overloads are routed through ServiceStackJsonResult, so derived
 * controllers serialize with ServiceStack. Employee save results are turned either into HTML table
 * rows or into a JSON string inside an info-message payload. Script callbacks, streamed file
 * downloads and JSONP are also covered; all JSONP paths end in CheckedJsonpCallback. Views and
 * child actions are rendered to a string first, then wrapped as one JSONP string argument.
 * SimpleViewDataContainer supplies the empty view data that the child-action HtmlHelper needs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Calvanex.Core.Mvc.Security;
using Calvanex.I18N.Calvanex;
using Calvanex.Web.Controllers.Activation;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Networking;
using JALNOTIX.Core.Web.Mvc;
using Calvanex.Domain.LearningCenter.Services;
using ServiceStack.Text;

namespace Calvanex.Web.Controllers.Base
{
    public abstract class PController : Controller
    {
        /// <summary>
        /// Derived controllers can inject a factory through this constructor; it is stored in
        /// UnitOfWork.
        /// </summary>
        protected PController(
            IUnitOfWorkFactory unitOfWorkFactory)
        {
            UnitOfWork = unitOfWorkFactory;
        }

        /// <summary>
        /// Reads the factory from PContext.ExecutingModule at construction time, so the executing
        /// module must already be set up.
        /// </summary>
        protected PController()
            : this(PContext.ExecutingModule.Database.UnitOfWorkFactory)
        {
        }

        /// <summary>
        /// MVC's public Json(...) overloads all call this protected method. Overriding it sends
        /// every Json call in derived controllers through ServiceStackJsonResult. Json(data) with
        /// no behavior uses DenyGet, so such responses fail on GET requests.
        /// </summary>
        protected override JsonResult Json(
            object data, string contentType, Encoding contentEncoding, JsonRequestBehavior behavior)
        {
            return new ServiceStackJsonResult
            {
                Data = data,
                ContentType = contentType,
                ContentEncoding = contentEncoding,
                JsonRequestBehavior = behavior,
            };
        }

        /// <summary>
        /// Serializes at once inside the configuration scope from JsConfigScopeFactory, so the
        /// scoped settings apply before disposal. The result is a ContentResult, so no GET check is
        /// made and the content type is always application/json.
        /// </summary>
        protected ActionResult Json2(object data)
        {
            using(JsConfigScopeFactory.Make())
                return new ContentResult() { Content = JsonSerializer.SerializeToString(data), ContentType = "application/json" };
        }

        /// <summary>
        /// The content is written as given; nothing checks that it is valid JSON.
        /// </summary>
        protected ActionResult JsonRaw(string content)
        {
            return new ContentResult() { Content = content, ContentType = "application/json" };
        }

        /// <summary>
        /// Turns an employee save result into bold summary rows followed by detail rows. The result
        /// is sent as an "info" JSON payload with the rows as HTML in text. Example:
        /// SuccessfullyCount 3, FailedCount 2 and one FailSameLogin message give three bold rows,
        /// for 3 saved, 2 failed and 1 duplicate login. One plain row holding that login message
        /// follows them.
        /// </summary>
        protected ActionResult FetchResponseBasedOnEmployeesUploadResult(
            EmployeesSaveResult uploadResult, object extended = null, string title = null, string successMessage = null, string failedMessage = null)
        {
            var userMessages = new List<string>();
            var detailMessages = new List<string>();

            // successMessage and failedMessage override the resource formats. They must take the
            // count as placeholder {0}.
            if (uploadResult.SuccessfullyCount > 0)
            {
                userMessages.Add(string.Format(successMessage ?? Employee.EmployeesImportSuccessMessage, uploadResult.SuccessfullyCount));
            }
            else
            {
                // Only when nothing succeeded and nothing failed does the "no employee in data"
                // line appear. Zero successes with failures produce only the failure line.
                if (uploadResult.FailedCount == 0)
                    userMessages.Add(Employee.NoOneEmlpoyeeInData);
            }
            if (uploadResult.FailedCount > 0)
            {
                userMessages.Add(string.Format(failedMessage ?? Employee.ReportEmployeeImportFromLdapErrors, uploadResult.FailedCount));
            }

            // Each category below follows the same pattern. Its Count decides whether a summary
            // line is added, and its Messages all go to the details. The categories always appear
            // in this fixed order.
            if (uploadResult.SaveResultMessages.FailSameLogin.Count > 0)
            {
                userMessages.Add(String.Format(Employee.FailSameLogin, uploadResult.SaveResultMessages.FailSameLogin.Count));
                uploadResult.SaveResultMessages.FailSameLogin.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailSameNumberAndCompany.Count > 0)
            {
                userMessages.Add(String.Format(Employee.FailSameNumber, uploadResult.SaveResultMessages.FailSameNumberAndCompany.Count));
                uploadResult.SaveResultMessages.FailSameNumberAndCompany.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedSnilsRequired.Count > 0)
            {
                userMessages.Add(String.Format(Employee.SnilsFieldIsRequiredWithCount, uploadResult.SaveResultMessages.FailedSnilsRequired.Count));
                uploadResult.SaveResultMessages.FailedSnilsRequired.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedBadFormatSnils.Count > 0)
            {
                userMessages.Add(String.Format(Employee.SnilsFieldIsBadFormatWithCount, uploadResult.SaveResultMessages.FailedBadFormatSnils.Count));
                uploadResult.SaveResultMessages.FailedBadFormatSnils.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedSameSnils.Count > 0)
            {
                userMessages.Add(String.Format(Employee.FailSameSnils, uploadResult.SaveResultMessages.FailedSameSnils.Count));
                uploadResult.SaveResultMessages.FailedSameSnils.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedBirthdayRequired.Count > 0)
            {
                userMessages.Add(String.Format(Employee.BirthdayFieldIsRequiredWithCount, uploadResult.SaveResultMessages.FailedBirthdayRequired.Count));
                uploadResult.SaveResultMessages.FailedBirthdayRequired.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedBadFormatBirthday.Count > 0)
            {
                userMessages.Add(String.Format(Employee.BirthdayFieldIsBadFormatWithCount, uploadResult.SaveResultMessages.FailedBadFormatBirthday.Count));
                uploadResult.SaveResultMessages.FailedBadFormatBirthday.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedAppointmentRequired.Count > 0)
            {
                userMessages.Add(String.Format(Employee.AppointmentFieldIsRequiredWithCount, uploadResult.SaveResultMessages.FailedAppointmentRequired.Count));
                uploadResult.SaveResultMessages.FailedAppointmentRequired.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedChackAllowedCompanies.Count > 0)
            {
                userMessages.Add(String.Format(Employee.ChackAllowedCompaniesFailed, uploadResult.SaveResultMessages.FailedChackAllowedCompanies.Count));
                uploadResult.SaveResultMessages.FailedChackAllowedCompanies.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedCompanyRequired.Count > 0)
            {
                userMessages.Add(String.Format(Employee.CompanyFieldIsRequiredWithCount, uploadResult.SaveResultMessages.FailedCompanyRequired.Count));
                uploadResult.SaveResultMessages.FailedCompanyRequired.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedInvalidEmail.Count > 0)
            {
                userMessages.Add(String.Format(Employee.EmailFieldIsBadFormatWithCount, uploadResult.SaveResultMessages.FailedInvalidEmail.Count));
                uploadResult.SaveResultMessages.FailedInvalidEmail.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count > 0)
            {
                userMessages.Add(String.Format(Employee.FailedToAddEmployeeToStudyFlowCount, uploadResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Count));
                uploadResult.SaveResultMessages.FailedToAddEmployeeToStudyFlow.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Count > 0)
            {
                userMessages.Add(string.Format(Employee.FailedUpdateVerifiedEmployeesCount, uploadResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Count));
                uploadResult.SaveResultMessages.FailedUpdateVerifiedEmployees.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }
            if (uploadResult.SaveResultMessages.FailedNoGlobalProfile.Count > 0)
            {
                userMessages.Add(string.Format(Employee.FailedTransferCount, uploadResult.SaveResultMessages.FailedNoGlobalProfile.Count));
                uploadResult.SaveResultMessages.FailedNoGlobalProfile.Messages.ForEach(m =>
                {
                    detailMessages.Add(m.Message);
                });
            }

            var sb = new StringBuilder();
            foreach (var userMessage in userMessages)
            {
                // Each summary line becomes a row with an empty header cell and bold text.
                sb.AppendFormat("<tr><th></th><td><b>{0}</b></td></tr>", userMessage);
            }

            foreach (var detailMessage in detailMessages)
            {
                // Detail messages are HTML-encoded before going into the row.
                sb.AppendFormat("<tr><th></th><td>{0}</td></tr>", HttpUtility.HtmlEncode(detailMessage));
            }

            // Json(object) uses DenyGet through the override above, so this response is only
            // produced for non-GET requests. The title falls back to the resource upload-result
            // title.
            return Json(new
            {
                type = "info",
                success = true,
                text = sb.ToString(),
                title = title ?? Employee.EmployeeUploadResultTitle,
                extended = extended,
            });
        }

        /// <summary>
        /// Unlike the HTML variant, the counts and the whole SaveResultMessages are serialized to a
        /// JSON string. That string is placed in text, so the client receives JSON nested as a
        /// string and must parse it a second time.
        /// </summary>
        protected ActionResult FetchResponseBasedOnEmployeesUploadResultByUI(
            EmployeesSaveResult uploadResult, object extended = null, string title = null)
        {
            var respObjectJson = JsonSerializer.SerializeToString(new
            {
                SuccessfullyCount = uploadResult.SuccessfullyCount,
                FailedCount = uploadResult.FailedCount,
                SaveResultMessages = uploadResult.SaveResultMessages,
            });
            
            return Json(new
            {
                type = "info",
                success = true,
                text = respObjectJson,
                title = title ?? Employee.EmployeeUploadResultTitle,
                extended = extended,
            });
        }

        /// <summary>
        /// Reuses the upload-result JSON shape for a modal. It starts from an empty
        /// EmployeesSaveResult, and the title defaults to an empty string rather than the upload
        /// title.
        /// </summary>
        protected ActionResult FetchResponseForAccordionModal(string title = null, string failedMessage = null, object extended = null)
        {
            var uploadResult = new EmployeesSaveResult();
            if (!string.IsNullOrEmpty(failedMessage))
            {
                // Inside this branch failedMessage is non-empty, so the FailedGroupDelete category
                // gets Count 1 and that single message.
                uploadResult.SaveResultMessages.FailedGroupDelete.Count = String.IsNullOrEmpty(failedMessage) ? 0 : 1;
                uploadResult.SaveResultMessages.FailedGroupDelete.Messages.Add(new SaveMessage { Message = failedMessage });
            }

            var respObjectJson = JsonSerializer.SerializeToString(uploadResult);
            
            return Json(new
            {
                type = "info",
                success = true,
                text = respObjectJson,
                title = title ?? string.Empty,
                extended = extended,
            });
        }

        protected virtual string JsCallback(string functionName)
        {
            return JsCallback(functionName, false);
        }

        /// <summary>
        /// With runInIFrame the call is aimed at the parent window, and an existing
        /// "window.parent." prefix is not added twice. Example: ("refresh", true) returns
        /// &lt;script type="text/javascript"&gt;window.parent.refresh()&lt;/script&gt;. The
        /// function is always called with no arguments.
        /// </summary>
        protected virtual string JsCallback(string functionName, bool runInIFrame)
        {
            if (runInIFrame)
            {
                if (!functionName.StartsWith("window.parent."))
                {
                    functionName = "window.parent." + functionName;
                }
            }
            return "<script type=\"text/javascript\">" + functionName + "()</script>";
        }

        /// <summary>
        /// The delegate and content type go to LambdaFileResult. Setting FileDownloadName makes the
        /// FileResult send the response as an attachment with that name.
        /// </summary>
        protected FileResult File(Action<Stream> writeStream, string contentType, string downloadName)
        {
            return new LambdaFileResult(writeStream, contentType)
            {
                FileDownloadName = downloadName,
            };
        }

        protected JavaScriptResult JsonpContent(string jsonpCallback, string content)
        {
            // Passing true makes the encoder add surrounding double quotes, so the callback
            // receives one string literal. Example: callback "cb" and content a"b give
            // cb("a\"b");.
            var encoded = HttpUtility.JavaScriptStringEncode(content, true);
            return new JavaScriptResult { Script = CheckedJsonpCallback(jsonpCallback) + "(" + encoded + ");" };
        }

        /// <summary>
        /// A null or empty name is returned unchanged, and the script then starts with "(".
        /// Otherwise the name must be one identifier or dot-separated identifiers made of letters,
        /// digits, _ and $. For example "app.onData" passes, while "cb()" or "a[0]" throws
        /// ArgumentException.
        /// </summary>
        private static string CheckedJsonpCallback(string jsonpCallback)
        {
            if (string.IsNullOrEmpty(jsonpCallback)) { return jsonpCallback; }
            if (!Regex.IsMatch(jsonpCallback, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))
            {
                throw new ArgumentException("Invalid JSONP callback name.", "jsonpCallback");
            }
            return jsonpCallback;
        }

        /// <summary>
        /// Unlike JsonpContent, the object is serialized with ServiceStack and inserted as a JSON
        /// literal, not as a quoted string.
        /// </summary>
        protected static JavaScriptResult Jsonp(string jsonpCallback, object json)
        {
            return new JavaScriptResult { Script = CheckedJsonpCallback(jsonpCallback) + "(" + JsonSerializer.SerializeToString(json) + ");" };
        }

        /// <summary>
        /// Each JsonpAction overload maps to the matching HtmlHelper.Action overload. The rendered
        /// child-action HTML is then sent as a JSONP string.
        /// </summary>
        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName));
        }

        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName, object routeValues)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName, routeValues));
        }

        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName, RouteValueDictionary routeValues)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName, routeValues));
        }

        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName, string controllerName)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName, controllerName));
        }

        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName, string controllerName, object routeValues)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName, controllerName, routeValues));
        }

        protected JavaScriptResult JsonpAction(string jsonpCallback, string actionName, string controllerName, RouteValueDictionary routeValues)
        {
            return JsonpAction(jsonpCallback, html => html.Action(actionName, controllerName, routeValues));
        }

        protected JavaScriptResult JsonpPartialView(string jsonpCallback, string partialViewName = null, object model = null)
        {
            // When no view name is given, the "action" route value is used. GetRequiredString
            // throws if that value is missing.
            if (string.IsNullOrWhiteSpace(partialViewName)) { partialViewName = ControllerContext.RouteData.GetRequiredString("action"); }

            // Partial views are looked up without a master page.
            return JsonpView(jsonpCallback, model, engines => engines.FindPartialView(ControllerContext, partialViewName));
        }

        protected JavaScriptResult JsonpPartialView(string jsonpCallback, object model = null)
        {
            return JsonpPartialView(jsonpCallback, null, model);
        }

        protected JavaScriptResult JsonpView(string jsonpCallback, string viewName, string masterName, object model = null)
        {
            if (string.IsNullOrWhiteSpace(viewName)) { viewName = ControllerContext.RouteData.GetRequiredString("action"); }

            // A null master name is replaced by an empty string before FindView.
            return JsonpView(jsonpCallback, model, engines => engines.FindView(ControllerContext, viewName, masterName ?? string.Empty));
        }

        protected JavaScriptResult JsonpView(string jsonpCallback, string viewName, object model = null)
        {
            return JsonpView(jsonpCallback, viewName, null, model);
        }

        protected JavaScriptResult JsonpView(string jsonpCallback, object model = null)
        {
            return JsonpView(jsonpCallback, null, null, model);
        }

        /// <summary>
        /// Renders the found view into a StringWriter and then hands the text to JsonpContent. The
        /// ViewData copy holds the model, so the controller's own ViewData.Model is not changed.
        /// </summary>
        private JavaScriptResult JsonpView(string jsonpCallback, object model, Func<ViewEngineCollection, ViewEngineResult> viewResultProvider)
        {
            var viewData = new ViewDataDictionary(ViewData) { Model = model };

            using (var writer = new StringWriter())
            {
                var viewResult = viewResultProvider(ViewEngines.Engines);

                var viewContext = new ViewContext(ControllerContext, viewResult.View, viewData, TempData, writer);
                viewResult.View.Render(viewContext, writer);

                // The view is released after rendering and before the text is read from the
                // writer.
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);

                var jsonString = writer.GetStringBuilder().ToString();

                return JsonpContent(jsonpCallback, jsonString);
            }
        }

        private JavaScriptResult JsonpAction(string jsonpCallback, Func<HtmlHelper, MvcHtmlString> actionExecutor)
        {
            // The helper is built on a new ViewContext and an empty view-data container, used only
            // to run the child action.
            var html = new HtmlHelper(new ViewContext(), new SimpleViewDataContainer());
            var mvcHtmlString = actionExecutor(html);
            var script = mvcHtmlString.ToString();

            return JsonpContent(jsonpCallback, script);
        }

        /// <summary>
        /// Set only by the constructors; derived controllers use it to open units of work.
        /// </summary>
        public IUnitOfWorkFactory UnitOfWork { get; private set; }

        protected HttpStatusCodeResult Unauthorized()
        {
            return new HttpStatusCodeResult(401);
        }

        protected HttpStatusCodeResult Ok()
        {
            return new HttpStatusCodeResult(200);
        }

        /// <summary>
        /// Virtual so derived controllers can supply the client address another way.
        /// </summary>
        protected virtual string GetIP()
        {
            return NetworkService.GetIP();
        }

        /// <summary>
        /// Payload for an unknown async operation id: it reports failure, finished true and retry
        /// false. It goes through Json(object) and so carries DenyGet.
        /// </summary>
        protected JsonResult MakeUnknownAsyncOperationIdResult()
        {
            return Json(new
            {
                success = false,
                finished = true,
                retry = false,
                message = Shared.UnknownAsyncOperationId,
            });
        }
    }

    /// <summary>
    /// JsonResult that writes Data with ServiceStack's serializer. It keeps MVC's GET check and its
    /// default content type.
    /// </summary>
    public class ServiceStackJsonResult : JsonResult
    {
        public ServiceStackJsonResult()
        {
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            var httpMethod = context.HttpContext.Request.HttpMethod;

            // With DenyGet, any GET, compared case-insensitively, throws before anything is
            // written.
            if (JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(httpMethod, "GET", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(
                    "Use JsonRequestBehavior.AllowGet to allow Json by Get requests");
            }

            var response = context.HttpContext.Response;

            // An empty or null ContentType falls back to application/json.
            response.ContentType = string.IsNullOrEmpty(ContentType)
                                   ? "application/json"
                                   : ContentType;

            if (ContentEncoding != null)
            {
                response.ContentEncoding = ContentEncoding;
            }

            // A null Data leaves the body empty.
            if (Data != null)
            {
                // JsConfig is ServiceStack's static configuration, so this flag stays set for all
                // later serializations in the process.
                JsConfig.ExcludeTypeInfo = true;
                JsonSerializer.SerializeToWriter(Data, response.Output);
            }
        }
    }

    /// <summary>
    /// Minimal IViewDataContainer holding an empty ViewDataDictionary, used for the HtmlHelper in
    /// JsonpAction.
    /// </summary>
    internal class SimpleViewDataContainer : IViewDataContainer
    {
        public SimpleViewDataContainer()
        {
            ViewData = new ViewDataDictionary();
        }
        public ViewDataDictionary ViewData { get; set; }
    }
}
