/*
 * Sends every call of the base client through one service proxy. The proxy is created on first use
 * per instance and is disposed when the current web request ends.
 */
using JALNOTIX.Core.Services;
using JALNOTIX.Core.Web.Mvc;
using System;

namespace Calvanex.Core.Cluster.Local
{
    public class WebLocalNodeControllerServiceClient : DefaultLocalNodeControllerServiceClient
    {
        private readonly string _endpoint;
        private readonly Lazy<ILocalNodeControllerService> _realService;

        public WebLocalNodeControllerServiceClient(string endpoint)
            : base(endpoint)
        {
            _endpoint = endpoint;
            _realService = new Lazy<ILocalNodeControllerService>(CreateService);
        }

        /// <summary>
        /// Registers the ServiceClient with DisposeAtEndRequest, so the proxy lives only as long as
        /// the request.
        /// </summary>
        private ILocalNodeControllerService CreateService()
        {
            var service = new ServiceClient<ILocalNodeControllerService>(_endpoint);
            PlatformMvcApplication.DisposeAtEndRequest(service);
            return service.Service;
        }

        protected override TResult Do<TResult>(Func<ILocalNodeControllerService, TResult> action)
        {
            return action(_realService.Value);
        }
    }
}
