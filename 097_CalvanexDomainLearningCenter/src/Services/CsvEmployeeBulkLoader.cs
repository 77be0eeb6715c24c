/*
 * Imports employees from a semicolon-separated stream read as code page 1251, one row per line.
 * Each line is split by GetColumns, then checked column by column: surname, name, given name,
 * appointment, knowledge control reason, company, email and number at indexes 0 to 7. Appointment
 * and company are looked up by exact name or created new, names are normalized, and one Employee
 * per row is saved into the given profile and group. The first bad row throws
 * EmployeeBulkLoadException, after earlier rows were already passed to Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Core.Security;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.I18N;
using JALNOTIX.Core.Data;
using KnowledgeControlReasonNames = Calvanex.I18N.Domain.KnowledgeControlReason;

namespace Calvanex.Domain.LearningCenter.Services
{
    public class CsvEmployeeBulkLoader : IEmployeeBulkLoader
    {
        /// <summary>
        /// Each reason accepts either the localized name or the English word, compared
        /// case-insensitively.
        /// </summary>
        private static readonly string[] _periodical = { KnowledgeControlReasonNames.Periodical, "Periodical" };
        private static readonly string[] _primary = { KnowledgeControlReasonNames.Primary, "Primary" };
        private static readonly string[] _scheduled = { KnowledgeControlReasonNames.Scheduled, "Scheduled" };
        private static readonly string[] _unscheduled = { KnowledgeControlReasonNames.Unscheduled, "Unscheduled" };

        private IPasswordGenerator _passwordGenerator;
        private IRepository<Employee, Guid> _employeeRepository;
        private IRepository<Appointment, int> _appointmentRepository;
        private IRepository<Company, int> _companyRepository;
        private EmployeeNameUnificator _nameUnificator;

        /// <summary>
        /// Null repositories fall back to Repository.Of and a null unificator to a new one; a null
        /// password generator stays null and leaves passwords unset.
        /// </summary>
        public CsvEmployeeBulkLoader(IPasswordGenerator passwordGenerator, EmployeeNameUnificator nameUnificator, IRepository<Employee, Guid> employeeRepository, IRepository<Appointment, int> appointmentRepository, IRepository<Company, int> companyRepository)
        {
            _passwordGenerator = passwordGenerator;
            _nameUnificator = nameUnificator ?? new EmployeeNameUnificator();
            _employeeRepository = employeeRepository ?? Repository.Of<Employee, Guid>();
            _appointmentRepository = appointmentRepository ?? Repository.Of<Appointment>();
            _companyRepository = companyRepository ?? Repository.Of<Company>();
        }

        public CsvEmployeeBulkLoader(IPasswordGenerator passwordGenerator) : this(passwordGenerator, null, null, null, null)
        { }

        /// <summary>
        /// Tries the four reasons in fixed order; a null or unknown string matches none, so it
        /// returns false with the default value.
        /// </summary>
        private bool TryParseKnowledgeControlReason(string reason, out KnowledgeControlReason result)
        {
            result = default(KnowledgeControlReason);
            var comparison = StringComparison.InvariantCultureIgnoreCase;
            if (_periodical.Any(r => r.Equals(reason, comparison)))
            {
                result = KnowledgeControlReason.Periodical;
                return true;
            }

            if (_primary.Any(r => r.Equals(reason, comparison)))
            {
                result = KnowledgeControlReason.Primary;
                return true;
            }

            if (_scheduled.Any(r => r.Equals(reason, comparison)))
            {
                result = KnowledgeControlReason.Scheduled;
                return true;
            }

            if (_unscheduled.Any(r => r.Equals(reason, comparison)))
            {
                result = KnowledgeControlReason.Unscheduled;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Doubled quotes are first swapped for a fresh GUID so splitting ignores them, then turned
        /// back into one quote. A piece that starts with a quote but does not end with one is
        /// joined to the following pieces with semicolons until one ends with a quote. Example:
        /// a;"b;c";"x""y" splits into a, "b, c" and "x{guid}y", which yields a, b;c and x"y. An
        /// empty quoted field becomes exactly the GUID and yields an empty string; a quoted field
        /// still open at line end is never yielded.
        /// </summary>
        private IEnumerable<string> GetColumns(string line)
        {
            var guid = Guid.NewGuid().ToString();
            line = line.Replace("\"\"", guid);

            var preCols = line.Split(';');
            var value = string.Empty;

            foreach (var c in preCols)
            {
                var isEmpty = string.IsNullOrEmpty(value);
                if (isEmpty)
                {
                    if (c == guid)
                        yield return string.Empty;
                    else if (!c.StartsWith("\""))
                        yield return c.Replace(guid, "\"");
                    else if (c.EndsWith("\""))
                        yield return c.Trim('\"').Replace(guid, "\"");
                    else 
                        value = c;
                }
                else
                {
                    value = string.Join(";",value, c);
                    if (value.EndsWith("\""))
                    {
                        yield return value.Trim('\"').Replace(guid, "\"");
                        value = string.Empty;
                    }
                }
            }
        }

        public void Load(Stream source, Profile targetProfile, Group targetGroup)
        {
            var reader = new StreamReader(source, Encoding.GetEncoding(1251));

            int counter = 0;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // Counts every line, blank ones included, so the row in an exception is the
                // one-based line number in the file.
                counter++;
                var cols = GetColumns(line).ToArray();
                // Lines whose columns are all blank are skipped without error.
                if (cols.Length == 0 || cols.All(c => string.IsNullOrWhiteSpace(c)))
                    continue;

                var appointmentName = cols.ElementAtOrDefault(3);
                if (string.IsNullOrWhiteSpace(appointmentName))
                    throw new EmployeeBulkLoadException(3, counter);

                // A name not found gives a new Appointment built only in memory; the same holds
                // for companies below.
                var appointment = _appointmentRepository.FirstOrDefault(a => a.Name == appointmentName) 
                                  ?? new Appointment { Name = appointmentName };

                var companyName = cols.ElementAtOrDefault(5);
                if (string.IsNullOrWhiteSpace(companyName))
                    throw new EmployeeBulkLoadException(5, counter);

                var company = _companyRepository.FirstOrDefault(c => c.Name == companyName)
                              ?? new Company {Name = companyName};

                KnowledgeControlReason reason;
                // Columns are checked in the order 3, 5, 4, 0, 1, so a row missing both surname
                // and appointment reports column 3.
                if (!TryParseKnowledgeControlReason(cols.ElementAtOrDefault(4), out reason))
                    throw new EmployeeBulkLoadException(4, counter);

                var surname = cols.ElementAtOrDefault(0);
                if (string.IsNullOrWhiteSpace(surname))
                    throw new EmployeeBulkLoadException(0, counter);

                var name = cols.ElementAtOrDefault(1);
                if (string.IsNullOrWhiteSpace(name))
                    throw new EmployeeBulkLoadException(1, counter);

                // The given name is optional; a missing column becomes an empty string before
                // normalization.
                var givenName = cols.ElementAtOrDefault(2) ?? "";
                
                // Runs after validation; name and surname keep inner spaces, while the given name
                // is reduced to letters and hyphens.
                _nameUnificator.NormalizeFullName(ref name, ref surname, ref givenName);


                var e = new Employee
                {
                    Surname = surname,
                    Name = name,
                    GivenName = givenName,
                    Appointment = appointment,
                    KnowledgeControlReason = reason,
                    Company = company,
                    Email = cols.ElementAtOrDefault(6),
                    Number = cols.ElementAtOrDefault(7),
                    Profile = targetProfile
                };

                // Each employee gets an eight-character password only when a generator was
                // supplied.
                if (_passwordGenerator != null)
                    e.Password = _passwordGenerator.Generate(8);

                e.SetGroup(targetGroup);


                _employeeRepository.Save(e);
            }
        }
    }
}
