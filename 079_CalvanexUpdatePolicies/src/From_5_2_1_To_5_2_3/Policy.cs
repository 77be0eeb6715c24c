/*
 * Moves the nginx SSL passphrase setup to a fixed location during the 5.2.1 to 5.2.3 update. When
 * the node template names an ssl_password_file, the catalogue step sets UsePassphraseFile in the
 * stored ProxyServerSettings JSON. The configuration step copies that passphrase file to
 * CalvanexPaths.Default.PassphraseFile and replaces the ssl_password_file line with a templated
 * one. It also turns each ssl on; line into an ssl flag on the listen line before it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Calvanex.Core;
using Calvanex.Core.Update;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;

using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;
using ServiceStack.Text;


namespace Calvanex.UpdatePolicies.From_5_2_1_To_5_2_3
{
	[Alias("GlobalStorage")]
	public class GlobalStoragePartition
	{
		public int Id { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }
	}

	[Policy("5.2.1", "5.2.3", 8, CatalogueSchemaVersion = 21, ExamSchemaVersion = 34)]
	public class Policy : PolicyBase
	{
		public Policy(IDbConnectionFactory connectionFactory)
			: base(connectionFactory)
		{
		}

		protected override void ModifyCatalogueData()
		{
			var fullFilePath = Path.Combine(CalvanexPaths.Default.Nginx, @"conf/nginx-node-template.conf");

			// No passphrase line means the stored proxy settings are left unchanged.
			if (string.IsNullOrEmpty(GetUserPassphraseFilePath(fullFilePath)))
			{
				return;
			}

			using var conn = ConnectionFactory.OpenDbConnection();

			var queryResult = conn.FirstOrDefault<GlobalStoragePartition>(
				e => e.Key == "Calvanex.Domain.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Common.Nodes.ProxyServerSettings");

			if (string.IsNullOrWhiteSpace(queryResult?.Value))
			{
				return;
			}

			// The stored value is JSON for ProxyServerSettings. Only UsePassphraseFile is changed
			// before the row is written back, matched by the same Key.
			var proxyServerSettings = JsonSerializer.DeserializeFromString<ProxyServerSettings>(queryResult.Value);
			proxyServerSettings.UsePassphraseFile = true;

			queryResult.Value = JsonSerializer.SerializeToString(proxyServerSettings);
			conn.Update(queryResult, e => e.Key == "Calvanex.Domain.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Common.Nodes.ProxyServerSettings");
		}

		public override void ModifyConfigApplicationSettings(IModule module)
		{
			// Must run before DeleteLine removes ssl_password_file, since it reads the user's path
			// from that line.
			ChangeClientPassphraseFile();

			DeleteLine("ssl_password_file", CalvanexPaths.Default.NginxNodeConfTemplate);
			AddLinesAfterLine(new[] { "	{sharp_comment_for_passphrase}ssl_password_file cert/passphrase;" }, @"ssl_certificate_key", CalvanexPaths.Default.NginxNodeConfTemplate);

			ModifyNginxConfig();
		}

		private void ChangeClientPassphraseFile()
		{
			var pathToPassphrase = GetUserPassphraseFilePath(CalvanexPaths.Default.NginxNodeConfTemplate);

			if (string.IsNullOrEmpty(pathToPassphrase))
			{
				return;
			}

			// A path with no colon is taken as relative to nginx/conf.
			if (!pathToPassphrase.Contains(":"))
			{
				pathToPassphrase = Path.Combine(CalvanexPaths.Default.Nginx, "conf", pathToPassphrase);
			}

			// The normalized comparison keeps a file already at the target path from being copied
			// onto itself.
			if (File.Exists(pathToPassphrase) && NormalizePath(pathToPassphrase) != NormalizePath(CalvanexPaths.Default.PassphraseFile))
			{
				File.Copy(pathToPassphrase, CalvanexPaths.Default.PassphraseFile, true);
			}
		}

		public static string NormalizePath(string path)
		{
			// Example: C:\nginx\conf\ gives C:\NGINX\CONF, so case and trailing separators do not
			// affect equality.
			return Path.GetFullPath(new Uri(path).LocalPath)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
				.ToUpperInvariant();
		}

		private string GetUserPassphraseFilePath(string filePath)
		{
			// Group 1 is the text after the directive and its spaces, up to the last semicolon, so
			// ssl_password_file cert/passphrase; yields cert/passphrase. Only the first line
			// naming the directive is used.
			var reg = new Regex("ssl_password_file\\s*(.+);");

			using (var sr = new StreamReader(filePath))
			{
				string line;

				while ((line = sr.ReadLine()) != null)
				{
					if (line.Contains("ssl_password_file"))
					{
						var match = reg.Match(line);

						if (match == null)
						{
							break;
						}

						return Convert.ToString(match.Groups[1]);
					}
				}
			}

			// An empty result tells callers that no directive was found.
			return string.Empty;
		}

		private void ModifyNginxConfig()
		{
			string searchingValue = "listen";
			string insertValue = " ssl";
			string oldValue = "ssl on;";
			string newValue = "{sharp_comment}ssl on;";
			string tempPath = CalvanexPaths.Default.NginxNodeConfTemplate + ".temp";

			var indexes = new System.Collections.Generic.Queue<int>();

			// The templated line also contains ssl on;, so it is removed before the scan.
			DeleteLine(newValue, CalvanexPaths.Default.NginxNodeConfTemplate);

			if (!File.Exists(CalvanexPaths.Default.NginxNodeConfTemplate))
				return;

			using (var sr = new StreamReader(CalvanexPaths.Default.NginxNodeConfTemplate))
			{
				int i = 0;
				// Index of the most recent non-empty line containing listen. Each ssl on; line
				// queues it, in file order.
				int lastListenIndex = 0;

				while (!sr.EndOfStream)
				{
					var readLine = sr.ReadLine();

					if (!string.IsNullOrEmpty(readLine))
					{
						if (readLine.Contains(searchingValue))
						{
							lastListenIndex = i;
						}

						if (readLine.Contains(oldValue))
						{
							indexes.Enqueue(lastListenIndex);
						}
					}

					i++;
				}
			}

			if (indexes.Count > 0)
			{
				using (var tempWriter = new StreamWriter(tempPath))
				using (var sr = new StreamReader(CalvanexPaths.Default.NginxNodeConfTemplate))
				{
					int i = 0;
					int currentIndex = indexes.Dequeue();

					while (!sr.EndOfStream)
					{
						var readLine = sr.ReadLine();

						if (i == currentIndex)
						{
							// The ssl flag goes before the first semicolon, so listen 443; becomes
							// listen 443 ssl;.
							readLine = readLine.Insert(readLine.IndexOf(';'), insertValue);

							if (indexes.Count > 0)
							{
								currentIndex = indexes.Dequeue();
							}
						}

						// Lines containing ssl on; are dropped from the copy.
						if (!readLine.Contains(oldValue))
						{
							tempWriter.WriteLine(readLine);
						}

						i++;
					}
				}

				// The temp copy replaces the template only when some ssl on; line was found.
				File.Delete(CalvanexPaths.Default.NginxNodeConfTemplate);
				File.Move(tempPath, CalvanexPaths.Default.NginxNodeConfTemplate);
			}
			else
			{
				File.Delete(tempPath);
			}
		}
	}

	public class ProxyServerSettings
	{
		public bool UseProxyServer { get; set; }

		public string DefaultHostname { get; set; }

		public bool UseHttps { get; set; }

		public bool UsePassphraseFile { get; set; }
	}
}
