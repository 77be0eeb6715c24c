/*
 * Exceptions for distribution service replies: a blocked-user case and a too-early-request case,
 * both with fixed messages, and a general one that takes any message.
 */
namespace Calvanex.Sub.Domain.Exceptions;

public class YCDistributionServiceBlacklistBunException : Exception
{
    public YCDistributionServiceBlacklistBunException() : base("The user is in the blocked list.")
    {
    }
}

public class YCDistributionServiceInvalidTimestampException : Exception
{
    public YCDistributionServiceInvalidTimestampException() : base("The time for the request has not yet arrived")
    {
    }
}

public class YCDistributionServiceException : Exception
{
    public YCDistributionServiceException(string message) : base(message)
    {
    }
}
