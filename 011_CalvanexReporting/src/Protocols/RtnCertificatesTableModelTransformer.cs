/*
 * Builds the data model for a numbered certificate table. Transform loads exam attempt schemas
 * with the filter OrlInterpreter derives from the incoming model, groups them per employee and
 * turns each group into a MetaEmployee row. Row numbers follow the order in which groups first
 * appear. Each row's Attempts text joins the exam areas from
 * RtnProtocolModelTransformer.GetExamAreasFromExamAttemptSchemas. Unlike the certificate
 * transformer, no chairman, CompanyInn value or placeholder row is added, so Employees can be an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data.NHibernate;
using static JALNOTIX.Core.PContext;

namespace Calvanex.Reporting.Protocols
{
    public class RtnCertificatesTableModelTransformer : IModelTransformer
    {
        /// <summary>
        /// Table row whose constructor joins the area strings with "; ", so "x" and "y" become "x;
        /// y" and an empty sequence gives an empty string. It also wraps the company name and INN
        /// into a new Company.
        /// </summary>
        public class MetaEmployee
        {
            public MetaEmployee(int number, string fullName, string company, string position, string placement, string groupName
                                , string additionalProperty_0
                                , string additionalProperty_1
                                , string additionalProperty_2
                                , string additionalProperty_3
                                , string additionalProperty_4
                                , IEnumerable<string> attempts
                                , string snils, string birthday, string companyInn)
            {
                Company = new Company { Name = company, INN = companyInn };
                Number = number;
                FullName = fullName;
                Position = position;
                GroupName = groupName;
                Placement = placement;
                AdditionalProperty_0 = additionalProperty_0;
                AdditionalProperty_1 = additionalProperty_1;
                AdditionalProperty_2 = additionalProperty_2;
                AdditionalProperty_3 = additionalProperty_3;
                AdditionalProperty_4 = additionalProperty_4;
                Attempts = string.Join("; ", attempts);
                Snils = snils;
                Birthday = birthday;
            }

            public int Number { get; private set; }
            public string FullName { get; private set; }
            public Company Company { get; private set; }
            public string Position { get; private set; }
            public string GroupName { get; private set; }
            public string Placement { get; private set; }

            public string AdditionalProperty_0 { get; set; }
            public string AdditionalProperty_1 { get; set; }
            public string AdditionalProperty_2 { get; set; }
            public string AdditionalProperty_3 { get; set; }
            public string AdditionalProperty_4 { get; set; }
            public string Attempts { get; private set; }

            public string Snils { get; set; }
            public string Birthday { get; set; }
        }

        /// <summary>
        /// Returns null without a protocol model; otherwise attempts are queried afresh on each
        /// call.
        /// </summary>
        public OrlModel Transform(OrlModel orlModel)
        {
            if (orlModel.ProtocolModel == null)
            {
                return null;
            }

            // The repository reads attempts over a native connection from the session manager,
            // scoped to the executing node, and entries equal under UniqueEmployeeComparer are
            // dropped before grouping.
            var connection = new NativeDbConnectionBasedOnSessionManager();
            var schemaRepository = new DisconnectedExamAttemptSchemaRepository(connection, ExecutingModule.Context.NodeData.Id);
            var filter = OrlInterpreter.FormFilterForAttempts(orlModel);
            var attempts = schemaRepository
                                        .GetAll(filter)
                                        .Distinct(ExamAttemptSchema.UniqueEmployeeComparer)
                                        .ToList();

            // The key holds the mapped employee object itself plus its string-converted group
            // name, positions and company, so attempts merge only when all of these match. The INN
            // is read from Employee rather than EmployeeMapped. GroupBy keeps first-appearance
            // order, and the indexed Select turns that order into 1-based numbers, so the third
            // group gets Number 3. The full name is the mapped employee's string form.
            var employees = attempts
                .AsEnumerable()
                .GroupBy(e => new
                                {
                                    e.ConcreteEmployeeId,
                                    e.EmployeeMapped,
                                    GroupName = Convert.ToString(e.GroupMapped.Name),
                                    Positions = Convert.ToString(e.EmployeeMapped.Positions),
                                    Company = Convert.ToString(e.EmployeeMapped.Company),
                                    e.EmployeeMapped.AdditionalProperty_0,
                                    e.EmployeeMapped.AdditionalProperty_1,
                                    e.EmployeeMapped.AdditionalProperty_2,
                                    e.EmployeeMapped.AdditionalProperty_3,
                                    e.EmployeeMapped.AdditionalProperty_4,
                                    e.EmployeeMapped.Snils,
                                    e.EmployeeMapped.Birthday,
                                    CompanyInn = Convert.ToString(e.Employee.Company.INN),
                                })
                .Select((g, i) => new MetaEmployee(
                    i + 1,
                    Convert.ToString(g.Key.EmployeeMapped),
                    Convert.ToString(g.Key.Company),
                    Convert.ToString(g.Key.Positions),
                    g.Key.EmployeeMapped.PlacementMapped?.Name ?? string.Empty,
                    g.Key.GroupName,
                    g.Key.AdditionalProperty_0,
                    g.Key.AdditionalProperty_1,
                    g.Key.AdditionalProperty_2,
                    g.Key.AdditionalProperty_3,
                    g.Key.AdditionalProperty_4,
                    RtnProtocolModelTransformer.GetExamAreasFromExamAttemptSchemas(g),
                    g.Key.Snils,
                    g.Key.Birthday.HasValue 
                        ? g.Key.Birthday.Value.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) 
                        : string.Empty,
                    Convert.ToString(g.Key.CompanyInn)
                ));
            // employees is a lazy query, so ToList here is where grouping and row building
            // actually run.
            var result = new OrlModel
            {
                Values =
                {
                    ["Employees"] = employees.ToList(),
                    ["Number"] = orlModel.ProtocolModel.Number,
                    ["Date"] = orlModel.ProtocolModel.Date,
                    ["Company"] = orlModel.ProtocolModel.Company,
                }
            };
            return result;
        }
    }
}
