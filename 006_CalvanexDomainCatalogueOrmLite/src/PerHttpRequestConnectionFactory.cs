/*
 * Hands out OrmLite connections through one shared factory per HTTP request inside the platform's
 * MVC application, and uses a fresh factory outside it. The first call in a request builds the
 * factory and registers the raw connection to be disposed at request end. It then caches the
 * factory in HttpContext.Items, so later calls in the same request reuse it.
 */
using System;
using System.Data;
using System.Web;
using JALNOTIX.Core.Web.Mvc;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    /// <summary>
    /// Фабрика, возвращающее DbConnection объекта привязанного к текущему HTTP запросу
    /// Все последующие подключения возвращаются к этому DbConnection объекту. 
    /// </summary>
    public class PerHttpRequestConnectionFactory : IDbConnectionFactory
    {
        /// <summary>
        /// The lock is static, so it serializes first-time setup across all requests and instances.
        /// </summary>
        private static readonly object _lock = new object();
        const string HttpContextFactoryKey = "@PerHttpRequestConnectionFactoryFactory";

        private IDbConnectionFactoryFactory _connectionFactoryFactory;

        public PerHttpRequestConnectionFactory(IDbConnectionFactoryFactory connectionFactoryFactory)
        {
            if (connectionFactoryFactory == null)
                throw new ArgumentNullException("connectionFactory");

            _connectionFactoryFactory = connectionFactoryFactory;
        }

        public IDbConnection CreateDbConnection()
        {
            // With no request, or outside PlatformMvcApplication, each call gets a new factory and
            // a new connection.
            if (HttpContext.Current == null || !(HttpContext.Current.ApplicationInstance is PlatformMvcApplication))
                return _connectionFactoryFactory.Create().CreateDbConnection();

            var factory = HttpContext.Current.Items[HttpContextFactoryKey] as OrmLiteConnectionFactory;
            if (factory != null)
                return factory.CreateDbConnection();
            // This is a double check: the cache is read again under the lock in case another
            // caller filled it in the meantime.
            lock (_lock)
            {
                factory = HttpContext.Current.Items[HttpContextFactoryKey] as OrmLiteConnectionFactory;
                if (factory != null)
                    return factory.CreateDbConnection();
                factory = (OrmLiteConnectionFactory)_connectionFactoryFactory.Create();
                // Auto-dispose is turned off so the cached factory can keep handing back the
                // connection that request end will dispose.
                factory.AutoDisposeConnection = false;
                var connection = (OrmLiteConnection) factory.CreateDbConnection();

                // If the application does not take over disposal, the raw connection is returned
                // and no factory is cached, so the next call repeats the setup.
                if (PlatformMvcApplication.DisposeAtEndRequest(connection.DbConnection))
                    HttpContext.Current.Items[HttpContextFactoryKey] = factory;
                else
                    return connection.DbConnection;

                return connection;
            }
        }

        public IDbConnection OpenDbConnection()
        {
            var db = CreateDbConnection();
            db.Open();
            return db;
        }
    }
}
