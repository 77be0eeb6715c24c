// Stand-in for the Exchange web services client: a plain replacement with only the members that
// 016 MSExchangeNotificationService calls, so that its Windows path compiles. There is no Exchange
// server here: Send() refuses, and the caller logs that like any other send failure.
using System;
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
        Exchange2010_SP2,
        Exchange2013,
        Exchange2013_SP1
    }

    [Flags]
    public enum TraceFlags : long
    {
        None = 0,
        All = long.MaxValue
    }

    public class WebCredentials
    {
        public WebCredentials(string username, string password)
        {
            Username = username;
            Password = password;
        }

        public string Username { get; }

        public string Password { get; }
    }

    public class ExchangeService
    {
        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }

        public bool TraceEnabled { get; set; }

        public TraceFlags TraceFlags { get; set; }

        public Uri Url { get; set; }

        public WebCredentials Credentials { get; set; }
    }

    public class EmailMessage
    {
        private readonly ExchangeService _service;

        public EmailMessage(ExchangeService service)
        {
            _service = service;
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public ICollection<string> ToRecipients { get; } = new List<string>();

        public void Send()
        {
            throw new NotSupportedException($"Stand-in: no Exchange server to send to at [{_service.Url}].");
        }
    }
}
