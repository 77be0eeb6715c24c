/*
 * Builds an .ebp briefing package from a briefing document and an XML question file. Create parses
 * the questions first, then opens a writer on the destination and writes, in order, the material
 * info, the raw briefing source, the converted document and the questions. Image links in question
 * texts are rewritten to a briefing-scoped path that holds a placeholder for the question id,
 * which WriteQuestions then replaces for each question. If any step throws, the destination file
 * is deleted and the exception is rethrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System;
using Calvanex.Briefing.Package;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Courses.Xml;
using Calvanex.Docx;

namespace Calvanex.Briefing.Briefings
{
    public class EbpBriefingService : IBriefingService
    {
        /// <summary>
        /// Placeholder put into question image URLs during parsing, because the img-src transformer
        /// only receives the source value and not the question. It is replaced in the answer and
        /// question texts.
        /// </summary>
        private const string QuestionIdSubstitution = "{{question-id-substitution}}";
        private static Regex _clearTagsRegex;
        private static Regex _clearEmptyTagsRegex;
        private ICryptoService _service;

        static EbpBriefingService()
        {
            // The pattern is non-greedy, so each tag is removed on its own and the text between
            // tags stays: '<b>a</b>, b' becomes 'a, b'.
            _clearTagsRegex = new Regex("<.*?>");
            // Matches an opening tag followed only by whitespace and a closing tag, such as '<p>
            // </p>'. One pass removes only the innermost level, so '<p><b></b></p>' becomes
            // '<p></p>'.
            _clearEmptyTagsRegex = new Regex(@"<[^>/]+>\s*</[^>]+>");
        }

        public EbpBriefingService(ICryptoService service)
        {
            _service = service;
        }

        /// <summary>
        /// Opens the package writer on the destination with the injected crypto service. Being
        /// virtual, it can be overridden to supply another writer.
        /// </summary>
        protected virtual ICoursePackageWriter CreateWriter(string fileName)
        {
            return new EcpCoursePackageWriter(fileName, this._service, true, true);
        }

        protected virtual void WriteQuestions(ICoursePackageWriter w, IEnumerable<CourseQuestion> questions)
        {
            const string questionsDirectory = "/questions/";
            const string questionTextsDirectory = questionsDirectory + "texts/";

            foreach (CourseQuestion question in questions)
            {
                // Questions without answers are skipped entirely, so their images, text and stub
                // are not written.
                if (question.Answers.Any())
                {
                    // Answers and images get a folder per question id, so files from different
                    // questions never share a path.
                    var answersDirectory = string.Format("/answers/{0}/", question.Id);
                    var imagesDirectory = string.Format("/questions/images/{0}/", question.Id);

                    var answers = new BriefingQuestionAnswerStub[question.Answers.Length];
                    for (int i = 0; i < question.Answers.Length; i++)
                    {
                        CourseQuestionAnswer answer = question.Answers[i];
                        answers[i] = new BriefingQuestionAnswerStub { Number = answer.Id, IsCorrect = answer.IsCorrect };
                        // The answer text loses empty tag pairs and gets its placeholder replaced,
                        // then is stored under /answers/{questionId}/{answerId}. Only the number
                        // and correctness go into the stub.
                        w.WriteText(PackagePartitionType.Course, _clearEmptyTagsRegex.Replace(answer.Text, "").Replace(QuestionIdSubstitution, question.Id.ToString()), answersDirectory + answer.Id.ToString());
                    }

                    foreach (KeyValuePair<string, string> image in question.Images)
                    {
                        // Image values are base64 text. Malformed data throws FormatException,
                        // which aborts Create and deletes the destination.
                        byte[] content = Convert.FromBase64String(image.Value);
                        w.WriteBytes(PackagePartitionType.Course, content, imagesDirectory + image.Key);
                    }

                    // The question text gets the same cleanup and is stored under
                    // /questions/texts/{id}.
                    w.WriteText(PackagePartitionType.Course, _clearEmptyTagsRegex.Replace(question.Text, "").Replace(QuestionIdSubstitution, question.Id.ToString()), questionTextsDirectory + question.Id.ToString());

                    // Help is stripped of tags and split on commas and semicolons. For example,
                    // '<p>Code7; 2, 5</p>' gives 'Code7', '2', '5'. Empty pieces are dropped
                    // before trimming, so a whitespace-only piece survives as an empty token.
                    var tokens = _clearTagsRegex.Replace(question.Help, "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim());
                    var key = questionsDirectory + question.Id.ToString();
                    // The first token becomes the instruction code and the rest become the item
                    // numbers. With no tokens, the code falls back to the topic name and the item
                    // list is empty. Help keeps its original markup.
                    var value = new BriefingQuestionStub
                    {
                        Id = question.Id,
                        AnswerType = question.AnswerType,
                        Answers = answers,
                        InstructionCode = tokens.FirstOrDefault() ?? question.Topic.Name,
                        InstructionItemNumbers = tokens.Skip(1).ToArray(),
                        Help = question.Help
                    };

                    w.WriteObject(PackagePartitionType.Course, key, value);
                }
            }
        }

        public MaterialInfo Create(string briefingFileName, string questionsFileName, string profession, int questionsCount, int period, string destination)
        {
            try
            {
                // One new guid identifies the material and scopes every rewritten image path, both
                // in the questions and in the document.
                Guid guid = Guid.NewGuid();

                var parser = new XmlCourseDomParser();

                // An image src of 'pic.png' becomes
                // '/!/briefings/{guid}/questions/images/{{question-id-substitution}}/pic.png'. The
                // last folder then matches the per-question image folder WriteQuestions writes
                // into.
                parser.Transformer.TransformImgSrc(s => string.Format("/!/briefings/{0}/questions/images/{1}/{2}", guid, QuestionIdSubstitution, s));


                IEnumerable<CourseQuestion> questions;
                string sourceName;
                MaterialInfo result;

                using (var fileStream = File.Open(questionsFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    var dom = parser.Parse(fileStream);
                    // The query is deferred and only enumerated in WriteQuestions, after this
                    // question file stream has been closed.
                    questions = dom.Topics.SelectMany(t => t.Questions);
                    sourceName = dom.Name;
                }

                // The writer is disposed when the using block ends. On failure it is disposed
                // before the catch block deletes the file.
                using (var w = CreateWriter(destination))
                {
                    var documentWriter = new LinkRewriteDocumentPackager(w, guid.ToString());

                    using (var briefingFileStream = File.Open(briefingFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The info records the guid, the current time, a hash of the briefing file
                        // and the question source name. Profession, question count and period are
                        // stored as string params.
                        result = new MaterialInfo(guid, DateTime.Now, Hasher.ComputeHash(briefingFileStream), sourceName)
                        {
                            Params =
                                        {
                                            ["profession"] = profession,
                                            ["questionsCount"] = questionsCount.ToString(),
                                            ["briefingPeriod"] = period.ToString()
                                        }
                        };
                        // The parts are written in this order: /.info, then the raw briefing under
                        // /.source, then the converted document at the root.
                        w.WriteObject(PackagePartitionType.Course, "/.info", result);
                        w.WriteStream(PackagePartitionType.Course, briefingFileStream, "/.source");
                        documentWriter.WriteDocument(briefingFileStream, "/");

                        WriteQuestions(w, questions);
                    }

                    return result;
                }
            }
            catch
            {
                // Removes the partly written package, including any file that already sat at the
                // destination. The bare throw rethrows the original exception.
                if (File.Exists(destination))
                    File.Delete(destination);

                throw;
            }
        }

        /// <summary>
        /// Packager that retargets links in the converted document. Hyperlinks point to instruction
        /// pages named by file, and images point to this briefing's image folder.
        /// </summary>
        private class LinkRewriteDocumentPackager : DocumentPackager
        {
            public LinkRewriteDocumentPackager(ICoursePackageWriter writer, string name): base(writer)
            {
                _name = name;
            }

            protected virtual string HyperlinkHrefTransformer(string href)
            {
                // 'docs/Fire%20Safety.docx' unescapes and yields '/!/instructions/Fire Safety'. A
                // null href yields '/!/instructions/'.
                var val = href == null ? null : Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(href));

                return string.Format("/!/instructions/{0}", val);
            }

            protected virtual string ImgSrcTransformer(string href)
            {
                // Only the file name is kept, so 'media/image1.png' becomes
                // '/!/briefings/{name}/images/image1.png'.
                return string.Format("/!/briefings/{0}/images/{1}", _name, Path.GetFileName(href));
            }

            /// <summary>
            /// Registers both transformers on the document produced by the base conversion before
            /// returning it.
            /// </summary>
            protected override DocxDocument ConvertDocument(Stream source)
            {
                var result = base.ConvertDocument(source);
                result.Transformer.TransformHyperlinkHref(this.HyperlinkHrefTransformer);
                result.Transformer.TransformImgSrc(this.ImgSrcTransformer);

                return result;
            }

            /// <summary>
            /// Guid string of the briefing, used as the folder segment in image paths.
            /// </summary>
            private string _name;
        }
    }
}
