/*
 * A liveness probe: GET /!/watchdog answers 200 OK with an empty body.
 */
using Microsoft.AspNetCore.Mvc;

namespace Calvanex.Exam.Controllers;

[Route("/!/watchdog")]
public class WatchdogController : ControllerBase
{
    [HttpGet]
    public IActionResult Index()
    {
        return Ok();
    }
}
