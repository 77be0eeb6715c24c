/*
 * Returns heatmap data as a string for a numeric source and window size.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IDemoMouseMovementsHeatmapsBySourceService
    {
        string Fetch(int source, int windowsWidth, int windowsHeight);
    }
}
