/*
 * Exposes one POST endpoint that returns demo mouse-movement heatmap data for a source, window
 * size and node. The body's fields go straight to the repository, and any failure still comes back
 * as HTTP 200, with success false and the exception message.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;
using Calvanex.Stat.Models;

namespace Calvanex.Stat.Controllers;

[Route("api/heatmaps")]
[AllowOnlyLocalRequests]
public class DemoMouseMovementsHeatmapsBySourceController : ControllerBase
{
    private readonly IDemoMouseMovementsHeatmapsBySourceRepository _repository;
    private readonly Microsoft.Extensions.Logging.ILogger _log;

    public DemoMouseMovementsHeatmapsBySourceController(
        IDemoMouseMovementsHeatmapsBySourceRepository repository,
        Microsoft.Extensions.Logging.ILogger log)
    {
        _repository = repository;
        _log = log;
    }

    [HttpPost]
    [Route("demo-mouse-movements-by-source")]
    public async Task<IActionResult> FetchAsync(
        [FromBody] DemoMouseMovementsHeatmapsBySourceModel bySourceModel,
        CancellationToken cancellationToken)
    {
        try
        {
            // Casting the int Source to UserActivitySource does not check that it names a defined
            // member, so any number passes through.
            var result = await _repository.FetchAsync((UserActivitySource)bySourceModel.Source,
                bySourceModel.WindowsHeight,
                bySourceModel.WindowsWidth,
                bySourceModel.NodeId,
                cancellationToken);

            // A null result becomes an empty list, so data is never null when success is true.
            return Ok(new
            {
                success = true,
                data = result?.MouseMovements ?? new List<int[]>()
            });
        }
        catch (Exception e)
        {
            // The full exception text goes only to the log; the caller sees only Message.
            _log.LogError($"{e}");
            return Ok(new
            {
                success = false,
                error = e.Message
            });
        }
    }
}
