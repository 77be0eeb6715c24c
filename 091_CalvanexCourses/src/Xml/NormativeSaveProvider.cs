/*
 * Generates a normative course package for one document. Save opens a MySQL connection, builds the
 * CourseInfo from the document's row and derives the output file name. Unless that file already
 * exists, it passes the open connection to INormativeService.GenerateNormative. Areas can be
 * filled before Save; they are copied into the CourseInfo when it is built.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using Calvanex.Core;

namespace Calvanex.Courses.Xml {

	public class NormativeSaveProvider {
		IList<CourseAreaReference> _areas;
		int _activationNumber;
		int _documentId;
		string _outputDirectory;
		string _connectionString;
		string _urlPrefix;

		public NormativeSaveProvider(string outputDirectory, string connectionString, string urlPrefix, int documentId, int activationNumber) {
			_areas = new List<CourseAreaReference>();
			_outputDirectory = outputDirectory;
			_documentId = documentId;
			_activationNumber = activationNumber;
			_connectionString = connectionString;
			_urlPrefix = urlPrefix;
		}

		public int DocumentId { get { return _documentId; } }

		public IList<CourseAreaReference> Areas { get { return _areas; } }

		protected virtual CourseInfo CreateCourseInfo(MySqlConnection conn) {
			var da = new MySqlDataAdapter("Select CODE, NAME, GUID From b_calvanex_doc WHERE ID=@id", conn);
			da.SelectCommand.Parameters.AddWithValue("@id", _documentId);
			using (da) {
				using (var dt = new System.Data.DataTable()) {
					da.Fill(dt);
					// Only the first row is used, and a GUID column that is not a valid GUID makes
					// Guid.Parse throw. Version is set to 1 here, so a given code always maps to
					// the same output name.
					var result = dt.AsEnumerable().Select(d => new CourseInfo(Guid.Parse(d.Field<string>("GUID")), 1, DateTime.Now, d.Field<string>("CODE"), d.Field<string>("NAME"),
						CourseSource.Commercial, CourseType.Normative, Areas.ToArray())).FirstOrDefault();
					if (result != null) {
						result.Params.Add("documentId", _documentId.ToString());
						result.Params.Add("activationNumber", _activationNumber.ToString());
					}
					return result;
				}
			}
		}

		public bool Save(INormativeService service) {
			using (MySqlConnection conn = new MySqlConnection(_connectionString)) {
				conn.Open();
				var courseInfo = CreateCourseInfo(conn);
				if (courseInfo == null)
					throw new InvalidDataException("No such document");
				// Slashes in the code become underscores. For example, code "OT/12" at version 1
				// gives "OT_12.1.enp" before CourseNaming.ConvertName is applied.
				var outputPath = Path.Combine(_outputDirectory, string.Format("{0}.{1}.enp", courseInfo.Code.Replace('\\', '_').Replace('/', '_'), courseInfo.Version));
				outputPath = CourseNaming.ConvertName(outputPath);
				// An existing file counts as success; Save returns true on every path that does
				// not throw.
				if (File.Exists(outputPath))
					return true;
				service.GenerateNormative(conn, _urlPrefix, courseInfo, outputPath);
				conn.Close();
			}
			return true;
		}
	}
}
