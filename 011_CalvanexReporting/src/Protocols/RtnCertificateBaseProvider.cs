/*
 * Builds the XML that an XSLT certificate report is rendered from: the commission chairman, one
 * employee taken from the selected attempts, and that employee's passed course codes grouped by
 * area. Subclasses supply only the stylesheet resource name and the report title through the
 * constructor. GetDocument overrides the base hook and uses CourseCodeToAreaCode to group the
 * codes.
 */
namespace Calvanex.Reporting.Protocols
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using Domain.LearningCenter.Entities;
    using JALNOTIX.Core.Data;

    public abstract class RtnCertificateBaseProvider : XsltProtocolBase
    {
        /// <summary>
        /// The second base argument is always null here, so subclasses can only choose the
        /// stylesheet resource and the title.
        /// </summary>
        protected RtnCertificateBaseProvider(string resourceName, string resourceTitle)
            : base(resourceName, null, resourceTitle) { }

        // Метод выдран из Orl
        private String CourseCodeToAreaCode(string code)
        {
            // Drops the last dot-separated segment, e.g. "X.1.2" gives "X.1"; a code with no dot
            // is returned whole.
            var index = code.LastIndexOf('.');

            return (index == -1) ? code : code.Substring(0, index);
        }

        // Метод выдран и из Orl
        private String AreaCodeToSubNumber(string code)
        {
            // Keeps only the text after the last dot, e.g. "X.1.2" gives "2"; a code with no dot
            // is returned whole.
            var index = code.LastIndexOf('.');

            return (index == -1) ? code : code.Substring(index + 1);
        }

        protected override XDocument GetDocument(ProtocolModel model)
        {
            var doc = new XDocument(new XElement(XName.Get("report")));

            // The chairman is the first commissioner of the model's commission that is flagged
            // IsChairman; if there is none, no chairman element is written.
            var chairman = Repository.Of<Commissioner>().FirstOrDefault(c => c.Commission.Id == model.CommissionId && c.IsChairman);
            if (chairman != null)
            {
                doc.Root.Add(new XElement(XName.Get("chairman"), new XAttribute(XName.Get("name"), chairman.FullName),
                    new XAttribute(XName.Get("position"), chairman.Position)));
            }

            // When Attempts is null, the report holds at most the chairman, with no employee or
            // results.
            var attemptIds = model.Attempts;
            if (attemptIds != null)
            {
                // Attempts are grouped by employee and only the first group is kept, so the
                // certificate describes a single employee even if the ids belong to several.
                var employeeAttempts = Repository.Of<Attempt>().Where(a => attemptIds.Contains(a.Id)).AsEnumerable().GroupBy(a => a.Employee).FirstOrDefault();
                if (employeeAttempts != null)
                {
                    doc.Root.Add(new XElement(XName.Get("employee"), new XAttribute(XName.Get("name"), employeeAttempts.Key.Name),
                        new XAttribute(XName.Get("surname"), employeeAttempts.Key.Surname),
                        new XAttribute(XName.Get("givenName"), employeeAttempts.Key.GivenName),
                        new XAttribute(XName.Get("position"), Convert.ToString(employeeAttempts.Key.Appointment)),
                        new XAttribute(XName.Get("company"), Convert.ToString(employeeAttempts.Key.Company))));

                    // Attempts without an area code are skipped, and the rest are grouped by their
                    // code minus its last segment. Each area lists its passed codes, separated by
                    // commas: passed "X.1" and "X.3" under "X" give "X.1, X.3". An area with no
                    // passes gets an empty result.
                    var results = employeeAttempts.Where(a => a.Material.AreaCode != null).GroupBy(a => CourseCodeToAreaCode(a.Material.AreaCode)).Select(g => new XElement(XName.Get("area"),
                        new XAttribute(XName.Get("name"), g.Key),
                        new XAttribute(XName.Get("result"), String.Join(", ", g.Where(a => a.Passed).Select(a => a.Material.AreaCode)))
                    ));

                    doc.Root.Add(new XElement(XName.Get("results"), results));
                }
            }

            return doc;
        }
    }
}
