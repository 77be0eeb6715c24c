/*
 * Hands ServiceStack log4net-backed loggers from Log.CreateLogger, wrapping them in a new adapter
 * on each call.
 */
namespace JALNOTIX.Core.ServiceStack;

using global::ServiceStack.Logging;
using global::ServiceStack.Logging.Log4Net;

using System;

using JALNOTIX.Core.Logging;


  public class LogFactory : ILogFactory {

    public LogFactory() {
    }


    public ILog GetLogger(string name) {
      return new Log4NetLogger(Log.CreateLogger(name));
    }


    public ILog GetLogger(Type type) {
      // Type loggers use the lowercased full type name, so My.Svc becomes my.svc.
      return new Log4NetLogger(Log.CreateLogger(type.FullName.ToLower()));
    }

  }
