using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Xunit;

namespace Calvanex.Stat.Tests;

/// <summary>
/// The filter on every activity controller: callers from other addresses get 406 (checked on the
/// attribute itself, since the service listens on loopback only).
/// </summary>
public class AllowOnlyLocalRequestsTests
{
    [Theory]
    [InlineData("10.1.2.3", 406)]
    [InlineData("127.0.0.1", null)]
    public void Only_loopback_callers_reach_the_action(string address, int? status)
    {
        var httpContext = new DefaultHttpContext();
        httpContext.Connection.RemoteIpAddress = IPAddress.Parse(address);
        var context = new ActionExecutingContext(
            new ActionContext(httpContext, new RouteData(), new ActionDescriptor()),
            new List<IFilterMetadata>(), new Dictionary<string, object?>(), controller: null!);

        new AllowOnlyLocalRequestsAttribute().OnActionExecuting(context);

        Assert.Equal(status, (context.Result as StatusCodeResult)?.StatusCode);
    }
}
