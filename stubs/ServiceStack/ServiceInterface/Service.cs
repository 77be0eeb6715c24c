// Stand-in for the ServiceStack v3 service base, written for this back end from its callers
// (061 services, 027 ServiceBase): the host (WebHost/AppHostBase.cs) creates one instance per
// request and sets RequestContext before it calls the service's Get/Post/Put/Delete/Any method.
using System;
using ServiceStack.ServiceHost;

namespace ServiceStack.ServiceInterface
{
    public class Service
    {
        public IRequestContext RequestContext { get; set; }
    }

    /// <summary>Sets a header of the response of the service method it marks.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
    public class AddHeaderAttribute : Attribute
    {
        public string ContentType { get; set; }
    }
}

namespace ServiceStack.ServiceHost
{
    /// <summary>What a service may read about the request it serves.</summary>
    public interface IRequestContext
    {
        string IpAddress { get; }
    }
}
