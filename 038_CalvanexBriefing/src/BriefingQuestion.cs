/*
 * Wraps a briefing question built from a stub. The answers, image markup, answer type and
 * instruction references are copied at construction, while the question text stays in the material
 * package until it is needed. Each answer gets the question's Id so it can find its own text file.
 * GetText and RenderText open the lazily resolved file anew on every call, so no stream is held
 * between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing
{
    public class BriefingQuestion : UniqueObject
    {
        /// <summary>
        /// The package lookup runs on the first GetText or RenderText call, not in the constructor;
        /// Lazy then keeps the resolved PackageFile for later calls.
        /// </summary>
        private readonly Lazy<PackageFile> _file;

        public BriefingQuestion(BriefingQuestionStub stub, IMaterialDirectoryFacade facade)
            : base(stub.Id, 1)
        {
            // ToArray builds the answers once, so every read of Answers returns the same instances
            // and their cached file lookups.
            this.Answers = stub.Answers.Select(a => new BriefingQuestionAnswer(stub.Id, a, facade)).ToArray();
            this.QuestionMainImg = stub.QuestionMainImg;
            this.AnswerType = stub.AnswerType;
            this.InstructionCode = stub.InstructionCode;
            this.InstructionItemNumbers = stub.InstructionItemNumbers;
            this.Help = stub.Help;

            // The path is the fixed prefix plus the Guid in its default hyphenated form, for
            // example /questions/texts/ followed by the 36-character id.
            _file = new Lazy<PackageFile>(() => facade.MaterialDirectory.GetFile("/questions/texts/" + stub.Id));
        }

        public virtual String QuestionMainImg { get; private set; }

        public CourseAnswerType AnswerType { get; private set; }
        public BriefingQuestionAnswer[] Answers { get; private set; }

        /// <summary>
        /// Код документа.
        /// </summary>
        public string InstructionCode { get; private set; }

        public string Help { get; private set; }

        /// <summary>
        /// Номер нарушенного пункта.
        /// </summary>
        public string[] InstructionItemNumbers { get; private set; }

        /// <summary>
        /// Идентификатор инструктажа.
        /// </summary>
        public virtual int? BriefingId { get; set; }

        /// <summary>
        /// Идентификатор вида инструктажа.
        /// </summary>
        public virtual int? InstructionId { get; set; }

        /// <summary>
        /// Получить текст вопроса.
        /// </summary>
        public string GetText()
        {
            using (var stream = _file.Value.Open())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Отобразить текст вопроса.
        /// </summary>
        public void RenderText(Stream output)
        {
            // The raw bytes of the text file are copied first, then QuestionMainImg is appended as
            // UTF-8; a null or empty image value gives zero bytes, so nothing is appended.
            using (var stream = _file.Value.Open())
                stream.CopyTo(output);

            var imgBlock = Encoding.UTF8.GetBytes(this.QuestionMainImg ?? string.Empty);
            if (imgBlock.Length != 0)
                output.Write(imgBlock, 0, imgBlock.Length);
        }
    }
}
