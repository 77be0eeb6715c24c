/*
 * Represents one answer of a briefing question. Its number and correctness come from the stub,
 * while its text is read from the package on demand. The file is resolved once and reopened on
 * each GetText or RenderText call.
 */
using System;
using System.IO;
using System.Text;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing
{
    public class BriefingQuestionAnswer
    {
        private Lazy<PackageFile> _file;

        public BriefingQuestionAnswer(Guid questionId, BriefingQuestionAnswerStub stub, IMaterialDirectoryFacade facade)
        {
            this.Number = stub.Number;
            this.IsCorrect = stub.IsCorrect;

            // The lambda reads Number when it first runs, after Number is set above; for example,
            // question id G and number 3 give /answers/G/3.
            _file = new Lazy<PackageFile>(() => facade.MaterialDirectory.GetFile(String.Format("/answers/{0}/{1}", questionId, this.Number)));
        }

        public int Number { get; private set; }
        public bool IsCorrect { get; private set; }

        public void RenderText(Stream output)
        {
            using (var stream = _file.Value.Open())
                stream.CopyTo(output);
        }

        public string GetText()
        {
            using (var stream = _file.Value.Open())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
