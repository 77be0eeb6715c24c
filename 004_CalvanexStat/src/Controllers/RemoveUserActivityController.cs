/*
 * Exposes a POST endpoint that deletes user activity track records for one node within a time
 * range given as strings.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Calvanex.Stat.Domain.Repositories;
using Calvanex.Stat.Models;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Stat.Controllers;

[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class RemoveUserActivityController : ControllerBase
{
    private readonly IRemoveUserActivityTrackRecordRepository _removeUserActivityTrackRecordRepository;
    private readonly ILogger _log;

    public RemoveUserActivityController(
        IRemoveUserActivityTrackRecordRepository removeUserActivityTrackRecordRepository,
        ILogger log)
    {
        _removeUserActivityTrackRecordRepository = removeUserActivityTrackRecordRepository;
        _log = log;
    }

    [HttpPost]
    [Route("remove")]
    public async Task<IActionResult> RemoveAsync(
        [FromBody] RemoveUserActivityTrackModel model,
        CancellationToken cancellationToken)
    {
        try
        {
            // Both bounds must parse, or the request ends with an error result. Because ||
            // short-circuits, To is not parsed when From fails. Every outcome is HTTP 200, with
            // success or failure carried in the body.
            if (!TryParseExact(model.From, out var from) ||
                !TryParseExact(model.To, out var to))
                return Ok(new Error<bool, string>(
                    false,
                    "Params [From] and [To] must have [yyyy.MM.dd HH:mm] format.")
                );

            await _removeUserActivityTrackRecordRepository.RemoveAsync(from, to, model.NodeId, cancellationToken);
            return Ok(new Result<bool>(true));
        }
        catch (Exception e)
        {
            // The full exception text goes to the log while the client gets only the message; a
            // null body also ends up here, through the null reference on model.
            _log.LogError($"{e}");
            return Ok(new Error<bool, string>(false, e.Message));
        }
    }

    private static bool TryParseExact(string value, out DateTime result)
    {
        // The value must have a four-digit year, two-digit month, day, hour and minute, in 24-hour
        // time with no seconds; a null provider means the current culture is used.
        return DateTime.TryParseExact(value,
            "yyyy.MM.dd HH:mm",
            null,
            DateTimeStyles.None,
            out result);
    }
}
