/*
 * Builds LdapAccessor objects on top of LDAP connections that are bound with a scheme's service
 * login. For the ExamOrPreparation scope it can reuse connections from a static bag that every
 * instance of this factory shares. MakeAsync takes a pooled LimitedLdapConnection when one exists,
 * then either rebinds it or discards it and opens a new one. Reuse wraps a connection with its
 * scheme and the configured watch and max-live intervals and puts it back in the bag. Each
 * accessor is given this factory, so it can hand its connection back through Reuse.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;
using Novell.Directory.Ldap;
using Calvanex.Auth.Domain.Ldap.BasicOperations;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Factories;
using Microsoft.Extensions.Logging;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Factories;

public class DefaultLdapAccessorFactory : ILdapAccessorFactory
{
    /// <summary>
    /// Static, so all factory instances share one thread-safe, unordered pool; TryTake may return
    /// any pooled connection, not the most recent one.
    /// </summary>
    static readonly ConcurrentBag<LimitedLdapConnection> _connections = new();

    public DefaultLdapAccessorFactory(
        ILdapEntryAttributesFactory ldapEntryAttributes,
        IAuthConfiguration configuration,
        ILogger log)
    {
        _ldapEntryAttributes = ldapEntryAttributes;

        _configuration = configuration;
        _log = log;
    }

    public async Task<LdapAccessor> MakeAsync(LdapAuthScheme schema, bool useConnectionPool = true)
    {
        LdapConnection connection;

        // Pooling is used only when the caller allows it and the scheme is for ExamOrPreparation;
        // every other case opens and binds a new connection.
        if (useConnectionPool
            && schema.Scope == CalvanexScope.ExamOrPreparation
            && _connections.TryTake(out LimitedLdapConnection? limitedLdapConnection))
        {
            connection = limitedLdapConnection.GetConnection();
            // The wrapper's watchdog is disposed once the connection leaves the bag, because the
            // connection is now in active use again.
            limitedLdapConnection.DisposeLimitedLiveWatchdog();

            LdapAuthScheme sameScheme = limitedLdapConnection.LdapAuthScheme;

            // A connection that has dropped, or that was opened for a scheme IsSameAs does not
            // match, is disposed and replaced rather than rebound.
            if (!connection.Connected || !sameScheme.IsSameAs(schema))
            {
                DisposeConnection(connection);
                connection = await ConnectAndBindAsync(schema, _configuration.MaxRetryCount, _log);
            }
            else
            {
                try
                {
                    await BindExistingConnectionAsync(connection, schema, _configuration.MaxRetryCount, _log);
                }
                catch (Exception)
                {
                    // If the rebind fails, the connection goes back into the pool before the
                    // exception propagates, so a failed bind does not cost a pooled connection.
                    Reuse(connection, schema);
                    throw;
                }
            }
        }
        else
        {
            connection = await ConnectAndBindAsync(schema, _configuration.MaxRetryCount, _log);
        }

        return new LdapAccessor(connection, schema, _configuration, _ldapEntryAttributes, this, _log);
    }

    public void Reuse(LdapConnection connection, LdapAuthScheme scheme)
    {
        _connections.Add(new LimitedLdapConnection(
            connection, 
            scheme, 
            _configuration.WatchInterval, 
            _configuration.MaxLiveInterval));
    }

    /// <summary>
    /// Connects and then binds with the scheme's login and decrypted password, and each step
    /// retries up to maxRetryCount times; on any failure the new connection is disposed before
    /// rethrowing.
    /// </summary>
    private static async Task<LdapConnection> ConnectAndBindAsync(
        LdapAuthScheme scheme,
        int maxRetryCount,
        ILogger log)
    {
        var connectOptions = new LdapConnectionOptions();
        var connection = new LdapConnection(connectOptions);

        if (scheme.UseSsl)
        {
            // With SSL, a server certificate is accepted only when .NET reports no policy errors
            // at all.
            connectOptions.ConfigureRemoteCertificateValidationCallback(new RemoteCertificateValidationCallback(
                (sender, certificate, chain, errors) => errors == SslPolicyErrors.None));

            connection.SecureSocketLayer = true;
        }

        try
        {
            var connectOperation = new LdapConnectOperation(connection, scheme.ServerName, scheme.ServerPort);
            await connectOperation.ConnectAsync(maxRetryCount, log);

            var bindOperation = new LdapBindAuthSchemeOperation(connection, scheme.Login, scheme.FetchDecryptedPassword());
            await bindOperation.BindAsync(maxRetryCount, log);
        }
        catch (Exception)
        {
            DisposeConnection(connection);
            throw;
        }

        return connection;
    }

    private static Task BindExistingConnectionAsync(LdapConnection connection, LdapAuthScheme scheme,
        int maxRetryCount, ILogger log)
    {
        var bindOperation = new LdapBindAuthSchemeOperation(connection, scheme.Login, scheme.FetchDecryptedPassword());

        return bindOperation.BindAsync(maxRetryCount, log);
    }

    /// <summary>
    /// Errors from Dispose are swallowed so that cleanup inside a catch block cannot replace the
    /// exception that is being rethrown.
    /// </summary>
    private static void DisposeConnection(LdapConnection connection)
    {
        try
        {
            connection.Dispose();
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private readonly ILdapEntryAttributesFactory _ldapEntryAttributes;

    private readonly IAuthConfiguration _configuration;
    private readonly ILogger _log;
}
