/*
 * Tests that course sources read back correctly, whether from an uploaded form stream or from zip
 * archives. The first test builds an XML course form in memory, parses it through
 * StreamCourseInfo, and checks that the source stream still gives back the exact uploaded bytes.
 * The other two tests build zips with the Zip helper, whose entries hold their own names as text,
 * so a file's contents show which entry it came from. They check that looking up training "T1" or
 * scorm "1" does not also take in "T10" or "10", whose paths begin with the same characters.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Storage.Stream;
using Calvanex.Courses.Generation.Storage.Zip;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace CoursesTests
{
    /// <summary>
    /// The sources of an uploaded course (034): a course form alone, or a zip with its files.
    /// </summary>
    public class CourseSourcesTests
    {
        /// <summary>
        /// The namespace given to every element of the form built below, from the root down to each
        /// answer text.
        /// </summary>
        private static readonly XNamespace Course = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2005-09-12T06:50:44";

        [Fact]
        public void Uploaded_form_without_help_and_description_is_parsed_and_read_again_whole()
        {
            // The form has no help or description elements, so the test can check how their
            // absence is read. The bytes are the UTF-8 of the document's text, kept so the reread
            // stream can be compared with them byte for byte.
            var form = Encoding.UTF8.GetBytes(new XDocument(new XElement(Course + "root",
                new XElement(Course + "curs", "E-1. Evacuation"),
                new XElement(Course + "temicursov", new XElement(Course + "temacursa",
                    new XElement(Course + "tktext", "Exits"),
                    new XElement(Course + "questions", new XElement(Course + "question",
                        new XElement(Course + "qtext", "Where is the exit?"),
                        new XElement(Course + "answer", new XElement(Course + "atext", "Left")),
                        new XElement(Course + "answer", new XElement(Course + "atext", "Right")))))))).ToString());
            var sources = new StreamCourseInfo(new MemoryStream(form), Guid.NewGuid(), 1);

            // The nested Single calls require exactly one topic holding exactly one question, as
            // built above.
            var question = Assert.Single(Assert.Single(sources.ParseCourseXml().Topics).Questions);
            // The question has no help element in the form, and its help still comes back as an
            // empty string rather than null.
            Assert.Equal("", question.Help);
            Assert.Equal(2, question.Answers.Length);

            var again = new MemoryStream();
            // The source stream is opened after parsing, so the equality below fails if parsing
            // left it advanced or altered.
            sources.OpenSourceStream().CopyTo(again);
            Assert.Equal(form, again.ToArray());
        }

        /// <summary>
        /// A zip of the entries named, each holding its own name.
        /// </summary>
        private static MemoryStream Zip(params string[] names)
        {
            var zip = new MemoryStream();
            // IsStreamOwner = false keeps the memory stream open when the zip output is disposed;
            // disposing writes the zip's central directory, and the stream is still needed
            // afterwards.
            using (var output = new ZipOutputStream(zip) { IsStreamOwner = false })
            {
                foreach (var name in names)
                {
                    output.PutNextEntry(new ZipEntry(name));
                    // Each entry's content is the UTF-8 of its own name, e.g.
                    // "E/itrainings/T1/training.json" holds exactly that text.
                    var bytes = Encoding.UTF8.GetBytes(name);
                    output.Write(bytes, 0, bytes.Length);
                }
            }
            // Rewound so the reader starts at the zip's first byte rather than at its end.
            zip.Position = 0;
            return zip;
        }

        [Fact]
        public void Training_of_a_zip_is_extracted_alone_from_file_entries_only()
        {
            // T1 and T10 share the prefix "E/itrainings/T1", so a lookup by prefix alone would
            // take both.
            var sources = new ZipCourseInfo(Zip("E/E.xml", "E/itrainings/T1/training.json", "E/itrainings/T10/training.json"), Guid.NewGuid(), 1);
            try
            {
                var training = (ZipTrainingInfo)sources.GetTrainingInfoFromCourse("E", "T1");

                // The file's text equals T1's entry name, which proves it was extracted from that
                // entry and not from T10's.
                Assert.Equal("E/itrainings/T1/training.json", File.ReadAllText(Path.Combine(training.DirectoryPath, "training.json")));
                // A folder at the training path with "0" appended would be the one a prefix match
                // on T10 could leave behind.
                Assert.False(Directory.Exists(training.DirectoryPath + "0"));
            }
            finally
            {
                // The temp directory is cleared even when an assertion fails.
                sources.ClearTempDirectory();
            }
        }

        [Fact]
        public void Scorm_of_a_zip_holds_only_the_files_of_its_own_code()
        {
            // "E/" is a directory entry, and scorm "1" has a sibling "10" with the same prefix.
            var zip = Zip("E/", "E/E.xml", "E/scorms/1/index.html", "E/scorms/10/index.html");

            var scorm = new Calvanex.Courses.Xml.ZipCourseInfo(zip, Guid.NewGuid()).GetScormInfo("1");

            // Exactly one entry comes back, and its path is relative to scorm 1's folder, so T10's
            // index.html is not among the results.
            Assert.Equal("index.html", Assert.Single(scorm.GetEntries()).RelativePath);
        }
    }
}
