/*
 * Adds M, which must match the request's materialId to grant access.
 */
namespace Calvanex.Web.Controllers.Security
{
    public class LimitedAccessTokenExamTestClaims : LimitedAccessTokenBaseClaims
    {
        public int M { get; set; }
    }
}
