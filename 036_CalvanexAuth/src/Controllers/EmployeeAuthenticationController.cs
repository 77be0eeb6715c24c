/*
 * Exposes one POST route, api-auth/employee/access-tokens/sign, which hands the bound payload to
 * the injected access-token signer and returns the signer's result as a 200 response body.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Auth.Domain.EmployeeAuthentication;

namespace Calvanex.Auth.Controllers
{
    [ApiController]
    [AllowOnlyLocalRequests]
    [Route("api-auth/employee")]
    public class EmployeeAuthenticationController : Controller
    {
        private readonly IEmployeeAccessTokenSigner _employeeAccessTokenSigner;

        public EmployeeAuthenticationController(IEmployeeAccessTokenSigner employeeAccessTokenSigner)
        {
            _employeeAccessTokenSigner = employeeAccessTokenSigner;
        }

        [HttpPost]
        [Route("access-tokens/sign")]
        public IActionResult Sign(EmployeeAccessTokenPayload payload)
        {
            // Exceptions thrown by Sign reach the exception handling set up in Startup.
            return Ok(_employeeAccessTokenSigner.Sign(payload));
        }
    }
}
