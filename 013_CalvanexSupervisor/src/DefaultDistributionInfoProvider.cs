/*
 * Reads the distribution info from a protobuf file at the path given by
 * DistributionInfo.GetFilePath, then copies the private DTO into a domain DistributionInfo. A
 * missing file returns null without logging. A failure to open or deserialize the file is logged
 * and also returns null, so every caller has to handle a null result.
 */
using Microsoft.Extensions.Logging;
using Calvanex.Supervisor.Domain.Providers;
using Calvanex.Supervisor.Domain.ValueObjects;
using ProtoBuf;
using System;
using System.IO;

namespace Calvanex.Supervisor
{
    public class DefaultDistributionInfoProvider : IDistributionInfoProvider
    {
        private readonly ILogger _log;

        public DefaultDistributionInfoProvider(ILogger log)
        {
            _log = log;
        }

        [ProtoContract]
        private class DistributionInfoDto
        {
            /// <summary>
            /// Fields 1 and 2 define the file's wire format, so renumbering them would make
            /// existing files read into the wrong properties.
            /// </summary>
            [ProtoMember(1)]
            public int DistributionId { get; set; }
            [ProtoMember(2)]
            public string CompanyName { get; set; }
        }

        public DistributionInfo Get()
        {
            string filePath = DistributionInfo.GetFilePath();
            if( File.Exists(filePath) == false)
            {
                return null;
            }
            try
            {
                using (var file = File.OpenRead(filePath))
                {
                    var distributionInfo = Serializer.Deserialize<DistributionInfoDto>(file);
                    return new DistributionInfo()
                    {
                        DistributionId = distributionInfo.DistributionId,
                        CompanyName = distributionInfo.CompanyName
                    };
                }
            }
            catch (Exception e)
            {
                // The log entry includes the full file path and the exception text.
                _log.LogError($"An error has occurred while fetching distribution info from [{filePath}]: [{e}].");
                return null;
            }
        }
    }
}
