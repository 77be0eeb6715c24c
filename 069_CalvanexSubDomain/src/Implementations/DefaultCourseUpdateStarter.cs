/*
 * Sends a courses-update request to a remote distribution service and stores the service's answer
 * on the queue item. StartAsync has the request factory turn the item's serialized request into an
 * encoded payload and posts it as the form field "request" to the configured URL. It then sorts
 * the reply by status and body: two known 403 and 400 texts become dedicated exceptions, a 202
 * with a body is read as an already-existing request, and any other non-2xx status throws. A
 * successful body is parsed into the private DTO classes below and converted into the item's
 * Response.
 */
using Newtonsoft.Json;
using Calvanex.Sub.Domain.Entities;
using Calvanex.Sub.Domain.Exceptions;
using System.Net.Http;

namespace Calvanex.Sub.Domain.Implementations;

public class DefaultCourseUpdateStarter : ICourseUpdateStarter
{
    private readonly ICoursesUpdateRequestFactory _coursesUpdateRequestFactory;
    private readonly ISubConfiguration _configuration;
    private readonly IHttpClientFactory _httpClientFactory;

    public DefaultCourseUpdateStarter(
        ICoursesUpdateRequestFactory coursesUpdateRequestFactory,
        ISubConfiguration configuration,
        IHttpClientFactory httpClientFactory)
    {
        _coursesUpdateRequestFactory = coursesUpdateRequestFactory;
        _configuration = configuration;
        _httpClientFactory = httpClientFactory;
    }

    /// <summary>
    /// On normal return, coursesUpdateQueueItem.Response has been set, either from the 202 path or
    /// from the success path; every other outcome throws.
    /// </summary>
    public async Task StartAsync(CoursesUpdateQueueItem coursesUpdateQueueItem, CancellationToken cancellationToken)
    {
        var serialized = await _coursesUpdateRequestFactory
            .MakeAsync(coursesUpdateQueueItem.Request, cancellationToken)
            .ConfigureAwait(false);

        using var client = _httpClientFactory.CreateClient(_configuration.HttpClientName);
        var url = _configuration.CoursesDownloadRequestUrl;
        using var response = await client
            .PostAsync(url, MakeFormContent(serialized), cancellationToken)
            .ConfigureAwait(false);
        var responseContent = await response.Content
            .ReadAsStringAsync(cancellationToken)
            .ConfigureAwait(false);

        // These text checks run before EnsureSuccessStatusCode so that the two known rejections
        // raise domain exceptions instead of a generic HttpRequestException.
        if (response.StatusCode == System.Net.HttpStatusCode.Forbidden &&
            responseContent.Contains("The user is in the blocked list"))
            throw new YCDistributionServiceBlacklistBunException();

        if (response.StatusCode == System.Net.HttpStatusCode.BadRequest &&
            responseContent.Contains("The time for the request has not yet arrived"))
            throw new YCDistributionServiceInvalidTimestampException();

        // A 202 with a non-blank body means the server already holds this request, and its first
        // result's RequestId is reused; a blank 202 body skips this block and continues down the
        // normal success path.
        if (response.StatusCode == System.Net.HttpStatusCode.Accepted &&
            !string.IsNullOrWhiteSpace(responseContent))
        {
            var responseIfRequestAlreadyExist = MakeResponseIfRequestAlreadyExist(
                coursesUpdateQueueItem.Request, responseContent);

            if (responseIfRequestAlreadyExist == null)
                throw new YCDistributionServiceException(responseContent);

            coursesUpdateQueueItem.Response = responseIfRequestAlreadyExist;
            return;
        }

        // Any non-2xx status that matched none of the cases above throws HttpRequestException
        // here.
        response.EnsureSuccessStatusCode();

        var courseDownloadRequestResponse = DeserializeCourseDownloadRequestResponse(responseContent);

        // Unparseable JSON (null) and an empty Results array both throw with the raw body, which
        // guarantees the Results[0] indexing in ToCourseDownloadRequestResponse.
        if (courseDownloadRequestResponse?.Results == null || courseDownloadRequestResponse.Results.Length == 0)
            throw new CanNotDeserializeException(responseContent);

        coursesUpdateQueueItem.Response = courseDownloadRequestResponse.ToCourseDownloadRequestResponse();
        // The conversion does not set Timestamp, so the receipt time is stamped here.
        coursesUpdateQueueItem.Response.Timestamp = DateTime.UtcNow;
    }

    private static FormUrlEncodedContent MakeFormContent(string request)
        => new(new List<KeyValuePair<string, string>>
        {
            new("request", request)
        });

    /// <summary>
    /// Receives the plain serialized request (coursesUpdateQueueItem.Request), not the encrypted
    /// payload, so ClientId can be read from it. Any failure, including malformed JSON, yields
    /// null, and the caller then throws with the raw body.
    /// </summary>
    private static CourseDownloadRequestResponse? MakeResponseIfRequestAlreadyExist(
        string serialized,
        string responseContent)
    {
        try
        {
            var responseData =
                JsonConvert.DeserializeObject<CourseDownloadRequestServerResponse>(responseContent);

            if (responseData == null)
                return null;

            if (responseData.Results == null || responseData.Results.Count() == 0)
                return null;

            var requestId = responseData.Results.First().RequestId;
            if (string.IsNullOrWhiteSpace(requestId))
                return null;

            // The anonymous object is only a shape telling the deserializer to read a single
            // ClientId string from the request JSON.
            var payload = new { ClientId = "" };
            var request = JsonConvert.DeserializeAnonymousType(serialized, payload);
            return new CourseDownloadRequestResponse
            {
                ClientId = request?.ClientId,
                RequestId = requestId,
                Timestamp = DateTime.UtcNow
            };
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null on malformed JSON instead of throwing, so StartAsync reports every parse
    /// failure as CanNotDeserializeException.
    /// </summary>
    private static CourseDownloadRequestServerResponse? DeserializeCourseDownloadRequestResponse(string responseContent)
    {
        try
        {
            return JsonConvert.DeserializeObject<CourseDownloadRequestServerResponse>(responseContent);
        }
        catch
        {
            return null;
        }
    }

    private class CourseDownloadRequestResponseResult
    {
        public string? RequestId { get; set; }
        public long? EstimatedSize { get; set; }
        public long? EstimatedTime { get; set; }
    }

    /// <summary>
    /// Mirrors the server's JSON reply; only the first element of Results is used.
    /// </summary>
    private class CourseDownloadRequestServerResponse
    {
        public string? ClientId { get; set; }
        public CourseDownloadRequestResponseResult[]? Results { get; set; }

        public CourseDownloadRequestResponse ToCourseDownloadRequestResponse()
        {
            return new CourseDownloadRequestResponse
            {
                ClientId = ClientId,
                RequestId = Results![0].RequestId,
                EstimatedSize = Results[0].EstimatedSize,
                EstimatedTime = Results[0].EstimatedTime
            };
        }
    }
}
