/*
 * Returns one shared Log4NetLogger around the given log4net logger for every request, whatever
 * name or type is asked for.
 */
using ServiceStack.Logging;
using ServiceStack.Logging.Log4Net;

namespace JALNOTIX.Core.ServiceStack
{
  public class SingletonLogFactory: ILogFactory
  {
    private readonly ILog _log;

    public SingletonLogFactory(log4net.ILog log)
    {
      // The logger is wrapped once here.
      _log = new Log4NetLogger(log);
    }

    public ILog GetLogger(string typeName)
    {
      return _log;
    }

    public ILog GetLogger(System.Type type)
    {
      return _log;
    }
  }
}
