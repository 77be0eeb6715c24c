using System;

namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	/// <summary>
	/// An LDAP scheme in use on a node, as the authentication service's store keeps it at 5.3.0
	/// (its AppliedLdapAuthSchemes table, one row a scope and node). Password holds the Base64
	/// ciphertext.
	/// </summary>
	public class LdapAuthScheme530
	{
		public int AuthProvider { get; set; }
		public string Name { get; set; }
		public string ServerName { get; set; }
		public int ServerPort { get; set; }
		public string BaseDN { get; set; }
		public string GroupDN { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string ObjectGuidField { get; set; }
		public string LoginField { get; set; }
		public string FullNameField { get; set; }
		public string NameField { get; set; }
		public string SurnameField { get; set; }
		public string GivenNameField { get; set; }
		public string IsLockedField { get; set; }
		public string CompanyField { get; set; }
		public string PlacementField { get; set; }
		public string ProfessionField { get; set; }
		public string EmailField { get; set; }
		public string NumberField { get; set; }
		public string SnilsField { get; set; }
		public string BirthdayField { get; set; }
		public string LocaleField { get; set; }
		public bool IsPublic { get; set; }
		public bool IsEnabled { get; set; }
		public bool UseSsl { get; set; }
		public bool ImportOnlyActiveUsers { get; set; }
		public int SyncFieldBitMask { get; set; }
		public CalvanexScope530 Scope { get; set; }
		public Guid CalvanexNodeId { get; set; }
		public DateTime CreatedBy { get; set; }
	}
}
