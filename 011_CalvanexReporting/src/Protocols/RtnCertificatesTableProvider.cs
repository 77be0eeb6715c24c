/*
 * Produces the XML for a certificate table. Every employee who owns one of the selected attempts
 * becomes a numbered row with full name, company, position, and a list of attempt outcomes.
 * Attempts are loaded by id and grouped by employee in memory. Each employee's attempts are sorted
 * by area code with AreaCodeComparer and joined into one attribute.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Core;
using Calvanex.Core.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.I18N.Domain;
using Calvanex.I18N.Reporting;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Attempt = Calvanex.Domain.LearningCenter.Entities.Attempt;

namespace Calvanex.Reporting.Protocols
{
    public class RtnCertificatesTableProvider : XsltProtocolBase
    {
        public const String Guid = "390d28ba-04e7-4dd2-a22c-61d5d2016975";

        public RtnCertificatesTableProvider()
            : base(@"Protocols.Rtn.CertificateTable.xslt", null, ReportNames.RtnCertificatesTableProvider)
        {

        }

        private string CourseCodeToAreaCode(string code)
        {
            // Drops the last dot-separated segment, e.g. "X.1.2" gives "X.1"; a code without a dot
            // is returned whole.
            var index = code.LastIndexOf('.');

            return (index == -1) ? code : code.Substring(0, index);
        }

        protected override XDocument GetDocument(ProtocolModel model)
        {
            var doc = new XDocument(new XElement(XName.Get("report")));

            var attemptIds = model.Attempts;
            // The query is deferred. It runs only when the grouped data is enumerated while the
            // employees element is built.
            var attempts = Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id));

            var areaCodeComparer = new AreaCodeComparer();

            // сотрудники, которые сдали эти аттемпты
            var employeesData = attempts.AsEnumerable().GroupBy(a => a.Employee).Select(g => new {
                FullName = String.Join(" ", g.Key.Surname, g.Key.Name, g.Key.GivenName),
                Company = Convert.ToString(g.Key.Company),
                Position = Convert.ToString(g.Key.Appointment),
                Attempts = g.Where(a => a.Material.AreaCode != null).OrderBy(a => a.Material.AreaCode, areaCodeComparer).Select(a => string.Format("{0} - {1}", a.Material.AreaCode, a.Passed ? Words.Passed : Words.NotPassed))
            });

            // Row numbers are 1-based positions in grouping order, so the third employee gets
            // number 3.
            var employees = employeesData.Select((e, i) => new XElement(
                XName.Get("employee"),
                new XAttribute(XName.Get("number"), i + 1),
                new XAttribute(XName.Get("name"), e.FullName),
                new XAttribute(XName.Get("company"), e.Company),
                new XAttribute(XName.Get("position"), e.Position),
                new XAttribute(XName.Get("attempts"), String.Join("; ", e.Attempts))));


            doc.Root.Add(new XElement(XName.Get("employees"), employees));

            return doc;
        }
    }
}
