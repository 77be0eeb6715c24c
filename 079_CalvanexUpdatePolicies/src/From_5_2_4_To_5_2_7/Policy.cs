/*
 * Covers the 5.2.4 to 5.2.7 update, and changes configuration only. It rewrites connection string
 * parameters in the Calvanex.Auth appsettings.json and restores the static-file nginx location
 * without mp3. It also rebuilds the root location with forwarding headers and edits the supervisor
 * JSON config through SupervisorConfigJsonModels.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Calvanex.Core;
using Calvanex.Core.Update;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;

using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_2_4_To_5_2_7
{
	/// <summary>
	/// DataMember names map these properties to the hyphenated keys of the supervisor config. The
	/// 5.3.0 policy reuses this model.
	/// </summary>
	[DataContract]
	public class SupervisorConfigJsonModels
	{
		[DataMember(Name = "connection-string")]
		public string ConnectionString { get; set; }

		[DataMember(Name = "watch-interval-in-milliseconds-after-restart-node")]
		public int WatchIntervalInMillisecondsAfterRestartNode { get; set; }

		[DataMember(Name = "ping-max-timeout-in-milliseconds")]
		public int PingMaxTimeoutInMilliseconds { get; set; }

		[DataMember(Name = "watch-interval-in-milliseconds")]
		public int WatchIntervalInMilliseconds { get; set; }

		[DataMember(Name = "urls")]
		public string Urls { get; set; }

		[DataMember(Name = "use-external-db")]
		public bool UseExternalDb { get; set; }

		[DataMember(Name = "calvanex-exam-microservice")]
		public string CalvanexExamMicroservice { get; set; }

		[DataMember(Name = "calvanex-sink-microservice")]
		public string CalvanexSinkMicroservice { get; set; }

		[DataMember(Name = "calvanex-auth-microservice")]
		public string CalvanexAuthMicroservice { get; set; }

		[DataMember(Name = "check-that-postgres-is-started-retry")]
		public int CheckThatPostgresIsStartedRetry { get; set; }
	}

	[Policy("5.2.4", "5.2.7", 10, CatalogueSchemaVersion = 22, ExamSchemaVersion = 36)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}

		public override void ModifyConfigApplicationSettings(IModule module)
		{
			ChangePostgreConnStrParamsInMicroserviceConfig(module, "Calvanex.Auth", "appsettings.json",
				new List<string> { "Host=", "Port=", "Username=", "Password=", "Database=" });

			// Removes the mp3 variant added by the 5.2.0 policy and re-adds the block without mp3,
			// anchored on the api-exam location.
			DeleteBlock(@"location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg|mp3)$ {", CalvanexPaths.Default.NginxNodeConfTemplate);
			AddBlockAfterBlockDeleteOld(new[]
			{
				@"	location ~* .(jpe?g|gif|png|ico|css|pdf|ppt|txt|bmp|rtf|js|svg)$ {",
				@"		access_log off;",
				@"",
				@"		proxy_pass {node_hostname};",
				@"		proxy_cache STATIC;",
				@"		proxy_ignore_headers ""Set-Cookie"";",
				@"		proxy_hide_header ""Set-Cookie"";",
				@"	}"
			}, @"location ~* /api-exam/([\w\W]+) {", CalvanexPaths.Default.NginxNodeConfTemplate);

			// The root location is deleted and re-added after the prepare/doc location, now with a
			// body size limit and X-Real-IP and X-Forwarded-For headers.
			DeleteBlock(@"location / {", CalvanexPaths.Default.NginxNodeConfTemplate);
			AddBlockAfterBlockDeleteOld(new[]
			{
				@"	location / {",
				@"		proxy_pass {node_hostname};",
				@"		client_max_body_size 12288m;",
				@"		proxy_set_header X-Real-IP $remote_addr;",
				@"		proxy_set_header X-Forwarded-For $proxy_add_x_forwarded_for;",
				@"	}"
			}, @"location ~* /prepare/doc/ {", CalvanexPaths.Default.NginxNodeConfTemplate);
			
			ChangeSupervisorConfig<SupervisorConfigJsonModels>(config =>
			{
				// Set on every run, overwriting any existing value.
				config.CheckThatPostgresIsStartedRetry = 100;
				
				// The Auth entry is filled only when missing, so a configured value is kept.
				if (string.IsNullOrEmpty(config.CalvanexAuthMicroservice))
				{
					config.CalvanexAuthMicroservice = @"microservices/Calvanex.Auth/Calvanex.Auth|9047";
				}
			});
		}
	}
}
