/*
 * Turns an OrlModel whose protocol model lists attempt ids into a new OrlModel whose Values carry
 * what a protocol template needs. That covers the distinct materials with their area and document
 * names, numbered employees with results split into four code groups, and the protocol's number,
 * date, company and commission id. The constructor takes the course repository from the executing
 * module, and Transform uses it to load each material's course and document list. Materials and
 * employees are lazy queries over the same attempt query until they are turned into lists at the
 * end. The Meta classes are read-only holders for this data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Domain;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.LINQ;
using Attempt = Calvanex.Domain.LearningCenter.Entities.Attempt;

namespace Calvanex.Reporting.Protocols
{
    public class RtnProtocolModelTransformer : IModelTransformer
    {
        public class MetaModel
        {
            public MetaModel(IEnumerable<MetaMaterial> materials, IEnumerable<MetaEmployee> employees)
            {
                Employees = employees;
                Materials = materials;
            }

            public IEnumerable<MetaMaterial> Materials { get; private set; }
            public IEnumerable<MetaEmployee> Employees { get; private set; }
        }

        public class MetaMaterial
        {
            public MetaMaterial(string code, string name, string area, IEnumerable<MetaDocument> docs)
            {
                Code = code;
                Name = name;
                Area = area;
                Documents = docs;
            }

            public string Code { get; private set; }

            public string Name { get; private set; }

            public string Area { get; private set; }

            public IEnumerable<MetaDocument> Documents { get; private set; }
        }

        public class MetaEmployee
        {
            /// <summary>
            /// Each of the four result strings holds the "code - outcome" entries for one leading
            /// code character, as built in Transform.
            /// </summary>
            public MetaEmployee(int number, string fullName, string position, string reason, string resultA, string resultB,
                string resultG, string resultD)
            {
                Number = number;
                FullName = fullName;
                Position = position;
                Reason = reason;
                ResultA = resultA;
                ResultB = resultB;
                ResultG = resultG;
                ResultD = resultD;
            }

            public int Number { get; private set; }

            public String FullName { get; private set; }

            public String Position { get; private set; }

            public string Reason { get;  private set; }

            public String ResultA { get; private set; }

            public String ResultB { get; private set; }

            public String ResultG { get; private set; }

            public String ResultD { get; private set; }
        }

        public class MetaDocument
        {
            public MetaDocument(String name)
            {
                Name = name;
            }

            public string Name { get; private set; }

            /// <summary>
            /// Equality and hash code both use Name alone, so Distinct removes repeated document
            /// names.
            /// </summary>
            public override bool Equals(object obj)
            {
                var doc = obj as MetaDocument;

                return doc == null ? false : Name.Equals(doc.Name);
            }

            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }
        }

        private IMaterialRepository<ICourseFacade> _courseLoader;

        public RtnProtocolModelTransformer()
        {
            // The cast throws InvalidCastException if the executing module is not a
            // CalvanexMaterialsModule.
            _courseLoader = ((CalvanexMaterialsModule)PContext.ExecutingModule).Materials.CourseRepository;
        }

        // Метод выдран из Orl
        private String CourseCodeToAreaCode(string code)
        {
            // Drops the last dot-separated segment, e.g. "X.1.2" gives "X.1"; a code without a dot
            // is returned whole.
            var index = code.LastIndexOf('.');

            return (index == -1) ? code : code.Substring(0, index);
        }

        private string CommercialCourseNameToAreaName(string name)
        {
            // A name that starts with the prefix loses it and has its first remaining character
            // upper-cased, e.g. prefix "P " turns "P abc" into "Abc". Other names are returned
            // unchanged.
            var prefix = ReportNames.CommercialToRtnPrefix;
            if (name.StartsWith(prefix))
            {
                name = name.Substring(prefix.Length);

                var charArray = name.ToCharArray();
                charArray[0] = char.ToUpper(charArray[0]);

                return new String(charArray);
            }

            return name;
        }

        public OrlModel Transform(OrlModel orlModel)
        {
            // Callers must handle a null result when there is no protocol model.
            if (orlModel.ProtocolModel == null) return null;

            var attemptIds = orlModel.ProtocolModel.Attempts;

            // сотрудники, которые сдали эти аттемпты
            var attempts = Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id));

            var areaCodeComparer = new AreaCodeComparer();
            // Distinct materials are picked in the query and then named in memory. A material
            // whose code equals its area code keeps its name; any other goes through the prefix
            // strip. Materials without a loadable course or area code are dropped, and the rest
            // are sorted by area code.
            var materialsData = attempts.Select(a => a.Material).Distinct().AsEnumerable().Select(m =>
                new
                {
                    MaterialName = m.Code == m.AreaCode ? m.Name : CommercialCourseNameToAreaName(m.Name),
                    CourseCode = m.AreaCode,
                    CourseModel = _courseLoader.Load(m.Path)
                }).Where( o => o.CourseModel != null && o.CourseCode != null).OrderBy(o => o.CourseCode, areaCodeComparer);

            // Area is the course code minus its last segment. Document names are wrapped and
            // deduplicated before leaving the course object.
            var materials = materialsData.Select(o => new MetaMaterial(o.CourseCode, o.MaterialName, CourseCodeToAreaCode(o.CourseCode),
                // из-за кривой разметки в курсах, бывают случаи, когда в документе есть несколько ссылок на один и тот же документ
                // код причины такой тяжелый из-за того, что курсы потенциально MarshalByRefObject поэтому из них нельзя сразу в XElement
                o.CourseModel.Documents.Select((d) => new MetaDocument(d.Name)).Distinct().ToList()));

            // For each employee, attempts are grouped by full area code. A code counts as passed
            // only if every attempt on it passed, so one failure plus one pass on "X.1" gives not
            // passed.
            var employeesData = attempts.AsEnumerable().GroupBy(a => a.Employee).Select(g => new {
                FullName = String.Join(" ", g.Key.Surname, g.Key.Name, g.Key.GivenName),
                Position = Convert.ToString(g.Key.Appointment),
                Reason = g.Key.KnowledgeControlReason,
                Attempts = g.Where(a => a.Material.AreaCode != null).GroupBy(a => a.Material.AreaCode).Select(o => new {
                    Code = o.Key,
                    IsPassed = o.All(a => a.Passed)
                })
            });

            // Numbers are 1-based, and a null reason display name becomes "". Each column keeps
            // only codes whose first character matches its fixed character, so codes starting with
            // anything else appear in no column.
            var employees = employeesData.Select((e, i) => new MetaEmployee(
                i + 1, e.FullName, e.Position, e.Reason.EnumValueDisplayName() ?? "",
                String.Join("; ", e.Attempts.Where(m => m.Code[0] == '\u0410').Select(m => string.Format("{0} - {1}", m.Code, m.IsPassed ? I18N.Domain.Attempt.Passed : I18N.Domain.Attempt.NotPassed))),
                String.Join("; ", e.Attempts.Where(m => m.Code[0] == '\u0411').Select(m => string.Format("{0} - {1}", m.Code, m.IsPassed ? I18N.Domain.Attempt.Passed : I18N.Domain.Attempt.NotPassed))),
                String.Join("; ", e.Attempts.Where(m => m.Code[0] == '\u0413').Select(m => string.Format("{0} - {1}", m.Code, m.IsPassed ? I18N.Domain.Attempt.Passed : I18N.Domain.Attempt.NotPassed))),
                String.Join("; ", e.Attempts.Where(m => m.Code[0] == '\u0414').Select(m => string.Format("{0} - {1}", m.Code, m.IsPassed ? I18N.Domain.Attempt.Passed : I18N.Domain.Attempt.NotPassed)))));

            var meta = new OrlModel();

            // ToList runs the queries and course loads once here, rather than every time the
            // template enumerates the values.
            meta.Values["Materials"] = materials.ToList();
            meta.Values["Employees"] = employees.ToList();

            // Only these six keys are set by this method on the new model; nothing is taken from
            // the input's Values.
            meta.Values["Number"] = orlModel.ProtocolModel.Number;
            meta.Values["Date"] = orlModel.ProtocolModel.Date;
            meta.Values["Company"] = orlModel.ProtocolModel.Company;
            meta.Values["CommissionId"] = orlModel.ProtocolModel.CommissionId;

            return meta;
        }
    }
}
