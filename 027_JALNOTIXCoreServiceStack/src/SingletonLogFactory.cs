/*
 * ServiceStack log factory that wraps one supplied log4net logger once and returns that same
 * instance for every name or type requested.
 */
namespace JALNOTIX.Core.ServiceStack;

using global::ServiceStack.Logging;
using global::ServiceStack.Logging.Log4Net;


  public class SingletonLogFactory : ILogFactory {

    private readonly ILog _log;


    public SingletonLogFactory(log4net.ILog log) {
      _log = new Log4NetLogger(log);
    }


    public ILog GetLogger(string typeName) {
      return _log;
    }


    public ILog GetLogger(System.Type type) {
      return _log;
    }

  }
