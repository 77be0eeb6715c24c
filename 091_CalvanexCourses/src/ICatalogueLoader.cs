/*
 * Loads a catalogue from the file at the given path.
 */
namespace Calvanex.Courses {
	public interface ICatalogueLoader {
		ICatalogueFacade Load(string path);
	}
}
