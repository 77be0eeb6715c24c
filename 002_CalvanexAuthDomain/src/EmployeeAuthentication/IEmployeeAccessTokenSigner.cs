/*
 * Contract for turning an employee payload into a signed token with its expiry.
 */
namespace Calvanex.Auth.Domain.EmployeeAuthentication
{
	public interface IEmployeeAccessTokenSigner
	{
		EmployeeAccessTokenSignResult Sign(EmployeeAccessTokenPayload payload);
	}
}
