/*
 * Opens the course package at the given path as a course facade.
 */
using MySql.Data.MySqlClient;

namespace Calvanex.Courses {
	using Caching;

	public interface ICourseLoader {
		ICourseFacade Load(string path);
	}
}
