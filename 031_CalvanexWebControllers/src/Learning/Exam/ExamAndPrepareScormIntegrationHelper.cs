/*
 * Reads an integer profile id from the request. It looks first at the URL query string, then at
 * the IntegrationContext cookie, whose value is parsed as a query string.
 */
using System.Web;

namespace Calvanex.Web.Controllers.Learning.Exam
{
    public static class ExamAndPrepareScormIntegrationHelper
    {

        public static int GetProfileIdFromCookisOrUrl(HttpRequestBase request)
        {
            var valueString  = HttpUtility.ParseQueryString(request.Url.Query).Get("profileId");
            // The cookie is used only when the URL value is blank, so a URL value that is present
            // but not numeric gives 0.
            if (string.IsNullOrWhiteSpace(valueString))
            {
                var cookie = request.Cookies.Get("IntegrationContext");
                if (cookie == null)
                    return 0;
                valueString = HttpUtility.ParseQueryString(cookie.Value).Get("profileId");
            }
            int profileId;

            if (int.TryParse(valueString, out profileId))
                return profileId;
            return 0;
        }

    }
}
