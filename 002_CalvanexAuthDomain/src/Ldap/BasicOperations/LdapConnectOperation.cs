/*
 * Opens the connection to a host and port through the base retry loop. ExecuteAsync connects and
 * reports whether the connection is then connected, and ConnectAsync turns a false result into
 * HostUnavailableException.
 */
using Microsoft.Extensions.Logging;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using System.Threading.Tasks;

namespace Calvanex.Auth.Domain.Ldap.BasicOperations
{
    public class LdapConnectOperation : LdapOperation<bool>
    {
        private readonly string _host;
        private readonly int _port;

        public LdapConnectOperation(LdapConnection ldapConnection, string host, int port) : base(ldapConnection)
        {
            _host = host;
            _port = port;
        }

        public async Task ConnectAsync(int maxRetryCount, ILogger log)
        {
            // Every exception type is retried here, because ThrowExceptionIfCritical is not
            // overridden. Running out of retries or time also ends in HostUnavailableException, so
            // connect failures reach callers as that one type.
            if (await ExecuteAsync(maxRetryCount, log) == false)
            {
                throw new HostUnavailableException(GetErrorLogMessage());
            }
        }

        protected override async Task<bool> ExecuteAsync()
        {
            await _ldapConnection.ConnectAsync(_host, _port);

            return _ldapConnection.Connected;
        }

        protected override string GetErrorLogMessage()
        {
            return $"Cannot connect to host [{_host}], post [{_port}]";
        }
    }
}
