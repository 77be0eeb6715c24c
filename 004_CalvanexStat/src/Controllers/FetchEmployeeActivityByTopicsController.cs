/*
 * Serves the POST fetch-by-topics endpoint under api/useractivity. It hands the
 * EmployeeActivityFilter body to the topics repository and returns success and data; on any
 * exception it logs it and returns HTTP 200, with success false and the message.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Stat.Domain.Dtos;
using Calvanex.Stat.Domain.Repositories;

namespace Calvanex.Stat.Controllers;

[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class FetchEmployeeActivityByTopicsController : ControllerBase
{
    private readonly IFetchEmployeeActivityByTopicsRepository _fetchEmployeeActivityByTopicsRepository;
    private readonly Microsoft.Extensions.Logging.ILogger _log;

    public FetchEmployeeActivityByTopicsController(
        IFetchEmployeeActivityByTopicsRepository fetchEmployeeActivityByTopicsRepository,
        Microsoft.Extensions.Logging.ILogger log)
    {
        _fetchEmployeeActivityByTopicsRepository = fetchEmployeeActivityByTopicsRepository;
        _log = log;
    }

    [HttpPost]
    [Route("fetch-by-topics")]
    public async Task<IActionResult> FetchAsync([FromBody] EmployeeActivityFilter filter,
        CancellationToken cancellationToken)
    {
        try
        {
            // The result goes out exactly as the repository produced it, with no null
            // substitution, so data can be null in the JSON.
            var data = await _fetchEmployeeActivityByTopicsRepository.FetchAsync(filter, cancellationToken);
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
