/*
 * Exposes one POST endpoint that signs the bound ProctorEduJwtPayload with the injected signer and
 * returns it as a JSON object with a token property.
 */
using Microsoft.AspNetCore.Mvc;
using Calvanex.Auth.Domain.ProctorEdu;

namespace Calvanex.Auth.Controllers
{
    [ApiController]
    [AllowOnlyLocalRequests]
    [Route("api-auth/proctor-edu")]
    public class ProctorEduController : Controller
    {
        private readonly IProctorEduJwtSigner _proctorEduJwtSigner;

        public ProctorEduController(IProctorEduJwtSigner proctorEduJwtSigner)
        {
            _proctorEduJwtSigner = proctorEduJwtSigner;
        }

        [HttpPost]
        [Route("jwt-tokens/sign")]
        public IActionResult Sign(ProctorEduJwtPayload payload)
        {
            var token = _proctorEduJwtSigner.Sign(payload);

            return Ok(new { token });
        }
    }
}
