/*
 * Accepts a POST of client activity data and turns it into a UserActivityTrackRecord stamped with
 * the server's local and UTC time. It then stores the record through the add repository.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Calvanex.Stat.Domain.Entities;
using Calvanex.Stat.Domain.Repositories;
using Calvanex.Stat.Models;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Stat.Controllers;

[Route("api/useractivity")]
[AllowOnlyLocalRequests]
public class TrackUserActivityController : ControllerBase
{
    private readonly IAddUserActivityTrackRecordRepository _addUserActivityTrackRecordRepository;
    private readonly ILogger _log;

    public TrackUserActivityController(
        IAddUserActivityTrackRecordRepository addUserActivityTrackRecordRepository,
        ILogger log)
    {
        _addUserActivityTrackRecordRepository = addUserActivityTrackRecordRepository;
        _log = log;
    }

    [HttpPost]
    [Route("track")]
    public async Task<IActionResult> TrackAsync(
        [FromBody] TrackUserActivityTrackModel model,
        CancellationToken cancellationToken)
    {
        try
        {
            // DateTime.Parse uses the current culture and throws on a null or unparseable client
            // time. That exception, like any from the repository, is caught below and returned as
            // an error body with HTTP 200.
            var record = new UserActivityTrackRecord
            {
                Timestamp = DateTime.Now,
                UtcTimestamp = DateTime.UtcNow,
                ClientId = model.ClientId,
                ClientVersion = model.ClientVersion,
                NodeId = model.NodeId,
                ClientStartTime = DateTime.Parse(model.ClientStartTime),
                ClientCurrentTime = DateTime.Parse(model.ClientCurrentTime),
                Provider = model.Provider.ToString(),
                Source = (UserActivitySource) model.Source,
                Payload = model.Payload,
                ExtendedPayload = model.ExtendedPayload
            };

            await _addUserActivityTrackRecordRepository.AddAsync(record, cancellationToken);
            return Ok(new Result<bool>(true));
        }
        catch (Exception e)
        {
            // The full exception goes to the log, while the response carries only its message.
            _log.LogError($"{e}");
            return Ok(new Error<bool, string>(false, e.Message));
        }
    }
}
