/*
 * Serves two POST endpoints that take the same EmployeeActivityFilter body and hand it to
 * different repositories: one returns activity per course, the other aggregated activity per
 * course. Both wrap the repository result in an object with success and data. On any exception
 * they log it and still answer HTTP 200, with success false and the exception message.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Repositories;


namespace Calvanex.Stat.Controllers;

[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class FetchEmployeeActivityByCoursesController : ControllerBase
{
    /// <summary>
    /// Backs fetch-by-courses.
    /// </summary>
    private readonly IFetchEmployeeActivityByCoursesRepository _fetchEmployeeActivityByCoursesRepository;
    /// <summary>
    /// Backs fetch-aggregated-by-courses.
    /// </summary>
    private readonly IFetchEmployeeAggregatedActivityByCoursesRepository _fetchEmployeeAggregatedActivityByCoursesRepository;
    private readonly Microsoft.Extensions.Logging.ILogger _log;

    public FetchEmployeeActivityByCoursesController(
        IFetchEmployeeActivityByCoursesRepository fetchEmployeeActivityByCoursesRepository,
        IFetchEmployeeAggregatedActivityByCoursesRepository fetchEmployeeAggregatedActivityByCoursesRepository,
        Microsoft.Extensions.Logging.ILogger log)
    {
        _fetchEmployeeActivityByCoursesRepository = fetchEmployeeActivityByCoursesRepository;
        _fetchEmployeeAggregatedActivityByCoursesRepository = fetchEmployeeAggregatedActivityByCoursesRepository;
        _log = log;
    }

    [HttpPost]
    [Route("fetch-by-courses")]
    public async Task<IActionResult> FetchAsync([FromBody] EmployeeActivityFilter filter,
        CancellationToken cancellationToken)
    {
        try
        {
            // This class has no [ApiController], so a missing body is not rejected automatically
            // and filter may reach the repository as null.
            var data = await _fetchEmployeeActivityByCoursesRepository.FetchAsync(filter, cancellationToken);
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
    
    [HttpPost]
    [Route("fetch-aggregated-by-courses")]
    public async Task<IActionResult> FetchAggregatedAsync([FromBody] EmployeeActivityFilter filter,
        CancellationToken cancellationToken)
    {
        try
        {
            // The only difference from FetchAsync is the repository, so both endpoints share the
            // same reply and error shape.
            var data = await _fetchEmployeeAggregatedActivityByCoursesRepository.FetchAsync(filter, cancellationToken);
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
