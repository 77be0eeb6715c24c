/*
 * Exam-test variant that redirects failures to "/Exam". It deserializes claims carrying M and, on
 * top of the base expiry check, requires M to equal the request's materialId parameter.
 */
using System;
using System.Web;
using ServiceStack.Text;

namespace Calvanex.Web.Controllers.Security
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class,
        Inherited = true,
        AllowMultiple = false)]
    public class LimitedTimeExamTestAccessAttribute : LimitedTimeBaseAccessAttribute
    {
        public LimitedTimeExamTestAccessAttribute()
            : base("/Exam")
        {
        }

        protected override LimitedAccessTokenBaseClaims DeserializeClaims(string acc)
        {
            return JsonSerializer.DeserializeFromString<LimitedAccessTokenExamTestClaims>(acc);
        }

        protected override bool IsValid(LimitedAccessTokenBaseClaims claims, HttpContextBase httpContext)
        {
            // Claims of the base type, for example from an overridden deserializer, are rejected
            // here as well.
            if (!base.IsValid(claims, httpContext) || !(claims is LimitedAccessTokenExamTestClaims))
            {
                return false;
            }

            var materialIdFromRequest = FetchMaterialIdParamFromRequest(httpContext.Request);
            var materialIdFromClaims = (claims as LimitedAccessTokenExamTestClaims).M;

            // materialId=42 with M=42 passes. A missing or non-numeric materialId parses to 0 and
            // fails. M = 0 fails even when the request also has 0.
            return
                materialIdFromRequest == materialIdFromClaims &&
                materialIdFromRequest != default(int) &&
                materialIdFromClaims != default(int);
        }

        private int FetchMaterialIdParamFromRequest(HttpRequestBase request)
        {
            try
            {
                // Any parse failure, including a null parameter or an overflow, yields 0, which
                // IsValid always rejects.
                return int.Parse(request.Params["materialId"]);
            }
            catch
            {
                return default(int);
            }
        }
    }
}
