/*
 * Base XML service client bound to one operation URI. Derived clients pass a request and an
 * invoker to MakeRequest, which calls the invoker with that URI, logs any failure and rethrows it.
 * FormatUri fills {Name} placeholders in the URI with the request's public property values,
 * URL-escaped. Failures are written to one logger shared by all instances.
 */
namespace JALNOTIX.Core.ServiceStack.ServiceClient;

using log4net;
using global::ServiceStack.ServiceClient.Web;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

using log = JALNOTIX.Core.Logging;

public class ServiceClientBase : XmlServiceClient {

  private static readonly ILog _log = log.Log.CreateLogger("serviceclient");

  private readonly string _operationUri;

  private static readonly Regex _formatUriRegex = new Regex(@"\{[\w_@]+\}");

  private static ILog Log => _log;

  public ServiceClientBase(string baseUri, string operationUri) : base(baseUri) {
    _operationUri = operationUri;
  }

  protected virtual TResponse MakeRequest<TRequest, TResponse>(TRequest request, Func<string, TRequest, TResponse> requestInvoker) {
    // A null request fails before the invoker runs and is not logged.
    if (request == null) { throw new ArgumentNullException("request");}

    try {
      return requestInvoker(_operationUri, request);
    } catch (WebServiceException wse) {
      LogWebServiceException(wse);
      throw;
    } catch (Exception ex) {
      Log.Error(ex.ToString());
      throw;
    }
  }

  protected string FormatUri<TRequest>(TRequest request) {
    return FormatUri(_operationUri, request);
  }

  protected virtual string FormatUri<TRequest>(string uri, TRequest request) {
    return _formatUriRegex.Replace(uri, m => {
      string propertyName = m.ToString().Trim(new char[]{'{','}'});
      PropertyInfo propertyInfo = typeof(TRequest).GetProperty(
          propertyName,
          BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy
      );

      // Unknown placeholders stay as written; with Id=5, /orders/{Id}/{Foo} becomes
      // /orders/5/{Foo}.
      if (propertyInfo == null) { return m.ToString(); }
      return Uri.EscapeDataString(Convert.ToString(propertyInfo.GetValue(request, null)));
    });
  }


  public void LogWebServiceException(WebServiceException wse) {
    Log.ErrorFormat("\r\nErrorCode: {0}\r\nErrorMessage: {1}\r\nServerStackTrace: {2}\r\nException: {3}", new object[] { wse.ErrorCode, wse.ErrorMessage, wse.ServerStackTrace, wse });
  }
}
