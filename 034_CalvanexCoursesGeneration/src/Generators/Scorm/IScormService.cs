/*
 * Contract with one operation, Pack, which takes a source folder and a destination path and
 * returns nothing.
 */
using System.IO.Compression;
using System.Xml.Schema;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;
using Calvanex.Courses.Generation.Generators.Course;
using Topic = Calvanex.Courses.Generation.Tickets.Format.GeneratorDocument.Topic;

namespace Calvanex.Courses.Generation.Generators.Scorm
{
    public interface IScormService
    {
        void Pack(string sourceFolder, string destination);
    }
}
