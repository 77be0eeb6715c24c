/*
 * Copies course questions, their answers and embedded images into the cached schema rows that exam
 * attempts use. The GetOrCreateCachedQuestion overloads all end in one private method. That method
 * looks a question up by UniqueId within a cached course; when it is absent, the method builds the
 * question with numbered answers, rewrites image links, inserts it, reads back its Id, inserts the
 * answers and re-reads the result. Images are decoded from base64 and deduplicated by MD5 hash
 * plus byte length, so identical images share one cached row. CreateCachedQuestion instead saves a
 * prepared question once per run, tracked by a key set that the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Calvanex.Courses;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Web;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class CachedQuestionFactory
    {
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly CachedTopicFactory _cachedTopicFactory;
        private readonly IOptimisticLockDisconnectedCachedImageSchemaRepository _optimisticLockDisconnectedCachedImageSchemaRepository;
        private readonly IOptimisticLockDisconnectedCachedQuestionSchemaRepository _optimisticLockDisconnectedCachedQuestionSchemaRepository;
        private readonly IOptimisticLockDisconnectedCachedAnswerSchemaRepository _optimisticLockDisconnectedCachedAnswerSchemaRepository;

        /// <summary>
        /// Created once in the constructor and reused for every image lookup; question repositories
        /// are instead passed in by callers or created per call.
        /// </summary>
        private readonly IRepository<CachedImageSchema, int> _cachedImagesRepository;
        /// <summary>
        /// One MD5 instance is reused for every image hash this factory computes.
        /// </summary>
        private readonly MD5 _md5;

        public CachedQuestionFactory(IRepositoryFactory repositoryFactory, CachedTopicFactory cachedTopicFactory, IOptimisticLockDisconnectedCachedImageSchemaRepository optimisticLockDisconnectedCachedImageSchemaRepository, IOptimisticLockDisconnectedCachedQuestionSchemaRepository optimisticLockDisconnectedCachedQuestionSchemaRepository, IOptimisticLockDisconnectedCachedAnswerSchemaRepository optimisticLockDisconnectedCachedAnswerSchemaRepository)
        {
            _repositoryFactory = repositoryFactory;
            _cachedTopicFactory = cachedTopicFactory;
            _optimisticLockDisconnectedCachedImageSchemaRepository = optimisticLockDisconnectedCachedImageSchemaRepository;
            _optimisticLockDisconnectedCachedQuestionSchemaRepository =
                optimisticLockDisconnectedCachedQuestionSchemaRepository;
            _optimisticLockDisconnectedCachedAnswerSchemaRepository =
                optimisticLockDisconnectedCachedAnswerSchemaRepository;
            _cachedImagesRepository = _repositoryFactory.CreateFor<CachedImageSchema, int>();
            _md5 = MD5.Create();
        }

        private static CachedAnswerSchema CreateCachedAnswer(CachedQuestionSchema question,
            CourseQuestionAnswer answer, int number)
        {
            // The answer references its question through QuestionMapped, and
            // GetOrCreateCachedQuestion inserts answers only after that question's Id has been
            // filled in.
            return new CachedAnswerSchema
            {
                IsCorrect = answer.IsCorrect,
                Number = number,
                Text = answer.Text,
                QuestionMapped = question
            };
        }

        /// <summary>
        ///     Сохраняет изображения вопроса из курса в БД и производит замену ссылку в вопросе и ответе на локальную
        /// </summary>
        protected virtual void CacheImages(CachedQuestionSchema cachedQuestion, int questionVersion,
            IDictionary<string, string> images)
        {
            // Each entry maps an image file name to base64 content; entries that fail to decode or
            // are empty get no identifier, and their links are left unchanged.
            foreach (var image in images)
            {
                var imageIdentifier = GetImageIdentifier(image.Key, image.Value);
                if (imageIdentifier.HasValue)
                {
                    // Example: for question UniqueId G, version 2 and key a.png stored as cached
                    // image 17, every /QuestionImages/G/2/a.png in the text, the main image and
                    // the answers becomes /CachedImages/17.
                    var src = string.Format("/QuestionImages/{0}/{1}/{2}", cachedQuestion.UniqueId, questionVersion,
                        image.Key);
                    var replacement = string.Format("/CachedImages/{0}", imageIdentifier);

                    cachedQuestion.Text = cachedQuestion.Text
                        .Replace(src, replacement);

                    // QuestionMainImg can be blank, so it is rewritten only when it has content.
                    if (!string.IsNullOrWhiteSpace(cachedQuestion.QuestionMainImg))
                    {
                        cachedQuestion.QuestionMainImg = cachedQuestion.QuestionMainImg
                            .Replace(src, replacement);
                    }

                    // Answers must already be in AnswersMapped to have their links rewritten,
                    // which is why the core GetOrCreateCachedQuestion adds them before calling
                    // this.
                    foreach (var answer in cachedQuestion.AnswersMapped)
                    {
                        answer.Text = answer.Text
                            .Replace(src, replacement);
                    }
                }
            }
        }

        protected virtual int? GetImageIdentifier(string name, string base64content)
        {
            var data = FromBase64(base64content);
            if (data == null || data.Length == 0)
            {
                return default(int?);
            }
            // The hash is stored as base64 text and paired with the byte length, so a lookup needs
            // both to match.
            var hash = Convert.ToBase64String(_md5.ComputeHash(data));

            var id = GetCachedImageIdBy(hash, data.Length);
            // Id 0 means no row matched: the lookup projects to int, and FirstOrDefault yields 0
            // when nothing is found.
            if (id == 0)
            {
                var image = new CachedImageSchema
                {
                    Data = data,
                    Hash = hash,
                    Length = data.Length,
                    Mime = MIME.ByPath(name)
                };

                // The image is inserted and its Id is then read back by hash and length; if that
                // read still finds nothing, the method returns null instead of 0.
                _optimisticLockDisconnectedCachedImageSchemaRepository.Insert(image);
                id = GetCachedImageIdBy(hash, data.Length);
            }
            if (id == 0)
            {
                return default(int?);
            }
            return id;
        }

        private int GetCachedImageIdBy(string hash, int length)
        {
            return _cachedImagesRepository.Where(i => i.Hash == hash && i.Length == length)
                .Select(i => i.Id)
                .FirstOrDefault();
        }

        /// <summary>
        ///     Возвращает кэшированный вопрос из БД, если его нет кэширует его
        /// </summary>
        public CachedQuestionSchema GetOrCreateCachedQuestion(IRepository<CachedQuestionSchema, int> questionRepository, CachedCourseSchema cachedCourse,
            CourseQuestion question)
        {
            // Passes the topic factory's method, so the question's topic is looked up or created
            // for cachedCourse from question.Topic.
            return GetOrCreateCachedQuestion(questionRepository, cachedCourse, _cachedTopicFactory.GetOrCreateCachedTopic, question);
        }

        /// <summary>
        ///     Сохраняет кэшированный ворпос и возвращает его с проеницированными ID
        /// </summary>
        public CachedQuestionSchema GetOrCreateCachedQuestion(CachedCourseSchema cachedCourse,
            CachedTopicSchema cachedTopic, CourseQuestion question)
        {
            var questionRepository = _repositoryFactory.CreateFor<CachedQuestionSchema, int>();
            return GetOrCreateCachedQuestion(questionRepository, cachedCourse, cachedTopic, question);
        }

        public CachedQuestionSchema GetOrCreateCachedQuestion(
            IRepository<CachedQuestionSchema, int> questionRepository, CachedCourseSchema cachedCourse, CachedTopicSchema cachedTopic,
            CourseQuestion question)
        {
            // The explicit topic's CourseMapped must be this cachedCourse, compared with !=;
            // otherwise the question would be filed under another course's topic.
            if (cachedTopic.CourseMapped != cachedCourse)
            {
                throw new InvalidOperationException("Topic must be a topic of provided course");
            }
            // Wraps the given topic in a factory that ignores its arguments, so the shared core
            // method never creates a topic on this path.
            return GetOrCreateCachedQuestion(questionRepository, cachedCourse, (t, c) => cachedTopic, question);
        }

        private CachedQuestionSchema GetOrCreateCachedQuestion(IRepository<CachedQuestionSchema, int> questionRepository,
            CachedCourseSchema cachedCourse, Func<CourseTopic, CachedCourseSchema, CachedTopicSchema> topicSchemaFactory,
            CourseQuestion question)
        {
            // A question is identified by its UniqueId together with the cached course Id reached
            // through its topic, so the same question in two cached courses gets two rows.
            var cachedQuestion = GetCachedQuestion(questionRepository, question.Id, cachedCourse.Id);
            if (cachedQuestion != null)
            {
                return cachedQuestion;
            }
            // The AnswerType cast converts between two enum types by numeric value.
            cachedQuestion = new CachedQuestionSchema
            {
                UniqueId = question.Id,
                Text = question.Text,
                QuestionMainImg = question.QuestionMainImg,
                AnswerType = (global::Calvanex.Domain.Common.Questions.CourseAnswerType)question.AnswerType,
                TopicMapped = topicSchemaFactory(question.Topic, cachedCourse)
            };
            // Answers are numbered from 1 in source order, so the third answer gets Number 3.
            foreach (var answer in question.Answers.Select((a, i) => CreateCachedAnswer(cachedQuestion, a, i + 1)))
            {
                cachedQuestion.AnswersMapped.Add(answer);
            }
            // Images are rewritten before the insert so the stored question and answer texts
            // already point to /CachedImages links.
            CacheImages(cachedQuestion, question.Version, question.Images);
            _optimisticLockDisconnectedCachedQuestionSchemaRepository.Insert(cachedQuestion);

            // The question's Id is read back and set on the instance before the answers are
            // inserted, since each answer references this question through QuestionMapped.
            cachedQuestion.Id = GetCachedQuestionId(questionRepository, question.Id, cachedCourse.Id);

            foreach (var a in cachedQuestion.AnswersMapped)
            {
                _optimisticLockDisconnectedCachedAnswerSchemaRepository.Insert(a);
            }
            // Re-reads the question so the caller gets the instance from questionRepository; if no
            // row matches, this returns null.
            cachedQuestion = GetCachedQuestion(questionRepository, question.Id, cachedCourse.Id);
            return cachedQuestion;
        }

        /// <summary>
        /// Filters through TopicMapped.CourseMapped.Id, so a question is found only when its topic
        /// is linked to that course.
        /// </summary>
        public static CachedQuestionSchema GetCachedQuestion(IRepository<CachedQuestionSchema, int> questionRepository,
            Guid uniqueId, int cachedCourseId)
        {
            return questionRepository.FirstOrDefault(c =>
                c.UniqueId == uniqueId && c.TopicMapped.CourseMapped.Id == cachedCourseId);
        }

        private static int GetCachedQuestionId(IRepository<CachedQuestionSchema, int> questionRepository,
            Guid uniqueId, int cachedCourseId)
        {
            // Projects only the Id; 0 means no matching row.
            return questionRepository.Where(c =>
                c.UniqueId == uniqueId && c.TopicMapped.CourseMapped.Id == cachedCourseId)
                .Select(e => e.Id).FirstOrDefault();
        }

        /// <summary>
        ///     Сохраняет кэшированный вопрос.
        /// </summary>
        /// <param name="questionRepository">Репозиторий для сохранения вопроса</param>
        /// <param name="question">Сохраняемый вопрос</param>
        /// <param name="uploadedQuestions">Ранее загруженные вопросы для предотвращения повторной загрузки</param>
        public void CreateCachedQuestion(IRepository<CachedQuestionSchema, int> questionRepository,
            CachedQuestionSchema question, int questionVersion, IDictionary<string, string> images,
            HashSet<string> uploadedQuestions)
        {
            if (questionRepository == null)
            {
                throw new ArgumentNullException("questionRepository");
            }
            if (question == null)
            {
                throw new ArgumentNullException("question");
            }
            // A null image set becomes empty, so CacheImages rewrites nothing.
            if (images == null)
            {
                images = new Dictionary<string, string>();
            }
            // The key joins UniqueId and cached course Id, for example G_5. HashSet.Add returns
            // false for a key already present, so a question repeated in the same run is neither
            // rewritten nor saved again. uploadedQuestions must be non-null, and
            // question.TopicMapped.CourseMapped must be set.
            var key = question.UniqueId + "_" + question.TopicMapped.CourseMapped.Id;
            if (uploadedQuestions.Add(key))
            {
                CacheImages(question, questionVersion, images);
                questionRepository.Save(question);
            }
        }

        private static byte[] FromBase64(string base64content)
        {
            // Null or malformed base64 makes Convert.FromBase64String throw; the exception is
            // swallowed and null is returned, which GetImageIdentifier treats as no image.
            byte[] result = null;
            try
            {
                result = Convert.FromBase64String(base64content);
            }
            catch
            {
                // Do nothing
            }
            return result;
        }
    }
}
