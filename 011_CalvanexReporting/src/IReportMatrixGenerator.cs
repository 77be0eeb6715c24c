/*
 * Converts between Excel data and profile-appointment matrices.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Reporting
{
    public interface IReportMatrixGenerator
    {
        /// <summary>
        /// Writes the two-dimensional matrix into the caller's stream, using the template at the
        /// given path.
        /// </summary>
        void GenerateExcelFromMatrix(MemoryStream stream, ProfilesAppoinmentsMatrix[,] matrix, string matrixTemplatePath);

        (List<Profile> Profiles, List<Appointment> Appointments) GenerateMatrixFromExcel(Stream stream, bool useAlternativeName);
    }
}
