/*
 * Covers the 5.1.5 to 5.2.0 update. In exam data it clears one placeholder GroupChain value in
 * cached employee positions and adds four report records when they are missing. In configuration
 * it rewrites connection string parameters for Calvanex.Sink and replaces two nginx location
 * blocks in the node template with versions that also match mp3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Domain.Catalogue;
using Calvanex.I18N.Domain;
using Calvanex.Reporting;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using JALNOTIX.Core.Logging;

using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_1_5_To_5_2_0
{
	/// <summary>
	/// Not a table row but an old/new pair: Update rewrites every row whose GroupChain equals
	/// OldGroupChain.
	/// </summary>
	public class CachedEmployeePosition520
	{
		public string OldGroupChain { get; set; }

		public string NewGroupChain { get; set; }
	}

	public class DisconnectedCachedEmployeePosition520Repository : BaseDisconnectedEntityRepository<CachedEmployeePosition520>, IDisconnectedEntityRepositoryWithUpdate<CachedEmployeePosition520>
	{
		public DisconnectedCachedEmployeePosition520Repository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "CachedEmployeePositions")
		{
		}

		public void Update(params CachedEmployeePosition520[] entities)
		{
			// Quotes are doubled in both values, and a null NewGroupChain is written as an empty
			// string literal.
			ExecuteBatch(entities, 10, e => $"UPDATE {_table} SET GroupChain = '{e.NewGroupChain?.Replace("'", "''")}' WHERE GroupChain = '{e.OldGroupChain?.Replace("'", "''")}'");
		}
	}

	[Policy("5.1.5", "5.2.0", 6, CatalogueSchemaVersion = 20, ExamSchemaVersion = 32)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}

		protected override void ModifyExamData(IRepositoryFactory repoFactory, ISessionManager sessionManager)
		{
			var disConnectedRepo = new DisconnectedCachedEmployeePosition520Repository(new NativeDbConnectionBasedOnExternalSessionManager(sessionManager));
			// The placeholder chain is replaced by an empty string, not NULL.
			disConnectedRepo.Update(new[] { new CachedEmployeePosition520 { OldGroupChain = "Без группы", NewGroupChain = string.Empty } });

			TryAddOldVersionReports(sessionManager);
		}

		public override void ModifyConfigApplicationSettings(IModule module)
		{
			// For Calvanex.Sink, the file rewritten is appsettings.json.backup, not
			// appsettings.json.
			ChangePostgreConnStrParamsInMicroserviceConfig(module, "Calvanex.Sink", "appsettings.json.backup",
				new List<string> { "Host=", "Port=", "Username=", "Password=", "Database=" });

			// The old block is removed by its own opening line, which lacks mp3 and so differs
			// from the new block's first line. The new block is then anchored on the api-exam
			// location.
			DeleteBlock(@"location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
			AddBlockAfterBlockDeleteOld(new[]
			{
				@"	location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg|mp3)$ {",
				@"		access_log off;",
				@"",
				@"		proxy_pass {node_hostname};",
				@"		proxy_cache STATIC;",
				@"		proxy_ignore_headers ""Set-Cookie"";",
				@"		proxy_hide_header ""Set-Cookie"";",
				@"	}"
			}, @"location ~* /api-exam/([\w\W]+) {", CalvanexPaths.Default.NginxNodeConfTemplate);

			// Same pattern for the scorms video location, whose replacement adds mp3 and is
			// anchored on the root location.
			DeleteBlock(@"location ~* /!/scorms.ecp/(\d+)/*.*/(.*\.(mp4|flv))$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
			AddBlockAfterBlockDeleteOld(new[]
			{
				@"	location ~* /!/scorms.ecp/(\d+)/*.*/(.*\.(mp4|flv|mp3))$ {",
				@"		root video;",
				@"		proxy_pass {node_hostname};",
				@"		try_files /$1/$2 @fallback;",
				@"		error_log  logs/error.log  debug;",
				@"		flv;",
				@"		mp4;",
				@"		mp4_buffer_size       64k;",
				@"		mp4_max_buffer_size   128k;",
				@"	}"
			}, @"location / {", CalvanexPaths.Default.NginxNodeConfTemplate);
		}

		private void TryAddOldVersionReports(ISessionManager sessionManager)
		{
			var sb = new StringBuilder();

			sb.Append(GetInsertReportSql(ReportNames.Report17, "Report17.xml"));
			sb.Append(GetInsertReportSql(ReportNames.Report18, "Report18.xml"));
			sb.Append(GetInsertReportSql(ReportNames.Report19, "Report19.xml"));
			sb.Append(GetInsertReportSql(ReportNames.Report20, "Report20.xml"));

			// All four statements go to the database as one command text.
			Sql.ExecuteNonQuery(sb.ToString(), sessionManager);
		}

		private string GetInsertReportSql(string name, string templatePath)
		{
			var escapedName = name?.Replace("'", "''");
			// INSERT with SELECT WHERE NOT EXISTS makes each insert conditional on the name, so a
			// rerun adds no duplicate. Every call gets a fresh Guid and marks the report as a
			// Custom user template.
			return $"INSERT INTO reports(guid, name, reporttype, templatepath, isusertemplate)\r\n                   SELECT '{Guid.NewGuid()}', '{escapedName}', {(int)ReportType.Custom}, '{templatePath}', 'true' WHERE NOT EXISTS(SELECT 1 FROM reports WHERE name = '{escapedName}');";
		}
	}
}
