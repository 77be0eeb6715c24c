/*
 * Answers GET /!/watchdog with an empty 200 so a monitor can see the service responds.
 */
using Microsoft.AspNetCore.Mvc;

namespace Calvanex.Sub.Controllers
{
    [Route("/!/watchdog")]
    public class WatchdogController : ControllerBase
    {
        [HttpGet]
        public IActionResult Index()
        {
            return Ok();
        }
    }
}
