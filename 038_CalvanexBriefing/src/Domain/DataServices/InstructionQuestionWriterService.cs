/*
 * Replaces the questions stored in an instruction package on disk. Output is written to a sibling
 * file whose name has "_updated" before the extension; then the original is deleted and the new
 * file is moved into its place. The stream overload copies the existing instruction's source and
 * material info into a fresh writer, stores the uploaded template and parses questions from it.
 * The collection overload runs only when the existing instruction has no questions. If either one
 * throws, the partial new file is deleted and the exception is rethrown, so the original file is
 * kept.
 */
using Calvanex.Briefing.Instructions;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using JALNOTIX.Core;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class InstructionQuestionWriterService
    {
        /// <summary>
        /// Crypto service handed to every package writer, both through CreateWriter and through
        /// EipInstructionService.
        /// </summary>
        ICryptoService _service;
        /// <summary>
        /// The loader is resolved through the executing module's kernel on first use, not when the
        /// service is constructed.
        /// </summary>
        Lazy<EipInstructionLoader> _instructionLoader;
        private const string NewEIPMarker = "_updated";

        /// <summary>
        /// Used only by the collection overload; it passes both file names and the crypto service
        /// to the package writer factory.
        /// </summary>
        protected ICoursePackageWriter CreateWriter(string newFileName, string oldFileName)
        {
            return EcpCoursePackageWriter.GetWriterPreparedForCourseUpdate(newFileName, oldFileName, this._service);
        }

        public InstructionQuestionWriterService(ICryptoService service)
        {
            _service = service;
            _instructionLoader = new Lazy<EipInstructionLoader>(() => PContext.ExecutingModule.Kernel.Resolver.Resolve(() => new EipInstructionLoader()));
        }

        /// <summary>
        /// Returns the number of questions parsed from fileStream. Unlike the collection overload,
        /// it throws FileNotFoundException when the original file is missing. fileStream must be
        /// seekable, because it is read once to store the template and again to parse.
        /// </summary>
        public int WriteQuestions(string destination, Stream fileStream)
        {
            // Example: destination "safety.eip" gives "safety_updated.eip" under
            // BriefingPaths.Instructions, next to the original "safety.eip".
            string newMaterialFileName = Path.Combine(BriefingPaths.Instructions, Path.GetFileNameWithoutExtension(destination) + NewEIPMarker + Path.GetExtension(destination));
            string oldMaterialFileName = Path.Combine(BriefingPaths.Instructions, destination);
            if (!File.Exists(oldMaterialFileName))
            {
                throw new FileNotFoundException(oldMaterialFileName);
            }
            InstructionQuestiosParser parser = new InstructionQuestiosParser();
            string questionPrefix = string.Empty;
            MaterialInfo materialInfo;
            // Holds an in-memory copy of the instruction source, so the facade can be disposed
            // before the writer is built. The finally block disposes it on both success and
            // failure.
            MemoryStream instructionStream = new MemoryStream();
            int questionsCount = 0;
            try
            {
                // The facade is closed at the end of this block, before the new file is written,
                // so only the copied stream and materialInfo carry its content forward.
                using (IInstructionFacade instFacade = this._instructionLoader.Value.Load(destination))
                {
                    if (instFacade == null)
                    {
                        throw new ArgumentNullException("instFacade");
                    }
                    materialInfo = instFacade.MaterialInfo;
                    // The "number" parameter, when present, becomes the prefix handed to the
                    // parser; otherwise the prefix stays empty.
                    if (instFacade.MaterialInfo.Params != null && instFacade.MaterialInfo.Params.ContainsKey("number"))
                    {
                        questionPrefix = instFacade.MaterialInfo.Params["number"];
                    }
                    using (Stream instrStream = instFacade.OpenSourceStream())
                    {
                        instrStream.CopyTo(instructionStream);
                    }
                }
                var eipInstructionService = new EipInstructionService(this._service);
                using (var writer = eipInstructionService.CreateForWriteQuestion(materialInfo, instructionStream, newMaterialFileName))
                {
                    // Storing the upload as /.sourceTemplate consumes fileStream, so the next line
                    // rewinds it before parsing.
                    writer.WriteStream(PackagePartitionType.Course, fileStream, "/.sourceTemplate");
                    fileStream.Position = 0;
                    // Each parsed question is counted and written in parse order, and the total
                    // becomes both the stored questionsCount and the return value.
                    foreach (ParsedQuestion question in parser.Parse(fileStream, questionPrefix))
                    {
                        questionsCount++;
                        AddQuestion(writer, question);
                    }
                    MaterialAdditionalInfo additionalInfo = new MaterialAdditionalInfo();
                    additionalInfo.Params.Add("questionsCount", questionsCount.ToString());
                    writer.WriteObject(PackagePartitionType.Course, "/.additionalInfo", additionalInfo);
                }
            }
            catch
            {
                if (File.Exists(newMaterialFileName))
                {
                    File.Delete(newMaterialFileName);
                }
                throw;
            }
            finally
            {
                instructionStream.Dispose();
            }
            // The writer has already been disposed by its using block. Between the delete and the
            // move, no file exists at the original path.
            if (File.Exists(oldMaterialFileName))
            {
                File.Delete(oldMaterialFileName);
            }
            File.Move(newMaterialFileName, oldMaterialFileName);
            return questionsCount;
        }

        /// <summary>
        /// Returns without writing anything when the original file is missing, when the loader
        /// returns null, or when the instruction already has at least one question. None of these
        /// early returns creates the new file.
        /// </summary>
        public void WriteQuestions(string destination, IEnumerable<BriefingQuestion> questions)
        {
            string newMaterialFileName = Path.Combine(BriefingPaths.Instructions, Path.GetFileNameWithoutExtension(destination) + NewEIPMarker + Path.GetExtension(destination));
            string oldMaterialFileName = Path.Combine(BriefingPaths.Instructions, destination);
            if (!File.Exists(oldMaterialFileName))
            {
                return;
            }
            try
            {
                using (IInstructionFacade instFacade = this._instructionLoader.Value.Load(destination))
                {
                    if (instFacade == null || instFacade.Questions.Count > 0)
                    {
                        return;
                    }
                }
                using (var writer = CreateWriter(newMaterialFileName, oldMaterialFileName))
                {
                    AddQuestions(writer, questions);
                    MaterialAdditionalInfo additionalInfo = new MaterialAdditionalInfo();
                    // questions is enumerated a second time here, after AddQuestions, so it should
                    // be a collection that yields the same items each time.
                    additionalInfo.Params.Add("questionsCount", questions.Count().ToString());
                    writer.WriteObject(PackagePartitionType.Course, "/.additionalInfo", additionalInfo);
                }
            }
            catch
            {
                if (File.Exists(newMaterialFileName))
                {
                    File.Delete(newMaterialFileName);
                }
                throw;
            }
            if (File.Exists(oldMaterialFileName))
            {
                File.Delete(oldMaterialFileName);
            }
            File.Move(newMaterialFileName, oldMaterialFileName);
        }

        /// <summary>
        /// Writes each question's answer texts, question text and question stub under the same
        /// paths AddQuestion uses. Questions with no answers produce no entries.
        /// </summary>
        private void AddQuestions(ICoursePackageWriter w, IEnumerable<BriefingQuestion> questions)
        {
            foreach (var q in questions)
            {
                if (q.Answers.Any())
                {
                    string answersRoot = String.Format("/answers/{0}/", q.Id);
                    BriefingQuestionAnswerStub[] answers = new BriefingQuestionAnswerStub[q.Answers.Length];
                    for (int i = 0; i < q.Answers.Length; i++)
                    {
                        BriefingQuestionAnswer briefingQuestionAnswer = q.Answers[i];
                        // Each stub's Number is the answer's position in the array, while its text
                        // is stored under the answer's own Number property.
                        answers[i] = new BriefingQuestionAnswerStub
                        {
                            Number = i,
                            IsCorrect = briefingQuestionAnswer.IsCorrect,
                        };
                        w.WriteText(PackagePartitionType.Course, briefingQuestionAnswer.GetText(), answersRoot + briefingQuestionAnswer.Number);
                    }
                    w.WriteText(PackagePartitionType.Course, q.GetText(), string.Format("/questions/texts/{0}", q.Id));

                    BriefingQuestionStub questionStub = new BriefingQuestionStub
                    {
                        Id = q.Id,
                        AnswerType = q.AnswerType,
                        Answers = answers,
                        InstructionCode = q.InstructionCode,
                        InstructionItemNumbers = q.InstructionItemNumbers,
                        QuestionMainImg = q.QuestionMainImg,
                        Help = q.Help
                    };
                    w.WriteObject(PackagePartitionType.Course, string.Format("/questions/{0}", q.Id), questionStub);
                }
            }
        }

        /// <summary>
        /// Numbers the parsed answers 0, 1, 2… in order, overwriting AnswerStub.Number, so the text
        /// paths and stub numbers match. Example: three answers for question id Q go to
        /// /answers/Q/0, /answers/Q/1 and /answers/Q/2.
        /// </summary>
        private void AddQuestion(ICoursePackageWriter w, ParsedQuestion question)
        {
            BriefingQuestionStub qStub = question.QuestionStub;
            string answersRoot = String.Format("/answers/{0}/", qStub.Id);

            int num = 0;
            foreach (ParsedAnswer answer in question.Answers)
            {
                answer.AnswerStub.Number = num++;
                w.WriteText(PackagePartitionType.Course, answer.Text, answersRoot + answer.AnswerStub.Number.ToString());
            }
            w.WriteText(PackagePartitionType.Course, question.Text, string.Format("/questions/texts/{0}", qStub.Id));
            // This has to come after the numbering loop, so the stub array carries the renumbered
            // answers.
            qStub.Answers = question.Answers.Select(a => a.AnswerStub).ToArray();
            w.WriteObject(PackagePartitionType.Course, string.Format("/questions/{0}", qStub.Id), qStub);
        }

    }
}
