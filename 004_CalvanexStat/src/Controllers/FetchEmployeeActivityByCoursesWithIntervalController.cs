/*
 * Serves one POST endpoint that passes an EmployeeActivityByCoursesWithIntervalFilter to its
 * repository and wraps the result as success and data. Any exception is logged in full and
 * returned as HTTP 200, with success false and the exception's message.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Controllers;

[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class FetchEmployeeActivityByCoursesWithIntervalController : ControllerBase
{
    private readonly IFetchEmployeeActivityByCoursesWithIntervalRepository _fetchEmployeeActivityByCoursesWithIntervalRepository;
    private readonly Microsoft.Extensions.Logging.ILogger _log;

    public FetchEmployeeActivityByCoursesWithIntervalController(
        IFetchEmployeeActivityByCoursesWithIntervalRepository fetchEmployeeActivityByCoursesWithIntervalRepository,
        Microsoft.Extensions.Logging.ILogger log)
    {
        _fetchEmployeeActivityByCoursesWithIntervalRepository = fetchEmployeeActivityByCoursesWithIntervalRepository;
        _log = log;
    }

    [HttpPost]
    [Route("fetch-by-courses-with-interval")]
    public async Task<IActionResult> FetchAsync([FromBody] EmployeeActivityByCoursesWithIntervalFilter filter,
        CancellationToken cancellationToken)
    {
        try
        {
            // ASP.NET Core signals the bound CancellationToken when the client aborts the request,
            // so the repository can stop early.
            var data = await _fetchEmployeeActivityByCoursesWithIntervalRepository.FetchAsync(filter, cancellationToken);
            return Ok(new
            {
                success = true,
                data
            });
        }
        catch (Exception e)
        {
            // Interpolating e logs its ToString(), which includes the stack trace and inner
            // exceptions.
            _log.LogError($"{e}");
            return Ok(new
            {
                success = false,
                error = e.Message
            });
        }
    }
}
