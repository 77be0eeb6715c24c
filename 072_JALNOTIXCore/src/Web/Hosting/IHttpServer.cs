/*
 * Contract for an embedded HTTP server. It starts on an IP address and port and returns whether
 * that worked, and it can be stopped and disposed. Two state-change events are offered, one of
 * them named Async. HttpServerState lists four states, among them CantStartThread and Error.
 */
using System;
using System.Net;

namespace JALNOTIX.Core.Web.Hosting
{
    public enum HttpServerState
    {
        CantStartThread,
        Stopped,
        Started,
        Error
    }

    public interface IHttpServer : IDisposable
    {
        bool IsRunning { get; }

        bool Start(IPAddress ip, ushort port);

        void Stop();

        event EventHandler<HttpServerStateChangedEventArgs> ServerStateChanged;

        event EventHandler<HttpServerStateChangedEventArgs> ServerStateChangedAsync;
    }
}
