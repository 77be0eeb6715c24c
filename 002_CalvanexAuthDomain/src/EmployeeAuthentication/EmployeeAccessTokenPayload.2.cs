/*
 * Carries the employee identifier that gets encoded into an access token.
 */
using System;

namespace Calvanex.Auth.Domain.EmployeeAuthentication;

public class EmployeeAccessTokenPayload
{
	public Guid EmployeeId { get; init; }
}
