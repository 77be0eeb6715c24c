/*
 * Generates a test through the factory-selected generator and adds one GivenAnswer per chosen
 * question to the result. If a stored GivenAnswer with a serialized question already exists for
 * the same question id, its text, hash and serialized form are reused. Otherwise they are built
 * from the question's current content via the image cache factory and hashed with MD5. Finally it
 * copies the materials names onto the result and returns the updated history.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using System.Linq;

namespace Calvanex.Briefing.Domain.DataServices
{
    public class TestCreator
    {
        private readonly IRepository<GivenAnswer, int> _givenAnswerRepo;

        private IBriefingTestGeneratorFactory _generatorFactory;

        /// <summary>
        /// Built from the cached image repository; it turns a question into the form that is hashed
        /// and serialized.
        /// </summary>
        private BriefingImageCacheFactory imageFactory;

        public TestCreator(IRepository<GivenAnswer, int> givenAnswerRepo, IRepository<CachedImage, int> cachedImagesRepo, IBriefingTestGeneratorFactory generatorFactory)
        {
            _givenAnswerRepo = givenAnswerRepo;
            _generatorFactory = generatorFactory;
            imageFactory = new BriefingImageCacheFactory(cachedImagesRepo);
        }

        /// <summary>
        /// isPreshift is passed only to the factory, which decides which generator builds the test.
        /// </summary>
        public BriefingHistory CreateTest(BriefingTestResult result, int questionsCount, BriefingHistory history, bool isPreshift)
		{
			var res = _generatorFactory.Make(result, questionsCount, history, isPreshift).CreateRandomTest();

            //Определяем: в этом и прошлом тестированиях были одинаковые вопросы или нет? 
			foreach (var q in res.Questions)
			{
			    // Takes whichever matching record the repository yields first, and only counts
			    // records whose SerializedQuestion is not empty. The repository is queried once
			    // per question.
			    GivenAnswer prevGivenAnswer = _givenAnswerRepo.Where(x => x.QuestionUniqueId == q.Id && x.SerializedQuestion != null && x.SerializedQuestion != string.Empty).FirstOrDefault();
			    // The instruction reference is always rebuilt from the current question, even when
			    // the earlier text and serialization are reused.
			    var eipHandle = new
			    {
			        Code = q.InstructionCode,
			        ItemNumber = q.InstructionItemNumbers,
			        PageNumber = q.BriefingId,
			        EipId = q.InstructionId
			    };
			    var instructionReferenceInfo = JsonSerializer.SerializeToString(eipHandle);

                //Формируем GivenAnswer
                if (prevGivenAnswer == null) //не было прежних вопросов или по причине инструкции измененной или по причине вопрос-через-базу-поменяли
                {
                    var questionHelper = imageFactory.FormTestQuestion(q);

	                // The hash covers the content followed by the main image value, so a change to
	                // either one gives a different hash.
	                var textForHash = questionHelper.Content + questionHelper.QuestionMainImg;
					result.GivenAnswers.Add(new GivenAnswer
                    {
                        Result = result,
                        QuestionUniqueId = q.Id,
                        QuestionText = textForHash,
						QuestionTextHash = Hasher.ComputeMD5Hash(textForHash),
                        InstructionReferenceInfo = instructionReferenceInfo,
                        SerializedQuestion = JsonSerializer.SerializeToString(questionHelper)
                    });
                }
                else
                {
                    result.GivenAnswers.Add(new GivenAnswer
                    {
                        Result = result,
                        QuestionUniqueId = q.Id,
                        QuestionText = prevGivenAnswer.QuestionText,
                        QuestionTextHash = prevGivenAnswer.QuestionTextHash,
                        InstructionReferenceInfo = instructionReferenceInfo,
                        SerializedQuestion = prevGivenAnswer.SerializedQuestion
                    });
                }
            }

            result.MaterialsNames = res.SerializedMaterialsNames;

			return res.History;
		}

    }
}
