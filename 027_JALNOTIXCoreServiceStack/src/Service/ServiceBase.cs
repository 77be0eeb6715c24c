/*
 * Base ServiceStack service giving every derived service one shared static logger named service.
 */
namespace JALNOTIX.Core.ServiceStack.Service;

using log4net;
using global::ServiceStack.ServiceInterface;
using log = JALNOTIX.Core.Logging;

public class ServiceBase : Service  {

  private static readonly ILog _log = log.Log.CreateLogger("service");

  protected virtual ILog Log => _log;

}
