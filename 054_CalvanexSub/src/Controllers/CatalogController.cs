/*
 * Exposes one POST endpoint that runs the catalog update through ICatalogUpdaterViaInternet and
 * reports the outcome in the response body. Every failure, cancellation included, is logged and
 * returned as HTTP 200 with Success false, an error code from ErrorCodes.FetchBy and the exception
 * message.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Sub.Domain;

namespace Calvanex.Sub.Controllers
{
    /// <summary>
    /// Manages catalog properties and updates.
    /// </summary>
    [Route("api/[controller]")]
    public class CatalogController : ControllerBase
    {
        private readonly ILogger _log;
        private readonly ICatalogUpdaterViaInternet _catalogUpdaterViaInternet;

        public CatalogController(ICatalogUpdaterViaInternet catalogUpdaterViaInternet, ILogger log)
        {
            _catalogUpdaterViaInternet = catalogUpdaterViaInternet;
            _log = log;
        }

        /// <summary>
        /// Initializes the stock catalogue update via the network for the current client.
        /// </summary>
        [HttpPost]
        [Route("update-via-internet")]
        public async Task<IActionResult> UpdateViaInternetAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Success is reported only after the whole update has been awaited.
                await _catalogUpdaterViaInternet.UpdateViaInternetAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _log.LogError($"{e}");

                // Failure still uses HTTP 200, so callers must read the Success flag rather than
                // the status code.
                return Ok(new
                          {
                              Success = false,
                              ErrorCode = ErrorCodes.FetchBy(e),
                              ErrorDescription = e.Message
                          });
            }

            return Ok(new
                      {
                          Success = true
                      });
        }
    }
}
