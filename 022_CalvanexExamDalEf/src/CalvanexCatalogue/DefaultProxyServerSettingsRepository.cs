/*
 * Builds the proxy server settings from two reads on one command over the catalogue database. The
 * first read takes a JSON value from global storage, keyed by a type name, and deserializes it
 * into ProxyServerSettingsDto for the flags and hostname. The second read takes the port and two
 * key/value lists from the nodes row with the fixed id. GetAsDictionary turns each list column
 * into a dictionary, and all the parts are combined into one ProxyServerSettings.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class DefaultProxyServerSettingsRepository : IProxyServerSettingsRepository
    {
        private readonly CalvanexCatalogueDbContext _context;
        /// <summary>
        /// Both patterns capture a run of word characters after the label, so that bare keys and
        /// values can be quoted before JSON parsing. A value that is already quoted does not match,
        /// because a quote is not a word character.
        /// </summary>
        private readonly Regex _keyRegex = new("Key:(?<key>\\w+)", RegexOptions.Compiled);
        private readonly Regex _valueRegex = new("Value:(?<value>\\w+)", RegexOptions.Compiled);

        public DefaultProxyServerSettingsRepository(CalvanexCatalogueDbContext context)
        {
            _context = context;
        }

        public async Task<ProxyServerSettings> GetAsync()
        {
            ProxyServerSettingsDto proxyServerSettings;
            int? proxyPort;
            IDictionary<string, string> headers;
            IDictionary<string, string> parameters;

            using (var command = _context.Database.GetDbConnection().CreateCommand())
            {
                await _context.Database.OpenConnectionAsync().ConfigureAwait(false);

                command.CommandText =
                    @"
SELECT value
FROM ""CalvanexCatalogue"".globalstorage
WHERE nodeid = '00000000-0000-0000-0000-000000000000' AND key = 'Calvanex.Domain.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a::Calvanex.Domain.Common.Nodes.ProxyServerSettings';";

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    await reader.ReadAsync().ConfigureAwait(false);

                    if (reader.HasRows)
                    {
                        proxyServerSettings = JsonConvert.DeserializeObject<ProxyServerSettingsDto>(reader.GetString(0));
                    }
                    else
                    {
                        // With no stored JSON, every flag stays false and the hostname stays null.
                        proxyServerSettings = new ProxyServerSettingsDto();
                    }
                }

                // The first reader is closed by its using block before the command is reused for
                // the second query.
                command.CommandText =
                    @"
SELECT proxyport, settings, params 
FROM ""CalvanexCatalogue"".Nodes 
WHERE id = '00000000-0000-0000-0000-000000000000'";

                using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    await reader.ReadAsync().ConfigureAwait(false);

                    proxyPort = reader.IsDBNull(0) ? null : (int?)reader.GetInt32(0);
                    // Column 1 (settings) becomes the headers and column 2 (params) becomes the
                    // parameters.
                    headers = GetAsDictionary(reader, 1);
                    parameters = GetAsDictionary(reader, 2);
                }
            }

            return new ProxyServerSettings(
                proxyServerSettings.UseProxyServer,
                proxyServerSettings.DefaultHostname,
                proxyServerSettings.DenyAccessApi,
                proxyServerSettings.UseHttps,
                proxyPort,
                headers,
                parameters);
        }

        private IDictionary<string, string> GetAsDictionary(DbDataReader reader, int column)
        {
            if (reader.IsDBNull(column))
            {
                return new Dictionary<string, string>();
            }

            try
            {
                var rawValue = reader.GetString(column);

                // Example: [{Key:Accept,Value:json}] becomes [{Key:"Accept",Value:"json"}], which
                // Json.NET reads as a list of key/value pairs.
                rawValue = _keyRegex.Replace(rawValue, e => "Key:\"" + e.Groups["key"].Value + "\"");
                rawValue = _valueRegex.Replace(rawValue, e => "Value:\"" + e.Groups["value"].Value + "\"");

                return new Dictionary<string, string>(JsonConvert.DeserializeObject<List<KeyValuePair<string, string>>>(rawValue));
            }
            catch (Exception)
            {
                return new Dictionary<string, string>();
            }
        }
    }
}
