/*
 * Static factories for the MVC action results that controllers return for common HTTP statuses:
 * 200, 201, 400, 404 and 500. Overloads without a body give a bare HttpStatusCodeResult, sometimes
 * with a status description. Overloads that take an object, or whose names end in "Json", wrap the
 * data in JsonResultWithStatusCode with the same code. Some string overloads build
 * StatusCodeResultWithText instead of passing the text as a status description. The only shared
 * state is one constant message, so the methods can be called in any order.
 */
using Calvanex.Core.Mvc.Security;
using System.Net;
using JALNOTIX.Core.Web.Mvc;
using System.Web.Mvc;

namespace Calvanex.Web.Controllers.ActionResults
{
    public static class PrefabApiHttpResults
    {
        /// <summary>
        /// Status description used only by the parameterless ServerError().
        /// </summary>
        private const string DefaultFailureMessage = "Could not process request";

        //
        // 200 OK
        //

        public static HttpStatusCodeResult Success()
        {
            return new HttpStatusCodeResult((int) HttpStatusCode.OK);
        }

        /// <summary>
        /// Overload resolution prefers Success(string) for a string argument, because string is
        /// more specific than object. A plain string therefore becomes a status description and is
        /// not serialized as JSON.
        /// </summary>
        public static JsonResult Success( object data )
        {
            return new JsonResultWithStatusCode(
                (int) HttpStatusCode.OK,
                data );
        }

        /// <summary>
        /// The message goes into the HTTP status description, not the response body.
        /// </summary>
        public static HttpStatusCodeResult Success( string message )
        {
            return new HttpStatusCodeResult((int) HttpStatusCode.OK, message);
        }

        //
        // 201 Created
        //

        public static JsonResult Created(object data)
        {
            return new JsonResultWithStatusCode(
                (int)HttpStatusCode.Created,
                data);
        }

        //
        // 500 Server Error
        //

        public static HttpStatusCodeResult ServerError()
        {
            return new HttpStatusCodeResult(
                (int) HttpStatusCode.InternalServerError,
                DefaultFailureMessage );
        }

        public static HttpStatusCodeResult ServerError(string message)
        {
            // Unlike the parameterless overload, the text is given to StatusCodeResultWithText
            // rather than to the status description.
            return new StatusCodeResultWithText(
                (int) HttpStatusCode.InternalServerError,
                message);
        }

        public static JsonResult ServerErrorJson(string message)
        {
            // The body is an anonymous object. A message of "boom" serializes as
            // {"message":"boom"} with status 500.
            return new JsonResultWithStatusCode(
                (int) HttpStatusCode.InternalServerError,
                new { message = message });
        }

        //
        // 400 Bad Request
        //

        public static HttpStatusCodeResult ParameterRequired(string paramName)
        {
            // For paramName "id" the status description is "Parameter [id] is required". A null
            // name gives "Parameter [] is required".
            return new HttpStatusCodeResult(
                (int) HttpStatusCode.BadRequest,
                $"Parameter [{paramName}] is required");
        }

        public static HttpStatusCodeResult InvalidParameter(string paramName)
        {
            return new HttpStatusCodeResult(
                (int) HttpStatusCode.BadRequest,
                $"Parameter [{paramName}] is invalid");
        }

        public static JsonResult InvalidParameterJson(string paramName)
        {
            // Same text as InvalidParameter, but it is sent as a JSON body {message: ...} with
            // status 400.
            return new JsonResultWithStatusCode(
                (int) HttpStatusCode.BadRequest,
                new {message = $"Parameter [{paramName}] is invalid"});
        }

        public static HttpStatusCodeResult InvalidInputData()
        {
            return new HttpStatusCodeResult((int) HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// A string argument binds here and not to the object overload below, so text messages
        /// never go out as JSON.
        /// </summary>
        public static HttpStatusCodeResult InvalidInputData(string messages)
        {
            return new StatusCodeResultWithText(
                (int) HttpStatusCode.BadRequest,
                messages);
        }

        /// <summary>
        /// Any non-string object, such as a list of validation errors, is serialized as the 400
        /// response body.
        /// </summary>
        public static JsonResult InvalidInputData( object data )
        {
            return new JsonResultWithStatusCode(
                (int)HttpStatusCode.BadRequest,
                data);
        }

        //
        // 404 Not Found
        //

        public static HttpStatusCodeResult NotFound()
        {
            return new HttpStatusCodeResult((int) HttpStatusCode.NotFound);
        }
        
        public static HttpStatusCodeResult NotFound(string message)
        {
            // Builds the 404 with the message through StatusCodeResultWithText.
            return new StatusCodeResultWithText( (int) HttpStatusCode.NotFound, message );
        }

        public static JsonResult NotFoundJson(string message)
        {
            // Sends the message as a JSON body {message: ...} with status 404.
            return new JsonResultWithStatusCode(
                (int) HttpStatusCode.NotFound,
                new {message = message});
        }
    }
}
