using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// The exam areas of the list file the catalogue generator writes (XmlExamAreasListSerializer:
    /// an area element with code and title attributes under the exam-areas root), in file order.
    /// Available only when the file exists.
    /// </summary>
    public class XmlExamAreasListProvider : IExamAreasListProvider
    {
        private readonly string _path;

        public XmlExamAreasListProvider(string path)
        {
            _path = path;
        }

        public bool IsAvailable
        {
            get { return File.Exists(_path); }
        }

        public IList<ExamAreaEntry> GetAreas()
        {
            return XDocument.Load(_path).Root.Elements("area")
                .Select(a => new ExamAreaEntry { Code = (string)a.Attribute("code"), Name = (string)a.Attribute("title") })
                .ToList();
        }
    }
}
