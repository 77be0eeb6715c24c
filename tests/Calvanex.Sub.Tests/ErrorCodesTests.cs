using System.Net;
using System.Net.Sockets;
using Calvanex.Sub.Domain;
using Xunit;

namespace Calvanex.Sub.Tests;

/// <summary>
/// The error codes that the jobs answer and that drive the queue's fail rule.
/// </summary>
public class ErrorCodesTests
{
    [Fact]
    public void Overloaded_servers_give_1_other_http_failures_2()
    {
        Assert.Equal(1, ErrorCodes.FetchBy(new HttpRequestException("x", null, HttpStatusCode.ServiceUnavailable)));
        Assert.Equal(2, ErrorCodes.FetchBy(new HttpRequestException("x", null, HttpStatusCode.Forbidden)));
    }

    [Fact]
    public void Immediate_stop_codes_are_the_distribution_refusals_and_cancellation()
    {
        Assert.Equal(ErrorCodes.BlacklistBunErrorCode, ErrorCodes.FetchBy(new Domain.Exceptions.YCDistributionServiceBlacklistBunException()));
        Assert.Equal(ErrorCodes.InvalidTimestampErrorCode, ErrorCodes.FetchBy(new Domain.Exceptions.YCDistributionServiceInvalidTimestampException()));
        Assert.Equal(ErrorCodes.Canceled, ErrorCodes.FetchBy(new TaskCanceledException()));
    }
}
