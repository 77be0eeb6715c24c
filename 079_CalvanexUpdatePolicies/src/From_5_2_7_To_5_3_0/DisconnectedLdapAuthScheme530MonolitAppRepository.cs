/*
 * Reads the LDAP schemes kept in the program's global storage and turns them into
 * LdapAuthScheme530 records for the authentication service. GetAll loads the storage entries once
 * on a fresh connection. Read then keeps the entries whose key ends with the configuration type's
 * name, deserializes their JSON values and drops configurations without a scheme. Map copies each
 * scheme's fields and stamps the scope and node. System-user records come first in the result,
 * followed by employee records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LdapAuthScheme = Calvanex.Domain.Catalogue.Entities.LdapAuthScheme;
using Calvanex.Domain.Catalogue.Ldap;
using GlobalStorageEntry = Calvanex.Domain.Catalogue.OrmLite.Schema.GlobalStorageEntry;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	/// <summary>
	/// The schemes in use on each node before 5.3.0: the program kept them in its global storage,
	/// one entry a node for system users (Administration) and one for employees (ExamOrPreparation).
	/// </summary>
	public class DisconnectedLdapAuthScheme530MonolitAppRepository
	{
		private readonly IDbConnectionFactory _connectionFactory;

		public DisconnectedLdapAuthScheme530MonolitAppRepository(IDbConnectionFactory connectionFactory)
		{
			_connectionFactory = connectionFactory;
		}

		public List<LdapAuthScheme530> GetAll()
		{
			using (var db = _connectionFactory.OpenDbConnection())
			{
				// All entries are loaded in one query and filtered in memory, so both scopes are
				// read from the same list.
				var entries = db.Select<GlobalStorageEntry>();

				return Read<LdapSystemUserConfiguration>(entries, CalvanexScope530.Administration)
					.Concat(Read<LdapEmployeeConfiguration>(entries, CalvanexScope530.ExamOrPreparation))
					.ToList();
			}
		}

		private static IEnumerable<LdapAuthScheme530> Read<TConfiguration>(IEnumerable<GlobalStorageEntry> entries, CalvanexScope530 scope)
			where TConfiguration : LdapConfiguration
		{
			// The key must end with "::" followed by the configuration type's full name; whatever
			// comes before that, such as the node part, is ignored here.
			var keySuffix = "::" + typeof(TConfiguration).FullName;

			// Entries with a null key or a blank value are skipped before deserializing, and a
			// configuration whose AuthScheme is null yields no record. GetAll's ToList runs this
			// query while the connection is still open.
			return entries
				.Where(e => e.Key != null && e.Key.EndsWith(keySuffix) && !string.IsNullOrWhiteSpace(e.Value))
				.Select(e => new { e.NodeId, JsonSerializer.DeserializeFromString<TConfiguration>(e.Value).AuthScheme })
				.Where(e => e.AuthScheme != null)
				.Select(e => Map(e.AuthScheme, scope, e.NodeId));
		}

		private static LdapAuthScheme530 Map(LdapAuthScheme s, CalvanexScope530 scope, Guid nodeId)
		{
			// AuthProvider is stored as its int value, the password is copied still encrypted, and
			// CreatedBy takes the local time at which this read runs.
			return new LdapAuthScheme530
			{
				AuthProvider = (int)s.AuthProvider,
				Name = s.Name,
				ServerName = s.ServerName,
				ServerPort = s.ServerPort,
				BaseDN = s.BaseDN,
				GroupDN = s.GroupDN,
				Login = s.Login,
				Password = s.EncryptedPassword,
				ObjectGuidField = s.ObjectGuidField,
				LoginField = s.LoginField,
				FullNameField = s.FullNameField,
				NameField = s.NameField,
				SurnameField = s.SurnameField,
				GivenNameField = s.GivenNameField,
				IsLockedField = s.IsLockedField,
				CompanyField = s.CompanyField,
				PlacementField = s.PlacementField,
				ProfessionField = s.ProfessionField,
				EmailField = s.EmailField,
				NumberField = s.NumberField,
				SnilsField = s.SnilsField,
				BirthdayField = s.BirthdayField,
				LocaleField = s.LocaleField,
				IsPublic = s.IsPublic,
				IsEnabled = s.IsEnabled,
				UseSsl = s.UseSsl,
				ImportOnlyActiveUsers = s.ImportOnlyActiveUsers,
				SyncFieldBitMask = s.SyncFieldBitMask,
				Scope = scope,
				CalvanexNodeId = nodeId,
				CreatedBy = DateTime.Now
			};
		}
	}
}
