/*
 * Asks the Calvanex.Stat service for mouse-movement heatmap data for one source and window size,
 * tagging the request with this node's id, and hands back the service's data string as is. A null
 * response, an unsuccessful flag, missing data and any thrown exception are each logged and turned
 * into the literal "[]". Callers therefore always get a string that reads as an empty JSON array
 * when anything fails.
 */
using System;
using Calvanex.Core;
using Calvanex.Core.Web;

using JALNOTIX.Core;
using JALNOTIX.Core.Logging;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class DefaultDemoMouseMovementsHeatmapsBySourceService : IDemoMouseMovementsHeatmapsBySourceService
    {
        private static readonly log4net.ILog _log = Log.CreateLogger("demo-mouse-movements-heatmaps");

        public string Fetch(int source, int windowsWidth, int windowsHeight)
        {
            try
            {
                var request = new DemoMouseMovementsHeatmapsBySourceRequest()
                {
                    Source = source,
                    WindowsWidth = windowsWidth,
                    WindowsHeight = windowsHeight,
                    NodeId = PContext.ExecutingModule.Context.NodeData.Id.ToString()
                };

                var response =
                    CalvanexHttpRequest.PostJson<DemoMouseMovementsHeatmapsBySourceRequest, DemoMouseMovementsHeatmapsBySourceResponse>(
                        CalvanexPaths.CalvanexDemoMouseMovementsHeatmapsBySourceUri, request);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while fetching demo mouse movements heatmaps by source: Calvanex.Stat service is unavailable.");
                    return "[]";
                }

                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while fetching demo mouse movements heatmaps by source: [{response.Message}].");
                    return "[]";
                }

                if (response.MouseMovements == null)
                {
                    _log.Error($"Unexpected error occurred while fetching demo mouse movements heatmaps by source: response has MouseMovements as NULL value.");
                    return "[]";
                }

                // Passed through unparsed; its content is whatever the service put in its data
                // field.
                return response.MouseMovements;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                return "[]";
            }
        }
    }
}
