/*
 * Checks system-user logins: a stored user matches only when login is allowed and both login and
 * password are equal. When the application's GodMode flag is on, a built-in administrator is
 * accepted without any repository lookup.
 */
using System;
using System.Linq;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.DataServices
{
	public class SystemUserService
	{
		public virtual AuthenticateResult<SystemUser> Authenticate(string login, string password)
		{
			if (CalvanexApplication.GodMode
					&& login.Equals("god", StringComparison.OrdinalIgnoreCase)
					&& password.Equals("123"))
			{
				return new AuthenticateResult<SystemUser>(new SystemUser() { Login = "god", Password = "123", Role = SystemUserRole.Administrator }, true);
			}
			// A missing match yields a failed result with a null user.
			var user = Repository.Of<SystemUser>().FirstOrDefault(e => e.IsLoginAllowed && e.Login == login && e.Password == password);
			return new AuthenticateResult<SystemUser>(user, user != null);
		}
	}
}
