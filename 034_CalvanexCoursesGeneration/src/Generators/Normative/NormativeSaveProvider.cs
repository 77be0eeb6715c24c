/*
 * Generates one normative course package for a single document row and skips the work when the
 * package file already exists. Save opens a MySQL connection, builds a CourseInfo from the
 * b_calvanex_doc row and the collected areas, derives the output path, and hands the open
 * connection to the INormativeService. Areas must be filled before Save, because CreateCourseInfo
 * copies them into the course info at that moment.
 */
using Calvanex.Courses.Generation.Generators.Catalogue;
using Calvanex.Courses.Generation.InfoPath;
using Calvanex.Domain.Catalogue;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;

namespace Calvanex.Courses.Generation.Generators.Normative
{
    public class NormativeSaveProvider
    {
        /// <summary>
        /// These are the areas that list this document; the factory adds to this list through the
        /// Areas property.
        /// </summary>
        IList<CourseAreaReference> _areas = new List<CourseAreaReference>();
        int _activationNumber;
        int _documentId;
        string _outputDirectory;
        string _connectionString;
        string _urlPrefix;

        public NormativeSaveProvider(string outputDirectory, string connectionString, string urlPrefix, int documentId, int activationNumber)
        {
            _outputDirectory = outputDirectory;
            _documentId = documentId;
            _activationNumber = activationNumber;
            _connectionString = connectionString;
            _urlPrefix = urlPrefix;
        }

        public int DocumentId
        {
            get { return _documentId; }
        }

        public IList<CourseAreaReference> Areas
        {
            get { return _areas; }
        }

        /// <summary>
        /// Returns null when no row has the document id and uses only the first row otherwise. The
        /// version is fixed at 1 and the creation time is the current time.
        /// </summary>
        protected virtual CourseInfo CreateCourseInfo(MySqlConnection conn)
        {
            MySqlDataAdapter command = new MySqlDataAdapter("Select CODE, NAME, GUID From b_calvanex_doc WHERE ID=@id", conn);
            command.SelectCommand.Parameters.AddWithValue("@id", _documentId);
            CourseInfo courseInfo;
            using (command)
            {
                using (DataTable dataTable = new DataTable())
                {
                    command.Fill(dataTable);
                    courseInfo = (
                        from d in dataTable.AsEnumerable()
                        select new CourseInfo(
                            Guid.Parse(d.Field<string>("GUID")),
                            1,
                            DateTime.Now,
                            d.Field<string>("CODE"),
                            d.Field<string>("NAME"),
                            CourseSource.Commercial,
                            CourseType.Normative,
                            Areas.ToArray(),
                            false)).FirstOrDefault();
                }
            }
            if (courseInfo == null)
            {
                return null;
            }
            // The document id and activation number travel in Params as strings, so id 42 becomes
            // "42".
            courseInfo.Params.Add("documentId", _documentId.ToString());
            courseInfo.Params.Add("activationNumber", _activationNumber.ToString());
            return courseInfo;
        }

        /// <summary>
        /// Returns true whether the package is generated or already present; a missing document
        /// throws InvalidDataException instead of returning false.
        /// </summary>
        public bool Save(INormativeService service)
        {
            using (MySqlConnection conn = new MySqlConnection(_connectionString))
            {
                conn.Open();

                CourseInfo courseInfo = CreateCourseInfo(conn);
                if (courseInfo == null)
                {
                    throw new InvalidDataException("No such document");
                }

                // Slashes in the code become underscores so the code stays a single file name:
                // code AB/12 with version 1 gives AB_12.1.enp in the output directory.
                string path = Path.Combine(_outputDirectory, string.Format("{0}.{1}.enp", courseInfo.Code.Replace('\\', '_').Replace('/', '_'), courseInfo.Version));
                path = CourseNaming.ConvertName(path, true);
                // An existing package counts as success without regeneration, and the using block
                // still closes the connection.
                if ((File.Exists(path)))
                {
                    return true;
                }
                service.GenerateNormative(conn, _urlPrefix, courseInfo, path);

                conn.Close();
            }

            return true;
        }
    }
}
