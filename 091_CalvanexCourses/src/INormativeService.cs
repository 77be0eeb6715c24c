/*
 * Generates a normative package at the output path, reading from a MySQL connection.
 */
using MySql.Data.MySqlClient;

namespace Calvanex.Courses {
	public interface INormativeService {
		void GenerateNormative(MySqlConnection conn, string urlPrefix,
			CourseInfo info, string output);
	}
}
