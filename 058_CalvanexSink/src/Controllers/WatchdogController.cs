using Microsoft.AspNetCore.Mvc;

namespace Calvanex.Sink.Controllers;

/// <summary>
/// WatchdogController.
/// </summary>
[Route("/!/watchdog")]
public class WatchdogController : ControllerBase
{
    /// <summary>
    /// Показ статуса.
    /// </summary>
    [HttpGet]
    public IActionResult Index()
    {
        // Empty 200 response: reaching this action shows the host is serving requests.
        return Ok();
    }
}
