using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// The themes (topics with their preparation settings) of a course or training, as
    /// DisconnectedActualizeEventsService reads them.
    /// </summary>
    public interface IMaterialThemesProvider<out TTheme>
    {
        IEnumerable<TTheme> GetFrom(Course material);
    }
}
