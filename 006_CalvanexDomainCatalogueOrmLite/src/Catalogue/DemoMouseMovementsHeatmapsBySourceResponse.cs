namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using Calvanex.Core;

    /// <summary>
    /// MouseMovements is passed to callers as-is, without parsing.
    /// </summary>
    public class DemoMouseMovementsHeatmapsBySourceResponse
    {
        public bool IsSuccessful { get; set; }

        public string MouseMovements { get; set; }

        public string Message { get; set; }
    }
}
