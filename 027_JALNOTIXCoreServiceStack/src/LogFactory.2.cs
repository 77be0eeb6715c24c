/*
 * Adapts the project's log4net loggers to ServiceStack's ILogFactory by wrapping each logger it
 * creates by name in a Log4NetLogger.
 */
using ServiceStack.Logging;

namespace JALNOTIX.Core.ServiceStack
{
  public class LogFactory : ILogFactory
  {
    public LogFactory()
    {
    }
  
    public ILog GetLogger(string name)
    {
      return new global::ServiceStack.Logging.Log4Net.Log4NetLogger(JALNOTIX.Core.Logging.Log.CreateLogger(name));
    }
    
    
    public ILog GetLogger(System.Type type)
    {
       // Type loggers are named by the lower-cased full type name, so MyApp.Foo becomes myapp.foo.
       return new global::ServiceStack.Logging.Log4Net.Log4NetLogger(JALNOTIX.Core.Logging.Log.CreateLogger(type.FullName.ToLower()));
    }
  }
}
