/*
 * Runs one SMTP conversation on a background task over a loopback port the OS picks, so a test can
 * point a mail sender at Port and then read back every line the client sent. The constructor
 * starts listening before the task starts, so a client that connects right after construction is
 * queued and not refused. Serve sends a greeting, then reads lines until the client closes or
 * sends QUIT, and records each line under a lock in Lines, including AUTH LOGIN credentials and
 * DATA body lines. Received waits for the session to end before it returns the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Calvanex.UI.Tests
{
    /// <summary>
    /// A tiny SMTP receiver on 127.0.0.1 for one connection: it records each line it gets and
    /// answers 250 (354 to DATA), or what Reply gives for a command.
    /// </summary>
    internal sealed class SmtpReceiver : IDisposable
    {
        /// <summary>
        /// Port 0 lets the OS choose a free port, and Port reads the actual port after Start.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Task _session;

        public SmtpReceiver(bool advertiseAuth = false, Func<string, string> reply = null)
        {
            _listener.Start();
            // A null reply is replaced by one that always returns null, so every command falls
            // through to the built-in answers.
            _session = Task.Run(() => Serve(advertiseAuth, reply ?? (c => null)));
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public List<string> Lines { get; } = new List<string>();

        public List<string> Received()
        {
            // Wait returns false after ten seconds instead of throwing, so an unfinished session
            // yields only the lines recorded so far. If Serve threw, Wait rethrows it as an
            // AggregateException.
            _session.Wait(TimeSpan.FromSeconds(10));
            return Lines;
        }

        private void Serve(bool advertiseAuth, Func<string, string> reply)
        {
            // Blocks until one client connects; only that one connection is ever served.
            using (var client = _listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                // SMTP replies end in CRLF, and AutoFlush sends each reply at once to a client
                // that is waiting for it.
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The raw line is recorded before upper-casing, under a lock because the test
                    // thread reads Lines.
                    lock (Lines) Lines.Add(line);
                    var command = line.ToUpperInvariant();
                    // reply sees the upper-cased line, so "ehlo x" arrives as "EHLO X". A non-null
                    // answer replaces the built-in one, even for QUIT, which then does not end the
                    // loop.
                    var answer = reply(command);
                    if (answer != null)
                        writer.WriteLine(answer);
                    else if (command.StartsWith("EHLO"))
                        writer.WriteLine(advertiseAuth ? "250-localhost\r\n250 AUTH LOGIN" : "250 localhost");
                    else if (command.StartsWith("AUTH LOGIN"))
                    {
                        // Asks for the user name and the password (one line each), then accepts.
                        writer.WriteLine("334 VXNlcm5hbWU6");
                        lock (Lines) Lines.Add(reader.ReadLine());
                        writer.WriteLine("334 UGFzc3dvcmQ6");
                        lock (Lines) Lines.Add(reader.ReadLine());
                        writer.WriteLine("235 accepted");
                    }
                    else if (command.StartsWith("AUTH"))
                        writer.WriteLine("235 accepted");
                    else if (command.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        // Body lines are recorded unchanged until a lone "." or end of stream, so
                        // a dot-stuffed line keeps its leading dot.
                        while ((line = reader.ReadLine()) != null && line != ".")
                            lock (Lines) Lines.Add(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        // Leaving the loop disposes the client and stream, which completes the
                        // task that Received waits on.
                        break;
                    }
                    else
                        writer.WriteLine("250 ok");
                }
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
