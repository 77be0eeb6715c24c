/*
 * Writes debug lines prefixed with the full name of the method that called the helper, taken from
 * the stack frame one level up. Arguments are null-checked first, so bad input throws even when
 * debug logging is off. The caller lookup and the formatting happen only when the log has debug
 * enabled.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;

namespace JALNOTIX.Core.Logging {
    public class LoggingHelper {
        public static void LogDebugCurrentMethodFullName(ILog log) {
            if(log == null)
                throw new ArgumentNullException("log");
            // Frame 1 is the caller of this helper, so a call from Ns.Foo.Bar logs "Ns.Foo.Bar".
            MethodBase method = new StackFrame(1).GetMethod();
            if(method != null) {
                Type type = method.DeclaringType;
                if(type != null && log.IsDebugEnabled)
                    log.DebugFormat("{0}.{1}", type.FullName, method.Name);
            }
        }
        public static void LogDebugWithCurrentMethodFullName(ILog log, String message) {
            if(log == null)
                throw new ArgumentNullException("log");
            if(message == null)
                throw new ArgumentNullException("message");
            MethodBase method = new StackFrame(1).GetMethod();
            if(method != null) {
                Type type = method.DeclaringType;
                if(type != null && log.IsDebugEnabled)
                    log.DebugFormat("{0}.{1} - {2}", type.FullName, method.Name, message);
            }
        }
        /// <summary>
        /// Same as the two-argument form, but the exception is passed to log4net along with the
        /// text.
        /// </summary>
        public static void LogDebugWithCurrentMethodFullName(ILog log, String message, Exception e) {
            if(log == null)
                throw new ArgumentNullException("log");
            if(message == null)
                throw new ArgumentNullException("message");
            if(e == null)
                throw new ArgumentNullException("e");
            MethodBase method = new StackFrame(1).GetMethod();
            if(method != null) {
                Type type = method.DeclaringType;
                if(type != null && log.IsDebugEnabled)
                    log.Debug(String.Format("{0}.{1} - {2}", type.FullName, method.Name, message), e);
            }
        }
        /// <summary>
        /// The caller prefix is prepended to the format string itself, so placeholders in format
        /// still refer to arg; arg itself may be null.
        /// </summary>
        public static void LogDebugFormatWithCurrentMethodFullName(ILog log, String format, Object arg) {
            if(log == null)
                throw new ArgumentNullException("log");
            if(format == null)
                throw new ArgumentNullException("format");
            MethodBase method = new StackFrame(1).GetMethod();
            if(method != null) {
                Type type = method.DeclaringType;
                if(type != null && log.IsDebugEnabled)
                    log.DebugFormat(String.Format("{0}.{1} - ", type.FullName, method.Name) + format, arg);
            }
        }
        /// <summary>
        /// Unlike the single-argument overload, this one rejects a null args array.
        /// </summary>
        public static void LogDebugFormatWithCurrentMethodFullName(ILog log, String format, params Object[] args) {
            if(log == null)
                throw new ArgumentNullException("log");
            if(format == null)
                throw new ArgumentNullException("format");
            if(args == null)
                throw new ArgumentNullException("args");
            MethodBase method = new StackFrame(1).GetMethod();
            if(method != null) {
                Type type = method.DeclaringType;
                if(type != null && log.IsDebugEnabled)
                    log.DebugFormat(String.Format("{0}.{1} - ", type.FullName, method.Name) + format, args);
            }
        }
    }
}
