/*
 * Maps an exception to an integer error code: transient network and gateway failures give 1, other
 * network failures give 2, the listed domain exceptions get fixed codes 3 to 11, and anything else
 * gives -1. Cases are tried top to bottom, so the first matching type wins.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Calvanex.Sub.Domain.Exceptions;

namespace Calvanex.Sub.Domain
{
    public static class ErrorCodes
    {
        public const int BlacklistBunErrorCode = 9;
        public const int InvalidTimestampErrorCode = 10;
        public const int Canceled = 11;

        public static int FetchBy(Exception ex)
        {
            switch (ex)
            {
                case HttpRequestException httpRequestException:
                    // StatusCode is null when no response arrived, so such errors fall through to
                    // the inner-exception check. For example, status 503 gives 1, and status 404
                    // with no inner exception gives 2.
                    if (httpRequestException.StatusCode is HttpStatusCode.BadGateway or HttpStatusCode.ServiceUnavailable
                        or HttpStatusCode.GatewayTimeout)
                    {
                        return 1;
                    }

                    return httpRequestException.InnerException is not SocketException {
                        ErrorCode: 
                            10061 or 10060 or 101
                    }
                        ? 2
                        : 1;
                case SocketException socketException: 
                    // Uses the same socket codes as the HTTP case, so a bare SocketException and
                    // one wrapped in HttpRequestException get the same code.
                    return socketException.ErrorCode is 10061 or 10060 or 101
                        ? 1
                        : 2;

                case InvalidRequestDataException _: 
                    return 3;
                case CoursesUpdateAlreadyStartedException _:
                    return 4;
                case CanNotDeserializeException _:
                    return 5;
                case YCDistributionServiceException _:
                    return 6;
                case CoursesLimitOverflowException _:
                    return 7;
                case ArchiveContentsWrongException _:
                    return 8;
                case YCDistributionServiceBlacklistBunException _:
                    return BlacklistBunErrorCode;
                case YCDistributionServiceInvalidTimestampException _:
                    return InvalidTimestampErrorCode;
                case OperationCanceledException _:
                    return Canceled;
                default:
                    return -1;
            }
        }
    }
}
