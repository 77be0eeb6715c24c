/*
 * Holds two process-wide LDAP schemes, one for employees and one for system users, behind one
 * shared lock. Each setter saves the scheme's PlainPassword at assignment, and the getter puts it
 * back if it has since been blanked on the stored object.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Ldap
{
	public static class LdapScheme
	{
		/// <summary>
		/// One lock guards both schemes and both saved passwords.
		/// </summary>
		static readonly object _lock = new object();

		private static LdapAuthScheme _currentSchemeForEmployers;
		private static LdapAuthScheme _currentSchemeForSystemUsers;

		/// <summary>
		/// Assigning null leaves the saved copy as it was.
		/// </summary>
		private static string _currentSchemeForEmployersPasswordDump;
		private static string _currentSchemeForSystemUsersPasswordDump;

		public static LdapAuthScheme CurrentSchemeForEmployers
		{
			get
			{
				lock (_lock)
				{
					// A password cleared on the shared instance after assignment is restored from
					// the copy before the scheme is returned.
					if (_currentSchemeForEmployers != null && string.IsNullOrWhiteSpace(_currentSchemeForEmployers.PlainPassword))
						_currentSchemeForEmployers.PlainPassword = _currentSchemeForEmployersPasswordDump;
					return _currentSchemeForEmployers;
				}
			}
			set
			{
				lock (_lock)
				{
					_currentSchemeForEmployers = value;
					if (_currentSchemeForEmployers != null)
						_currentSchemeForEmployersPasswordDump = _currentSchemeForEmployers.PlainPassword;
				}
			}
		}

		/// <summary>
		/// Same pattern as for employees, with its own scheme and saved password.
		/// </summary>
		public static LdapAuthScheme CurrentSchemeForSystemUsers
		{
			get
			{
				lock (_lock)
				{
					if (_currentSchemeForSystemUsers != null && string.IsNullOrWhiteSpace(_currentSchemeForSystemUsers.PlainPassword))
						_currentSchemeForSystemUsers.PlainPassword = _currentSchemeForSystemUsersPasswordDump;
					return _currentSchemeForSystemUsers;
				}
			}
			set
			{
				lock (_lock)
				{
					_currentSchemeForSystemUsers = value;
					if (_currentSchemeForSystemUsers != null)
						_currentSchemeForSystemUsersPasswordDump = _currentSchemeForSystemUsers.PlainPassword;
				}
			}
		}
	}
}
