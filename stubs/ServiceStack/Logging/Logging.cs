// Stand-in for the ServiceStack v3 logging interfaces and their log4net adapter, written for this
// back end from their callers (027 LogFactory, SingletonLogFactory). Messages go to log4net.
using System;

namespace ServiceStack.Logging
{
    public interface ILog
    {
        void Debug(object message);
        void Info(object message);
        void Warn(object message);
        void Error(object message);
        void Fatal(object message);
    }

    public interface ILogFactory
    {
        ILog GetLogger(Type type);
        ILog GetLogger(string typeName);
    }
}

namespace ServiceStack.Logging.Log4Net
{
    public class Log4NetLogger : ILog
    {
        private readonly log4net.ILog _log;

        public Log4NetLogger(log4net.ILog log)
        {
            if (log == null) throw new ArgumentNullException("log");
            _log = log;
        }

        public void Debug(object message) { _log.Debug(message); }
        public void Info(object message) { _log.Info(message); }
        public void Warn(object message) { _log.Warn(message); }
        public void Error(object message) { _log.Error(message); }
        public void Fatal(object message) { _log.Fatal(message); }
    }
}
