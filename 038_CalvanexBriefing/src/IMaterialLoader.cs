/*
 * Loads a uniquely identified material object of reference type from a path.
 */
using Calvanex.Courses;

namespace Calvanex.Briefing
{
    public interface IMaterialLoader<T> where T: class, IUnique
    {
        T Load(string path);
    }
}
