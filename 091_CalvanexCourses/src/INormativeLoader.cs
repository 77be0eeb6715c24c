/*
 * Opens the normative package at a path as a normative facade.
 */
namespace Calvanex.Courses {
	public interface INormativeLoader {
		INormativeFacade Load(string path);
	}
}
