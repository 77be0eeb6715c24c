/*
 * Logs an exception at error level as its full ToString text, including the stack trace and inner
 * exceptions.
 */
using Microsoft.Extensions.Logging;
using System;

namespace Calvanex.Auth.Domain.Extensions
{
    public static class ILoggerExtensions
    {
        public static void LogError(this ILogger log, Exception e)
        {
            log.LogError(e.ToString());
        }
    }
}
