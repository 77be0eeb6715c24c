/*
 * Covers the 5.2.7 to 5.3.0 update. Inside one serializable transaction on an Npgsql connection,
 * it creates the Calvanex.Auth store and copies LDAP auth schemes into it, then runs the exam
 * migration script. The configuration step sets the supervisor Postgres retry count to 100.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;

using Npgsql;

using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.UpdatePolicies.From_5_2_4_To_5_2_7;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Logging;

using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_2_7_To_5_3_0
{
	[Policy("5.2.7", "5.3.0", 11, ExamSchemaVersion = 37, CatalogueSchemaVersion = 22)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}

		public override void ModifyServicesStores(IModule module)
		{
			using var conn = PostgreSQLConnectionService.GetNpgsqlConnection();
			conn.Open();

			// Both steps share the transaction and commit together. An exception before Commit
			// leaves the transaction to roll back on dispose.
			using var transaction = conn.BeginTransaction(IsolationLevel.Serializable);
			{
				MakeCalvanexAuthStoreAndInsertAllActiveLdapAuthSchemes(conn);
				ChangeCalvanexExamStore(conn);

				transaction.Commit();
			}
		}

		public override void ModifyConfigApplicationSettings(IModule module)
		{
			ChangeSupervisorConfig<SupervisorConfigJsonModels>(config => config.CheckThatPostgresIsStartedRetry = 100);
		}

		private void MakeCalvanexAuthStoreAndInsertAllActiveLdapAuthSchemes(IDbConnection conn)
		{
			// Skipped entirely when the Calvanex.Auth microservice is not installed.
			if (!Directory.Exists(Path.Combine(PlatformPaths.Default.Root, "microservices", "Calvanex.Auth")))
			{
				return;
			}

			using (var cmd = conn.CreateCommand())
			{
				cmd.CommandText = @"
select 1
from information_schema.schemata
where schema_name = 'olimpauth' and schema_name NOT IN ('pg_catalog', 'information_schema');";

				using (var reader = cmd.ExecuteReader())
				{
					// An existing olimpauth schema skips both the script and the LDAP scheme copy.
					if (reader.Read() && !reader.IsDBNull(0))
					{
						return;
					}
				}

				cmd.CommandText = GetMigrationScript("CalvanexAuth");
				cmd.ExecuteNonQuery();
			}

			var repo = new DisconnectedLdapAuthScheme530CalvanexAuthServiceRepository(conn);

			// Reads through ConnectionFactory, a connection separate from conn and its
			// transaction.
			var monolitRepo = new DisconnectedLdapAuthScheme530MonolitAppRepository(ConnectionFactory);

			var activeLdapAuthSchemes = monolitRepo.GetAll();

			foreach (var activeLdapAuthScheme in activeLdapAuthSchemes)
			{
				// Each password is decrypted with the monolith encryptor and re-encrypted with
				// CalvanexAuthEncryptor530 before insert.
				activeLdapAuthScheme.Password = EncryptLdapAuthSchemePassword(DecryptLdapAuthSchemePassword(activeLdapAuthScheme.Password));
			}

			repo.Insert(activeLdapAuthSchemes.ToArray());
		}

		private static string DecryptLdapAuthSchemePassword(string password)
		{
			// Null or empty passes through as an empty string. Otherwise the text is
			// Base64-decoded and decrypted.
			return string.IsNullOrEmpty(password)
				? password ?? string.Empty
				: new CalvanexMonolitAppEncryptor530().Decrypt(Convert.FromBase64String(password)).GetString();
		}

		private static string EncryptLdapAuthSchemePassword(string password)
		{
			// The password is taken as UTF-8 bytes, encrypted, and returned as Base64.
			var rawPassword = Encoding.UTF8.GetBytes(password);
			return Convert.ToBase64String(new CalvanexAuthEncryptor530().Encrypt(rawPassword));
		}

		private void ChangeCalvanexExamStore(IDbConnection conn)
		{
			using var cmd = conn.CreateCommand();
			cmd.CommandText = GetMigrationScript("CalvanexExam");
			cmd.ExecuteNonQuery();
		}
	}
}
