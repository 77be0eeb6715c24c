/*
 * Wraps another connection-factory factory. Inside an HTTP request, Create returns a per-request
 * factory over the inner one; otherwise it returns the inner factory's own result. DropDatabase
 * always passes straight through.
 */
using System;
using System.Web;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PerHttpRequestConnectionFactoryFactory : IDbConnectionFactoryFactory
    {
        private IDbConnectionFactoryFactory _connectionFactoryFactory;

        public PerHttpRequestConnectionFactoryFactory(IDbConnectionFactoryFactory connectionFactoryFactory)
        {
            if (connectionFactoryFactory == null)
                throw new ArgumentNullException("connectionFactoryFactory");

            _connectionFactoryFactory = connectionFactoryFactory;
        }

        public void DropDatabase()
        {
            _connectionFactoryFactory.DropDatabase();
        }

        public IDbConnectionFactory Create()
        {
            // Only the presence of a request is checked here; the per-request factory itself also
            // checks for the platform MVC application.
            if (HttpContext.Current != null)
                return new PerHttpRequestConnectionFactory(_connectionFactoryFactory);
            else
                return _connectionFactoryFactory.Create();
        }
    }
}
