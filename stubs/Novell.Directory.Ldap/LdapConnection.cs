// Stand-in for Novell.Directory.Ldap (not served by any registry): the members that the Calvanex
// Auth domain (002) calls, written from its callers. The LDAP work is handed on to
// System.DirectoryServices.Protocols, so this talks LDAP to a real server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading.Tasks;
using Novell.Directory.Ldap.Controls;
using Protocols = System.DirectoryServices.Protocols;

namespace Novell.Directory.Ldap
{
    /// <summary>
    /// One connection to one LDAP server: ConnectAsync checks that the server accepts connections,
    /// BindAsync authenticates with a simple bind, SearchAsync runs one search request.
    /// </summary>
    public class LdapConnection : IDisposable
    {
        public const int ScopeSub = 2;

        private readonly LdapConnectionOptions _options;
        private Protocols.LdapConnection _connection;

        public LdapConnection(LdapConnectionOptions options)
        {
            _options = options ?? new LdapConnectionOptions();
        }

        public bool SecureSocketLayer { get; set; }

        public bool Connected { get; private set; }

        public bool Bound { get; private set; }

        public async Task ConnectAsync(string host, int port)
        {
            Disconnect();
            try
            {
                // The protocol client opens its socket only at the first operation, so the
                // server is reached here once to report an unreachable host at connect time.
                using (var probe = new TcpClient())
                {
                    await probe.ConnectAsync(host, port).ConfigureAwait(false);
                }
            }
            catch (SocketException e)
            {
                throw new LdapException($"Cannot connect to {host}:{port}: {e.Message}", LdapException.ConnectError, e);
            }

            var connection = new Protocols.LdapConnection(new Protocols.LdapDirectoryIdentifier(host, port))
            {
                AuthType = Protocols.AuthType.Basic
            };
            connection.SessionOptions.ProtocolVersion = 3;
            if (SecureSocketLayer)
            {
                connection.SessionOptions.SecureSocketLayer = true;
                if (_options.CertificateValidationCallback != null)
                {
                    try
                    {
                        connection.SessionOptions.VerifyServerCertificate = (c, certificate) =>
                            _options.CertificateValidationCallback(c, certificate, null,
                                certificate == null ? SslPolicyErrors.RemoteCertificateNotAvailable : SslPolicyErrors.None);
                    }
                    catch (PlatformNotSupportedException)
                    {
                        // Where the protocol client can't take a callback, the system's own
                        // certificate check applies, which also accepts only valid certificates.
                    }
                }
            }

            _connection = connection;
            Connected = true;
        }

        public Task BindAsync(string dn, string password)
        {
            var connection = RequireConnection();
            return Task.Run(() =>
            {
                Bound = false;
                try
                {
                    connection.Bind(new NetworkCredential(dn, password));
                }
                catch (Protocols.LdapException e)
                {
                    throw new LdapException(e.Message, e.ErrorCode, e);
                }
                catch (Protocols.DirectoryOperationException e)
                {
                    throw new LdapException(e.Message, (int)(e.Response?.ResultCode ?? Protocols.ResultCode.Other), e);
                }

                Bound = true;
            });
        }

        public Task<ILdapSearchResults> SearchAsync(string @base, int scope, string filter, string[] attrs, bool typesOnly, LdapSearchConstraints cons)
        {
            var connection = RequireConnection();
            cons ??= new LdapSearchConstraints();
            return Task.Run<ILdapSearchResults>(() =>
            {
                var request = new Protocols.SearchRequest(@base, string.IsNullOrEmpty(filter) ? null : filter, ToSearchScope(scope), attrs)
                {
                    TypesOnly = typesOnly,
                    SizeLimit = cons.MaxResults
                };
                var paged = cons.Controls.OfType<SimplePagedResultsControl>().FirstOrDefault();
                if (paged != null)
                {
                    request.Controls.Add(new Protocols.PageResultRequestControl(paged.Size) { Cookie = paged.Cookie ?? Array.Empty<byte>() });
                }

                connection.SessionOptions.ReferralChasing = cons.ReferralFollowing
                    ? Protocols.ReferralChasingOptions.All
                    : Protocols.ReferralChasingOptions.None;

                Protocols.SearchResponse response;
                LdapException resultError = null;
                try
                {
                    response = (Protocols.SearchResponse)connection.SendRequest(request);
                }
                catch (Protocols.DirectoryOperationException e)
                {
                    // The server answered with an error result (no such base, size limit, ...):
                    // the entries sent before it are read first, then reading raises the error,
                    // as the result arrives after the entries.
                    response = e.Response as Protocols.SearchResponse;
                    resultError = new LdapException(e.Message, (int)(e.Response?.ResultCode ?? Protocols.ResultCode.Other), e);
                }
                catch (Protocols.LdapException e)
                {
                    throw new LdapException(e.Message, e.ErrorCode, e);
                }

                var entries = response == null
                    ? new List<LdapEntry>()
                    : response.Entries.Cast<Protocols.SearchResultEntry>().Select(LdapEntry.From).ToList();
                var controls = response == null
                    ? Array.Empty<LdapControl>()
                    : response.Controls
                        .OfType<Protocols.PageResultResponseControl>()
                        .Select(c => (LdapControl)new SimplePagedResultsControl(c.TotalCount, c.Cookie))
                        .ToArray();
                return new LdapSearchResults(entries, controls, resultError);
            });
        }

        public void Disconnect()
        {
            var connection = _connection;
            _connection = null;
            Connected = false;
            Bound = false;
            connection?.Dispose();
        }

        public void Dispose()
        {
            Disconnect();
        }

        private Protocols.LdapConnection RequireConnection()
        {
            return _connection ?? throw new LdapException("Not connected", LdapException.ConnectError, null);
        }

        private static Protocols.SearchScope ToSearchScope(int scope)
        {
            switch (scope)
            {
                case 0: return Protocols.SearchScope.Base;
                case 1: return Protocols.SearchScope.OneLevel;
                default: return Protocols.SearchScope.Subtree;
            }
        }
    }

    public class LdapConnectionOptions
    {
        internal RemoteCertificateValidationCallback CertificateValidationCallback { get; private set; }

        public LdapConnectionOptions ConfigureRemoteCertificateValidationCallback(RemoteCertificateValidationCallback callback)
        {
            CertificateValidationCallback = callback;
            return this;
        }
    }

    public class LdapSearchConstraints
    {
        internal IReadOnlyList<LdapControl> Controls { get; private set; } = Array.Empty<LdapControl>();

        public bool ReferralFollowing { get; set; }

        /// <summary>
        /// The most entries the server is asked to return; 0 asks for no limit. Unless set, 1000
        /// (callers set 0 to lift it for paged searches).
        /// </summary>
        public int MaxResults { get; set; } = 1000;

        public void SetControls(LdapControl control)
        {
            Controls = control == null ? Array.Empty<LdapControl>() : new[] { control };
        }
    }

    public class LdapException : Exception
    {
        public const int InvalidCredentials = 49;
        public const int ConnectError = 91;

        public LdapException(string message, int resultCode, Exception innerException) : base(message, innerException)
        {
            ResultCode = resultCode;
        }

        public int ResultCode { get; }
    }
}
