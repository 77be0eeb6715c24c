/*
 * Wraps the Calvanex.Sub subscription service: each public method posts to one endpoint and
 * returns the deserialized response, some with a request carrying this installation's client id
 * and version. A null response means the service could not be reached; like any exception, it is
 * logged and turned into null, so callers must handle null. A nonzero Error code is only logged,
 * and the response is still returned, so the caller has to inspect Error and Message. The two
 * private helpers recompute client id and version on every call.
 */
using System;
using Calvanex.Core;
using Calvanex.Core.Web;

using JALNOTIX.Core;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Security;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class DefaultSubscriptionService : ISubscriptionService
    {
        private static readonly log4net.ILog _log = Log.CreateLogger("subscription");

        public SubscriptionResponse UpdateCatalogViaInternet()
        {
            try
            {
                // Posted without a request object; the endpoint alone selects the operation.
                var response = CalvanexHttpRequest.Post<SubscriptionResponse>(CalvanexPaths.CalvanexCatalogUpdateViaInternetUri);

                if (response == null)
                {
                    return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while updating catalog via internet: Calvanex.Sub service is unavailable.");
                }
                // Error 0 means success; any other value is logged, but the response is returned
                // unchanged so the caller still sees the code and message.
                if (response.Error != 0)
                {
                    _log.Error($@"Unexpected error occurred while updating catalog via internet: [{response.Error}], {response.Message}.");
                }

                return response;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while updating catalog via internet: {ex}.");
            }
        }

        public SubscriptionResponse StartUpdateCoursesViaInternet(string[] courses, Guid seed, string userLogin)
        {
            try
            {
                // Seed goes out in the default Guid text form of 32 hex digits with hyphens, and
                // userLogin is passed unchanged in UserLoginRequestUpdate.
                var request = new CoursesUpdateRequestViaInternetRequest
                {
                    ClientId = FetchClientId(),
                    ClientVersion = FetchClientVersion(),
                    Courses = courses,
                    Seed = seed.ToString(),
                    UserLoginRequestUpdate = userLogin
                };

                var response = CalvanexHttpRequest.PostJson<CoursesUpdateRequestViaInternetRequest, SubscriptionResponse>(CalvanexPaths.CalvanexCoursesStartUpdateViaInternet, request);

                if (response == null)
                {
                    return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while start updating courses via internet: Calvanex.Sub service is unavailable.");
                }
                if (response.Error != 0)
                {
                    _log.Error($@"Unexpected error occurred while start updating courses via internet: [{response.Error}], {response.Message}.");
                }

                return response;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while start updating courses via internet: {ex}.");
            }
        }

        /// <summary>
        /// Builds the same kind of request as StartUpdateCoursesViaInternet but without seed or
        /// login, sends it to a different endpoint, and returns only the Request text of the
        /// response.
        /// </summary>
        public string MakeUpdateCoursesRequest(string[] courses)
        {
            try
            {
                var request = new CoursesUpdateRequestViaInternetRequest
                {
                    ClientId = FetchClientId(),
                    ClientVersion = FetchClientVersion(),
                    Courses = courses
                };

                var response = CalvanexHttpRequest.PostJson<CoursesUpdateRequestViaInternetRequest, SubscriptionResponse>(CalvanexPaths.CalvanexCoursesMakeUpdateRequest, request);

                if (response == null)
                {
                    return LogAndReturnNull<string>($"Unexpected error occurred while make courses request: Calvanex.Sub service is unavailable.");
                }
                if (response.Error != 0)
                {
                    _log.Error($@"Unexpected error occurred while make courses request: [{response.Error}], {response.Message}.");
                }
                // A blank or whitespace-only Request counts as failure and yields null even when
                // Error was 0, while a nonblank Request is returned even when Error was nonzero.
                if (string.IsNullOrWhiteSpace(response.Request))
                {
                    return LogAndReturnNull<string>($"Unexpected error occurred while make courses request: request is empty");
                }

                return response.Request;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<string>($"Unexpected error occurred while make courses request: {ex}.");
            }
        }

        public SubscriptionResponse StartUpdateCoursesViaZipArchive(string zipArchiveFilePath, Guid seed)
        {
            try
            {
                // Read once and reused, so ClientId and ZipPasswordSalt always hold the same
                // string.
                var clientId = FetchClientId();

                var request = new CoursesUpdateRequestViaZipArchiveRequest
                {
                    ClientId = clientId,
                    ZipPasswordSalt = clientId,
                    ZipFilePath = zipArchiveFilePath,
                    Seed = seed.ToString()
                };

                var response = CalvanexHttpRequest.PostJson<CoursesUpdateRequestViaZipArchiveRequest, SubscriptionResponse>(CalvanexPaths.CalvanexCoursesStartUpdateViaZipArchive, request);

                if (response == null)
                {
                    return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while start updating courses via zip archive: Calvanex.Sub service is unavailable.");
                }
                if (response.Error != 0)
                {
                    _log.Error($@"Unexpected error occurred while start updating courses via zip archive: [{response.Error}], {response.Message}.");
                }

                return response;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while start updating courses via zip archive: {ex}.");
            }
        }

        /// <summary>
        /// Only a null response counts as failure here; the response is returned without any error
        /// field being checked.
        /// </summary>
        public LaunchedOperationsResponse CheckLaunchedOperations()
        {
            try
            {
                var response = CalvanexHttpRequest.Post<LaunchedOperationsResponse>(CalvanexPaths.CalvanexCheckLaunchedOperations);

                if (response == null)
                {
                    return LogAndReturnNull<LaunchedOperationsResponse>($"Unexpected error occurred while updating catalog via internet: Calvanex.Sub service is unavailable.");
                }

                return response;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<LaunchedOperationsResponse>($"Unexpected error occurred while updating catalog via internet: {ex}.");
            }
        }

        public SubscriptionResponse CancelOperation()
        {
            try
            {
                // As in CheckLaunchedOperations, the Error field of the returned
                // SubscriptionResponse is not inspected; only null is treated as failure.
                var response = CalvanexHttpRequest.Post<SubscriptionResponse>(CalvanexPaths.CalvanexCancelOperationUri);

                if (response == null)
                {
                    return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while cancelling operation: Calvanex.Sub service is unavailable.");
                }

                return response;
            }
            catch (Exception ex)
            {
                return LogAndReturnNull<SubscriptionResponse>($"Unexpected error occurred while cancelling operation: {ex}.");
            }
        }

        # region Internals

        /// <summary>
        /// The class constraint lets this helper return null for any reference type, so each method
        /// can log and produce its null failure result in one return statement.
        /// </summary>
        private static T LogAndReturnNull<T>(string error) where T : class
        {
            _log.Error(error);

            return null;
        }

        /// <summary>
        /// Called inside each caller's try block, so a failure while reading the id ends as a
        /// logged null result rather than an exception.
        /// </summary>
        private static string FetchClientId()
        {
            // Builds a fresh provider for "Calvanex" on every call and reads its distribution id
            // bytes; nothing is cached.
            var distributionIdBytes = new FileSystemDistributionInfoProvider("Calvanex")
                .Get()
                .GetDistributionIdBytes();

            // BitConverter.ToString joins bytes as uppercase hex pairs separated by hyphens.
            // Removing the hyphens and lowercasing turns the bytes 0x0A, 0x1B into "0a1b", two
            // characters per byte.
            return BitConverter
                .ToString(distributionIdBytes)
                .Replace("-", "")
                .ToLower();
        }

        /// <summary>
        /// Returns null when the executing module is not a CalvanexModule, and ClientVersion is then
        /// sent as null.
        /// </summary>
        private static string FetchClientVersion()
        {
            var CurrentModule = PContext.ExecutingModule as CalvanexModule;
            return CurrentModule?.Context.Assembly.GetName().Version.ToString();
        }

        # endregion
    }
}
