using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the profile list file (CalvanexPaths.ProfileListFile). Its layout is not in the
    /// checkout; it is read in its plainest form, the XML serialization of the entries:
    /// &lt;ArrayOfProfileXmlEntry&gt;&lt;ProfileXmlEntry&gt;&lt;Name/&gt;&lt;Periodicity/&gt;&lt;ExamEarlyAccessInDays/&gt;
    /// &lt;ExamAreas&gt;&lt;string/&gt;…&lt;/ExamAreas&gt;&lt;CourseCodes&gt;&lt;string/&gt;…&lt;/CourseCodes&gt;&lt;/ProfileXmlEntry&gt;…
    /// </summary>
    public class XmlProfileListProvider
    {
        private readonly string _fileName;

        public XmlProfileListProvider(string fileName)
        {
            _fileName = fileName;
        }

        public IEnumerable<ProfileXmlEntry> GetProfiles()
        {
            using (var stream = File.OpenRead(_fileName))
                return (List<ProfileXmlEntry>)new XmlSerializer(typeof(List<ProfileXmlEntry>)).Deserialize(stream);
        }
    }
}
