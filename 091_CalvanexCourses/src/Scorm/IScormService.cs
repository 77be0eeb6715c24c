/*
 * Packs a SCORM source folder into a destination.
 */
namespace Calvanex.Courses.Scorm {
	public interface IScormService {
		void Pack(string sourceFolder, string destination);
	}
}
