/*
 * Claims read from the acc token; E is an expiry in Unix seconds.
 */
namespace Calvanex.Web.Controllers.Security
{
    public class LimitedAccessTokenBaseClaims
    {
        public double E { get; set; }
    }
}
