/*
 * Answers GET at the fixed path /!/watchdog with an empty 200 OK and does nothing else.
 */
using Microsoft.AspNetCore.Mvc;

using Calvanex.Auth;

namespace Calvanex.Auth.Controllers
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
