/*
 * Grants time-limited access from an "acc" request parameter. The parameter is decoded from
 * Base64, read as UTF-8 JSON, and deserialized into claims. A missing, malformed or expired token
 * replaces the action with a redirect to the constructor's return URL. Subclasses change the
 * claims type through DeserializeClaims and add conditions through IsValid.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ServiceStack.Text;
using JALNOTIX.Core;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class LimitedTimeBaseAccessAttribute : ActionFilterAttribute
    {
        private readonly string _returnUrl;

        public LimitedTimeBaseAccessAttribute(string returnUrl)
        {
            _returnUrl = returnUrl;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var claims = Decode(filterContext.HttpContext.Request.Params["acc"]);
            // The null test comes first, so IsValid never receives null claims.
            if (claims == null || !IsValid(claims, filterContext.HttpContext))
            {
                filterContext.Result = new RedirectResult(_returnUrl);
            }
        }

        private LimitedAccessTokenBaseClaims Decode(string acc)
        {
            if (string.IsNullOrWhiteSpace(acc))
            {
                return null;
            }
            // Any failure in Base64 decoding, UTF-8 decoding or JSON parsing is swallowed and
            // returns null, which leads to the redirect.
            try
            {
                var bytes = Convert.FromBase64String(acc);
                var decodedFromBase64String = System.Text.Encoding.UTF8.GetString(bytes);
                return DeserializeClaims(decodedFromBase64String);
            }
            catch
            {
                return null;
            }
        }

        protected virtual LimitedAccessTokenBaseClaims DeserializeClaims(string acc)
        {
            return JsonSerializer.DeserializeFromString<LimitedAccessTokenBaseClaims>(acc);
        }

        protected virtual bool IsValid(LimitedAccessTokenBaseClaims claims, HttpContextBase httpContext)
        {
            // E is treated as the instant the token stops working: E = 0 gives the epoch itself,
            // which is past, so the token is rejected. A token passes only while epoch plus E
            // seconds lies after the current UTC time.
            var dateCreated = EpochTime.UnixEpoch.AddSeconds(claims.E);

            return dateCreated > DateTime.UtcNow;
        }
    }
}
