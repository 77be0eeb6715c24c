/*
 * Opens the SCORM package at a path.
 */
namespace Calvanex.Courses.Scorm {
	public interface IScormLoader {
		IScormFacade Load(string path);
	}
}
