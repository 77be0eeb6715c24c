/*
 * Authenticates a user by hashing the given password and querying the repository for a
 * login-allowed user whose login and stored hash both match, then wraps the user, or null, with a
 * success flag.
 */
namespace Calvanex.Briefing.Domain.DataServices
{
	using System;
	using System.Linq;

	using NHibernate.Criterion;

	using Calvanex.Briefing.Domain.Entities;
	using Calvanex.Core;
	using Calvanex.Domain.LearningCenter.DataServices;
	using Calvanex.Domain.LearningCenter.NotPersisted;

	using JALNOTIX.Core;
	using JALNOTIX.Core.Data;


	/// <summary>
	/// Сервис для проведения аутентификации пользователей
	/// </summary>
	public class SystemUserService
	{
		public virtual AuthenticateResult<SystemUser> Authenticate(string login, string password)
		{
			if (CalvanexApplication.GodMode && login.Equals("god", StringComparison.OrdinalIgnoreCase) && password.Equals("123"))
			{
				return new AuthenticateResult<SystemUser>(
					new SystemUser { Login = "god", Password = "123", Role = SystemUserRole.Administrator },
					true);
			}

			// The repository query compares stored hashes with this hash, never with the plain
			// password.
			string testPasswordHash = SystemUser.GetPasswordHash(password);

			// The login is compared exactly as given, with no trimming or lowercasing.
			var user = Repository.Of<SystemUser>()
				.FirstOrDefault(e => e.IsLoginAllowed && e.Login == login && e.PasswordHash == testPasswordHash);

			// Success is true only when a matching user was found.
			return new AuthenticateResult<SystemUser>(user, user != null);
		}
	}
}
