/*
 * Builds the data model for an RTN certificate report from a protocol model. Transform looks up
 * the commission chairman and loads exam attempt schemas through the filter that OrlInterpreter
 * derives from the incoming model. It then groups those attempts into one MetaEmployee per
 * employee key. Each MetaEmployee constructor sorts the area results it receives into fixed slots
 * (A, B.1 to B.12, G.1 to G.3, D) through GetResults, which matches against area strings that
 * CourseCodeToAreaCode built from course codes. When a protocol model is present, the result
 * always carries Chairman, Employees, Number, Date, Company and CompanyInn values; otherwise null
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using static JALNOTIX.Core.PContext;

namespace Calvanex.Reporting.Protocols
{
    /// <summary>
    /// The nested Meta types are the shapes stored under the Values keys that Transform fills.
    /// </summary>
    public class RtnCertificateModelTransformer : IModelTransformer
    {
        /// <summary>
        /// Drops the last dot-separated segment of a course code to get its area: "Б.1.3" gives
        /// "Б.1", "А.2" gives "А", and a code with no dot, such as "Д", is returned unchanged. A
        /// null code throws on LastIndexOf.
        /// </summary>
        private static string CourseCodeToAreaCode(string code) {
            var i = code.LastIndexOf('.');
            return i == -1 ? code : code.Substring(0, i);
        }

        /// <summary>
        /// Finds the results text for one area. Latin A, B, G and D in the requested code are
        /// swapped for their Cyrillic lookalikes А, Б, Г and Д so the code can equal the Area
        /// values built from course codes; "B.10" becomes "Б.10". Only the first matching
        /// MetaResult counts, and null comes back when no area matches, so the property is null
        /// rather than empty.
        /// </summary>
        private static string GetResults(string code, IEnumerable<MetaResult> results)
        {
            var areaName = code
                            .Replace('A', 'А')
                            .Replace('B', 'Б')
                            .Replace('G', 'Г')
                            .Replace('D', 'Д');
            return results
                    .Where(r => r.Area == areaName)
                    .Select(r => r.Results)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Flat report row for one employee. Every Results property is resolved once in the
        /// constructor, so later changes to the passed list are not reflected.
        /// </summary>
        public class MetaEmployee
        {
            public MetaEmployee(string name, string surname, string givenName, string position, string placement
                                , string company, string groupName
                                , string additionalProperty_0
                                , string additionalProperty_1
                                , string additionalProperty_2
                                , string additionalProperty_3
                                , string additionalProperty_4
                                , IList<MetaResult> results
                                , string snils, string birthday, string companyInn)
            {
                Company = new Company { Name = company, INN = companyInn };
                Name = name;
                Surname = surname;
                GivenName = givenName;
                Position = position;
                Placement = placement;
                GroupName = groupName;
                AdditionalProperty_0 = additionalProperty_0;
                AdditionalProperty_1 = additionalProperty_1;
                AdditionalProperty_2 = additionalProperty_2;
                AdditionalProperty_3 = additionalProperty_3;
                AdditionalProperty_4 = additionalProperty_4;
                Snils = snils;
                Birthday = birthday;

                // Each Results property holds the comma-joined codes of one area; codes "Б.1.1"
                // and "Б.1.4" give a ResultsB1 of "Б.1.1, Б.1.4". Areas outside this fixed list
                // are dropped, such as "Б.13", or "Б" from a code like "Б.1".
                ResultsA = GetResults("A", results);
                ResultsB1 = GetResults("B.1", results);
                ResultsB2 = GetResults("B.2", results);
                ResultsB3 = GetResults("B.3", results);
                ResultsB4 = GetResults("B.4", results);
                ResultsB5 = GetResults("B.5", results);
                ResultsB6 = GetResults("B.6", results);
                ResultsB7 = GetResults("B.7", results);
                ResultsB8 = GetResults("B.8", results);
                ResultsB9 = GetResults("B.9", results);
                ResultsB10 = GetResults("B.10", results);
                ResultsB11 = GetResults("B.11", results);
                ResultsB12 = GetResults("B.12", results);
                ResultsG1 = GetResults("G.1", results);
                ResultsG2 = GetResults("G.2", results);
                ResultsG3 = GetResults("G.3", results);
                ResultsD = GetResults("D", results);
            }

            public string Name { get; private set; }
            public string Surname { get; private set; }
            public string GivenName { get; private set; }
            public string Position { get; private set; }
            public string Placement { get; private set; }
            public Company Company { get; private set; }
            public string GroupName { get; private set; }
            public string ResultsA { get; private set; }
            public string ResultsB1 { get; private set; }
            public string ResultsB2 { get; private set; }
            public string ResultsB3 { get; private set; }
            public string ResultsB4 { get; private set; }
            public string ResultsB5 { get; private set; }
            public string ResultsB6 { get; private set; }
            public string ResultsB7 { get; private set; }
            public string ResultsB8 { get; private set; }
            public string ResultsB9 { get; private set; }
            public string ResultsB10 { get; private set; }
            public string ResultsB11 { get; private set; }
            public string ResultsB12 { get; private set; }
            public string ResultsG1 { get; private set; }
            public string ResultsG2 { get; private set; }
            public string ResultsG3 { get; private set; }
            public string ResultsD { get; private set; }

            public string AdditionalProperty_0 { get; set; }
            public string AdditionalProperty_1 { get; set; }
            public string AdditionalProperty_2 { get; set; }
            public string AdditionalProperty_3 { get; set; }
            public string AdditionalProperty_4 { get; set; }

            public string Snils { get; set; }
            public string Birthday { get; set; }
        }

        /// <summary>
        /// Pairs an area code with the text that lists its course codes; Transform builds one per
        /// area by grouping codes through CourseCodeToAreaCode.
        /// </summary>
        public class MetaResult
        {
            public MetaResult(string area, string results)
            {
                Area = area;
                Results = results;
            }

            public string Area { get; private set; }
            public string Results { get; private set; }
        }

        /// <summary>
        /// Chairman name and position for the report; both are null when no chairman was found.
        /// </summary>
        public class MetaChairman
        {
            public MetaChairman(
                string fullName,
                string position)
            {
                FullName = fullName;
                Position = position;
            }

            public string FullName { get; private set; }
            public string Position { get; private set; }
        }

        /// <summary>
        /// Returns null when no protocol model is attached; otherwise it builds and returns a new
        /// OrlModel.
        /// </summary>
        public OrlModel Transform(OrlModel model)
        {
            if (model.ProtocolModel == null)
            {
                return null;
            }

            var result = new OrlModel();
            
            // A chairman is looked up only when the protocol names a commission, and the first
            // commissioner of that commission flagged IsChairman is taken.
            var chairman = model.ProtocolModel.CommissionId.HasValue
                         ? Repository.Of<Commissioner>()
                                     .FirstOrDefault(c => c.Commission.Id == model.ProtocolModel.CommissionId && c.IsChairman)
                         : null;
            // Chairman is always set, falling back to a MetaChairman of nulls, so the report never
            // reads a missing value here.
            result.Values["Chairman"] = chairman != null ? new MetaChairman(chairman.FullName, chairman.Position) : new MetaChairman(null, null);

            // Attempts are read over a native connection from the session manager, scoped to the
            // executing node's id, and entries treated as equal by UniqueEmployeeComparer are
            // removed before grouping.
            var schemaRepository = new DisconnectedExamAttemptSchemaRepository(
                new NativeDbConnectionBasedOnSessionManager(), ExecutingModule.Context.NodeData.Id);
            var filter = OrlInterpreter.FormFilterForAttempts(model);
            var attempts = schemaRepository
                                .GetAll(filter)
                                .Distinct(ExamAttemptSchema.UniqueEmployeeComparer)
                                .ToList();
                                
            // The attempt id list only decides whether rows are built: a non-null list or the
            // AllEntities flag enables grouping, while the rows themselves come from the filtered
            // attempts above.
            var attemptIds = model.ProtocolModel.Attempts;
            if (attemptIds != null || model.ProtocolModel.AllEntities)
            {
                // One MetaEmployee per distinct combination of employee id and listed employee
                // fields, with positions and company compared by their string form. Placement and
                // group name come from the first attempt in the group, or empty strings. Course
                // codes from GetMetaResultsFromExamAttemptSchemas are grouped by area and joined,
                // so "Б.2.1" and "Б.2.3" give MetaResult("Б.2", "Б.2.1, Б.2.3"). A missing
                // birthday becomes empty; otherwise it uses the current culture's short date
                // pattern.
                var employees = attempts
                        .ToList()
                        .GroupBy(e => new
                        {
                            e.ConcreteEmployeeId,
                            e.EmployeeMapped.Name,
                            e.EmployeeMapped.Surname,
                            e.EmployeeMapped.ThirdName,
                            Positions = Convert.ToString(e.EmployeeMapped.Positions),
                            Company = Convert.ToString(e.EmployeeMapped.Company),
                            e.EmployeeMapped.AdditionalProperty_0,
                            e.EmployeeMapped.AdditionalProperty_1,
                            e.EmployeeMapped.AdditionalProperty_2,
                            e.EmployeeMapped.AdditionalProperty_3,
                            e.EmployeeMapped.AdditionalProperty_4,
                            e.EmployeeMapped.Snils,
                            e.EmployeeMapped.Birthday,
                            CompanyInn = Convert.ToString(e.EmployeeMapped.Company.INN),
                        })
                        .Select(g =>
                                new MetaEmployee(
                                    g.Key.Name,
                                    g.Key.Surname,
                                    g.Key.ThirdName,
                                    Convert.ToString(g.Key.Positions),
                                    g.Select(e => e.EmployeeMapped.PlacementMapped).FirstOrDefault()?.Name ?? string.Empty,
                                    Convert.ToString(g.Key.Company),
                                    g.Select(e => e.GroupMapped).FirstOrDefault()?.Name ?? string.Empty,
                                    g.Key.AdditionalProperty_0,
                                    g.Key.AdditionalProperty_1,
                                    g.Key.AdditionalProperty_2,
                                    g.Key.AdditionalProperty_3,
                                    g.Key.AdditionalProperty_4,
                                    RtnProtocolModelTransformer.GetMetaResultsFromExamAttemptSchemas(g)
                                        .GroupBy(a => CourseCodeToAreaCode(a.Code))
                                        .Select(gg => new MetaResult(gg.Key, string.Join(", ", gg.Select(a => a.Code))))
                                        .ToList(),
                                    g.Key.Snils,
                                    g.Key.Birthday.HasValue 
                                        ? g.Key.Birthday.Value.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) 
                                        : string.Empty,
                                    g.Key.CompanyInn
                                ))
                                .ToList();

                // Employees is stored only when at least one row was built, which leaves the empty
                // case to the placeholder below.
                if (employees.Count > 0)
                    result.Values["Employees"] = employees;
            }
            
            // When no rows exist, because the flag was off or nothing matched, one MetaEmployee
            // with empty strings and no results is stored so the report still gets a single blank
            // row; all its Results properties are null.
            if (!result.Values.ContainsKey("Employees"))
            {
                result.Values["Employees"] = new[] {
                new MetaEmployee(
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    Enumerable.Empty<MetaResult>().ToList(),
                    string.Empty,
                    string.Empty,
                    string.Empty
                )
                };
            }


            // Header values are copied straight from the protocol model.
            result.Values["Number"] = model.ProtocolModel.Number;
            result.Values["Date"] = model.ProtocolModel.Date;
            result.Values["Company"] = model.ProtocolModel.Company;
            result.Values["CompanyInn"] = model.ProtocolModel.CompanyInn;

            return result;
        }
    }
}
