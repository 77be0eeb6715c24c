/*
 * Relays an activation request: the raw body posted to api/activation/activate is sent on to a
 * configured URL, and the remote reply text is handed back. Failures come back as a 200 response
 * that carries an error object, not as an HTTP error.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using System.Net.Http;

namespace Calvanex.Supervisor.Controllers
{
    [Route("api/[controller]")]
    public class ActivationController : Controller
    {
        private readonly ILogger _log;
        private readonly IConfiguration _config;

        public ActivationController(ILogger log, IConfiguration config)
        {
            _log = log;
            _config = config;
        }

        [HttpPost]
        [Route("activate")]
        public async Task<IActionResult> ActivateByInternet([FromBody] string content)
        {
            // The vendor's activation server; the setting points it elsewhere (e.g. the stand-in).
            string url = _config.GetValue("activation-url", "https://activation.vendor.example/ACTIVATION_PATH_PLACEHOLDER");

            try
            {
                using (HttpClient client = new HttpClient())
                using (var response = await client.PostAsync(url, new StringContent(content)))
                {
                    string result = await response.Content.ReadAsStringAsync();

                    return Ok(result);
                }
            }
            catch (System.Exception e)
            {
                _log.LogError($"{e}");
                // Code -1 marks the failure for the caller, and Message carries the full exception
                // text, stack trace included.
                return Ok(new { Code = -1, Message = e.ToString() });
            }
        }
    }
}
