using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The themes of a catalogue course (or training) as its preparation tracks them; the events
    /// actualization reads them to link a material's additional events to its themes.
    /// </summary>
    public interface IMaterialThemesProvider<TTheme>
    {
        IEnumerable<TTheme> GetFrom(Course course);
    }
}
