/*
 * Extends ServiceStack's XML client with a helper that sends a request to one stored operation URI
 * and another that fills URI placeholders from request properties. MakeRequest hands that URI and
 * the request to an invoker supplied by the caller. It logs any failure to a shared static logger
 * and rethrows it, and gives WebServiceException a field-by-field entry. FormatUri replaces each
 * braced token with the value of the public instance property of TRequest that has the same name.
 */
using System;
using System.Text.RegularExpressions;
using log4net;
using ServiceStack.ServiceClient.Web;
using JALNOTIX.Core.Logging;
using System.Reflection;

namespace JALNOTIX.Core.ServiceStack.ServiceClient
{
	public class ServiceClientBase : XmlServiceClient
	{
		private static ILog Log
		{
			get { return _log; }
		}
		private readonly string _operationUri;
		/// <summary>
		/// Matches braced tokens made of word characters or @, such as {Id}.
		/// </summary>
		private static readonly Regex _formatUriRegex = new Regex(@"\{[\w_@]+\}");
		private static readonly log4net.ILog _log = JALNOTIX.Core.Logging.Log.CreateLogger("serviceclient");

		public ServiceClientBase(string baseUri, string operationUri) : base(baseUri)
		{
			_operationUri = operationUri;
		}

		protected virtual TResponse MakeRequest<TRequest, TResponse>(TRequest request, Func<string, TRequest, TResponse> requestInvoker)
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			try
			{
				return requestInvoker(_operationUri, request);
			}
			catch (WebServiceException wse)
			{
				LogWebServiceException(wse);
				// A bare throw keeps the original stack trace for callers.
				throw;
			}
			catch (Exception e)
			{
				Log.Error(e.ToString());
				throw;
			}
		}

		protected string FormatUri<TRequest>(TRequest request)
		{
			return FormatUri(_operationUri, request);
		}

		protected virtual string FormatUri<TRequest>(string uri, TRequest request)
		{
			return _formatUriRegex.Replace(uri, m =>
			{
				string propName = m.ToString().Trim('{', '}');
				var prop = typeof(TRequest).GetProperty(propName, BindingFlags.FlattenHierarchy | BindingFlags.Instance
					| BindingFlags.Public);


				var hask = prop != null;
				if (!hask)
				{
					// A token with no matching property stays unchanged, so /users/{Id}/{Foo} with
					// Id = 5 becomes /users/5/{Foo}.
					return m.ToString();
				}

				var o = prop.GetValue(request, null);

				var value = Convert.ToString(o);

				return value;
			});
		}

		public void LogWebServiceException(WebServiceException wse)
		{
			Log.ErrorFormat(
				"\r\nErrorCode: {0}\r\nErrorMessage: {1}\r\nServerStackTrace: {2}\r\nException: {3}",
				wse.ErrorCode,
				wse.ErrorMessage,
				wse.ServerStackTrace,
				wse.ToString());
		}
	}
}
