/*
 * Writes a catalogue described by a stub to the output path.
 */
namespace Calvanex.Courses {
	using Stubs;

	public interface ICatalogueService {
		void Create(string output, CatalogueStub catalogue);
	}
}
