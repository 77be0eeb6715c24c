using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Domain.Exam.Entities.Pseudo;
using ServiceStack.Text;

namespace Calvanex.Monitoring.Exam.Scheduler
{
    /// <summary>
    /// The exam schedule export: the folder given as dataPath holds one CSV file a kind of row,
    /// named after the row (MonitoringFlattenedProfileResult.csv, ProfilesAppointmentName.csv),
    /// UTF-8, a header line of the column names, then a line a row. Update replaces a file as a
    /// whole; no file stays open between calls.
    /// </summary>
    public sealed class DisconnectedMonitoringProfileResultCsvRepository : IDisposable
    {
        private readonly string _folder;

        public DisconnectedMonitoringProfileResultCsvRepository(string folder)
        {
            if (string.IsNullOrWhiteSpace(folder))
                throw new ArgumentNullException(nameof(folder));
            _folder = folder;
            Directory.CreateDirectory(folder);
        }

        public void Update(IEnumerable<MonitoringFlattenedProfileResult> results)
        {
            Write("MonitoringFlattenedProfileResult", results.Select(r => new
            {
                r.Id,
                r.EmployeeId,
                r.EmployeeFullName,
                r.EmployeeNumber,
                r.EmployeeEmail,
                r.CompanyName,
                r.PlacementName,
                r.GroupId,
                r.GroupName,
                AppointmentName = r.AppointmentNameWithSeparator,
                r.ProfileId,
                r.ProfileName,
                r.ProfileAlternativeName,
                r.ExamType,
                r.Periodicity,
                DatePassed = r.DatePassed?.ToString("yyyy-MM-dd"),
                NextDate = r.NextDate.ToString("yyyy-MM-dd"),
                r.Shifted,
                r.IsClosed,
                r.IsPassed
            }));
        }

        public void Update(IEnumerable<ProfilesByAppointmentResult> appointments)
        {
            Write("ProfilesAppointmentName", appointments.Select(a => new ProfilesAppointmentName
            {
                AppointmentId = a.AppointmentId,
                AppointmentName = a.AppointmentName,
                ProfileAlternativeNames = string.Join(", ", a.ProfileAlternativeNames.Where(n => !string.IsNullOrWhiteSpace(n))),
                GroupId = a.GroupId
            }));
        }

        private void Write<T>(string name, IEnumerable<T> rows)
        {
            // The rows are read first, so a failing read leaves the file as it was.
            var list = rows.ToList();
            using (var writer = new StreamWriter(Path.Combine(_folder, name + ".csv"), false, new UTF8Encoding(false)))
            {
                CsvSerializer.SerializeToWriter(list, writer);
            }
        }

        public void Dispose()
        {
        }
    }
}
