/*
 * Builds the XML source for the RTN protocol XSLT from a protocol model. Commission members come
 * from the model's commission. Distinct attempted materials are sorted by area code with
 * AreaCodeComparer and list their course documents. Employees are grouped from the attempts, and
 * each one gets a per-area pass flag.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Domain;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting.Protocols
{
    public class RtnProtocolProvider : XsltProtocolBase
    {
        public const string Guid = "ca57baea-b8f6-4361-9d32-66a342102509";
        public const string ResourceName = "Protocols.Rtn.xslt";

        private IMaterialRepository<ICourseFacade> _courseLoader;

        public RtnProtocolProvider()
            : base(ResourceName, null, ReportNames.RtnProtocolProvider)
        {
            // The constructor casts the executing module to CalvanexMaterialsModule to reach its
            // course repository, which GetDocument uses to load each material's course.
            _courseLoader = ((CalvanexMaterialsModule)PContext.ExecutingModule).Materials.CourseRepository;
        }

        /// <summary>
        /// Drops the last dotted segment, so "1.2.3" gives "1.2". A code without a dot is returned
        /// unchanged.
        /// </summary>
        private string CourseCodeToAreaCode(string code)
        {
            int index = code.LastIndexOf('.');
            if (index == -1)
                return code;
            return code.Substring(0, index);
        }

        /// <summary>
        /// Keeps only the first dotted segment, so "1.2.3" gives "1".
        /// </summary>
        private string CourseCodeToRootAreaCode(string code)
        {
            int index = code.IndexOf('.');
            if (index == -1)
                return code;
            return code.Substring(0, index);
        }

        protected override XDocument GetDocument(ProtocolModel model)
        {
            var document = new XDocument(
                new XElement("report"));
            /************ Комиссия *******************/
            var commissioners = from c in Repository.Of<Commissioner>().Where(c => c.Commission.Id == model.CommissionId).AsEnumerable()
                                select new XElement("commissioner", new XAttribute("name", c.FullName),
                                                 new XAttribute("position", c.Position), new XAttribute("is-chairman", c.IsChairman));
            document.Root.Add(new XElement("commissioners", commissioners));
            /********** Попытки ******************/
            var attemptIds = model.Attempts;
            // Stays a query; the materials section and the employees section each enumerate it
            // separately.
            var attempts = Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id));
            var comparer = new AreaCodeComparer();
            // Materials are de-duplicated before loading. Only those whose course loads and whose
            // area code is non-null are kept.
            var materials = (from m in attempts.Select(a => a.Material).Distinct().AsEnumerable()
                             select new
                                 {
                                     Code = m.AreaCode,
                                     Name = (m.Code == m.AreaCode) ? m.Name : "",
                                     Course = _courseLoader.Load(m.Path)
                                 }
                                 into o
                                 where o.Course != null && o.Code != null
                                 select o)
                            .OrderBy(o => o.Code, comparer)
                            .Select(o => new XElement("material", new XAttribute("code", o.Code), new XAttribute("name", o.Name),
                                                 new XAttribute("area", CourseCodeToAreaCode(o.Code)),
                                                 from d in o.Course.Documents
                                                 select new XElement("document", new XAttribute("name", d.Name))));
        
            document.Root.Add(new XElement("materials", materials));

            var employees = from attempt in attempts.AsEnumerable()
                            group attempt by attempt.Employee
                            into grouped
                            let e = grouped.Key
                            select new
                                {
                                    // Surname, name and given name are joined with single spaces.
                                    FullName = string.Join(" ", new[] { e.Surname, e.Name, e.GivenName }),
                                    Position = Convert.ToString(e.Appointment),
                                    KnowledgeControlReason = e.KnowledgeControlReason,
                                    Attempts = from a in grouped
                                               where a.Material.AreaCode != null
                                               group a by a.Material.AreaCode
                                                   into g
                                                   select new
                                                       {
                                                           Code = g.Key,
                                                           IsPassed = g.All(a => a.Passed)
                                                       }
                                };

            // Employees are numbered from 1 in grouping order.
            var employeeElements = employees.Select((e, i) => new XElement("employee",
                                                    new XAttribute("number", i + 1),
                                                    new XAttribute("name", e.FullName),
                                                    new XAttribute("position", e.Position),
                                                    new XAttribute("reason", e.KnowledgeControlReason.EnumValueDisplayName() ?? ""),
                                                    from m in e.Attempts
                                                    select
                                                        new XElement("attempt",new XAttribute("area", CourseCodeToRootAreaCode(m.Code)),
                                                            new XAttribute("code", m.Code),
                                                            new XAttribute("passed", m.IsPassed))));
            document.Root.Add(new XElement("employees", employeeElements));

            return document;
        }
    }
}
