/*
 * Holds a signed access token and the UTC moment it expires.
 */
using System;

namespace Calvanex.Auth.Domain.EmployeeAuthentication;

public class EmployeeAccessTokenSignResult
{
	public string AccessToken { get; init; }
	
	public DateTime Expires { get; init; }
}
