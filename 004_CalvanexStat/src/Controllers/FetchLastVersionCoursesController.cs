/*
 * Serves a GET endpoint with no input that returns the repository's latest-version course list
 * wrapped as success and data. Any exception becomes a logged error and an HTTP 200 reply with
 * success false.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Controllers;

/// <summary>
/// Unlike the other controllers, this class derives from Controller instead of ControllerBase,
/// which adds view support but does not change this JSON action.
/// </summary>
[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class FetchLastVersionCoursesController : Controller
{
    private readonly IFetchLastVersionCoursesRepository _fetchLastVersionCoursesRepository;
    private readonly Microsoft.Extensions.Logging.ILogger _log;

    public FetchLastVersionCoursesController(
        IFetchLastVersionCoursesRepository fetchLastVersionCourses,
        Microsoft.Extensions.Logging.ILogger log)
    {
        _fetchLastVersionCoursesRepository = fetchLastVersionCourses;
        _log = log;
    }

    [HttpGet]
    [Route("fetch-last-version-courses")]
    public async Task<IActionResult> FetchAsync(CancellationToken cancellationToken)
    {
        try
        {
            var data = await _fetchLastVersionCoursesRepository.FetchAsync(cancellationToken);
            return Ok(new
            {
                success = true,
                data
            });
        }
        catch (Exception e)
        {
            _log.LogError($"{e}");
            return Ok(new
            {
                success = false,
                error = e.Message
            });
        }
    }
}
