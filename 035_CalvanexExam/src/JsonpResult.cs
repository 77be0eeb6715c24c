/*
 * Builds a JSONP response: the callback name is checked, the object is serialized with Json.NET,
 * and the call text is encoded once to UTF-8 bytes that are written as JavaScript.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace Calvanex.Exam
{
    public class JsonpResult : IActionResult
    {
        /// <summary>
        /// Accepts dotted identifiers of letters, digits, "_" and "$", such as "cb.done"; "a-b",
        /// "1x" and empty strings fail.
        /// </summary>
        private static readonly Regex CallbackNamePattern = new Regex(
            @"^[\p{L}_$][\p{L}\p{Nd}_$]*(\.[\p{L}_$][\p{L}\p{Nd}_$]*)*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private readonly byte[] _jsonp;

        public JsonpResult(string jsonpCallback, object json)
        {
            if (jsonpCallback == null || !CallbackNamePattern.IsMatch(jsonpCallback))
            {
                throw new ArgumentException("Invalid JSONP callback name.", nameof(jsonpCallback));
            }

            _jsonp = Encoding.UTF8.GetBytes($"{jsonpCallback}({JsonConvert.SerializeObject(json)});");
        }

        public Task ExecuteResultAsync(ActionContext context)
        {
            // nosniff makes browsers keep the declared script type instead of guessing it.
            context.HttpContext.Response.Headers["X-Content-Type-Options"] = "nosniff";
            context.HttpContext.Response.ContentType = "application/x-javascript";
            return context.HttpContext.Response.Body.WriteAsync(_jsonp, 0, _jsonp.Length);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(_jsonp);
        }
    }
}
