/*
 * Binds the LdapAuthScheme entity to OrmLite table LdapAuthSchemes by overriding its properties to
 * attach mapping attributes, and stores the password only in encrypted form.
 */
using System.ComponentModel.DataAnnotations;
using ServiceStack.DataAnnotations;
using AuthProvider = Calvanex.Domain.Catalogue.Entities.AuthProvider;
using RequiredAttribute = System.ComponentModel.DataAnnotations.RequiredAttribute;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("LdapAuthSchemes")]
	public class LdapAuthScheme : Calvanex.Domain.Catalogue.Entities.LdapAuthScheme
	{
		[PrimaryKey]
		[AutoIncrement]
		public override int Id { get; set; }

		[Required]
		public override AuthProvider AuthProvider { get; set; }

		[Required]
		public override string Name { get; set; }

		[Required]
		public override string ServerName { get; set; }

		[Required]
		public override int ServerPort { get; set; }

		[Required]
		public override string BaseDN { get; set; }

		[Required]
		public override bool UseSsl { get; set; }

		[Required]
		public override string ObjectGuidField { get; set; }

		[Required]
		public override int SyncFieldBitMask { get; set; }

		/// <summary>
		/// Ignore keeps the plain password out of the table; the accessors just pass through to the
		/// base.
		/// </summary>
		[Ignore]
		public override string PlainPassword
		{
			get { return base.PlainPassword; }
			set { base.PlainPassword = value; }
		}

		/// <summary>
		/// The encrypted value is persisted under a column named Password.
		/// </summary>
		[Alias("Password")]
		public override string EncryptedPassword { get; set; }
	}
}
