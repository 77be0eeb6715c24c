/*
 * Answers GET /!/watchdog with an empty 200, showing that the application responds.
 */
using Microsoft.AspNetCore.Mvc;

namespace Calvanex.Stat.Controllers;

[Route("/!/watchdog")]
public class WatchdogController : ControllerBase
{
    [HttpGet]
    public IActionResult Index()
    {
        return Ok();
    }
}
