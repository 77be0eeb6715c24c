/*
 * Converts a test built from normatives to and from an encrypted protocol-buffers stream. On the
 * way out, the Map methods flatten the domain objects into contracts, and SerializeToStream writes
 * them through an encrypting stream. On the way in, DeserializeFromStream decrypts and reads a
 * TestFromNormativesContract, and the Unmap methods rebuild DTO objects from it. Questions refer
 * to their normative only by a Guid, so unmapping looks each normative up again through the
 * injected repository. A test written by one instance can therefore be read back only with a
 * crypto service that yields the matching transform and a repository that still holds those
 * normatives.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Normatives {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    using Calvanex.Courses.Security;
    using Calvanex.Domain.Catalogue.Entities;
    using Calvanex.Domain.Catalogue.Normatives;
    using Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto;
    using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;

    using JALNOTIX.Core.Security;

    using ProtoBuf;
    using ICryptoService = Calvanex.Courses.Security.ICryptoService;

    #endregion

    /// <summary>
    /// Mapping methods are virtual so a subclass can change how single pieces are mapped while
    /// keeping the stream format.
    /// </summary>
    public class OrmLiteNormativeExcerptSerializer : INormativeExcerptSerializer {
        #region Fields

        /// <summary>
        /// Supplies the encrypt and decrypt transforms; a new transform is requested for every
        /// stream.
        /// </summary>
        private readonly ICryptoService _cryptoService;

        /// <summary>
        /// Resolves normatives by unique id when question references are rebuilt during
        /// deserialization.
        /// </summary>
        private readonly INormativeRepository _normativeRepository;

        #endregion

        public OrmLiteNormativeExcerptSerializer(ICryptoService cryptoService, INormativeRepository normativeRepository) {
            if (cryptoService == null) {
                throw new ArgumentNullException("cryptoService");
            }

            if (normativeRepository == null) {
                throw new ArgumentNullException("normativeRepository");
            }

            this._cryptoService = cryptoService;
            this._normativeRepository = normativeRepository;
        }

        #region  Mapping to Dto

        /// <summary>
        /// A missing profession stays null in the contract. Only the Name survives the round trip,
        /// since UnmapProfession rebuilds a fresh Profession from it.
        /// </summary>
        protected virtual ProfessionContract MapProfession(Profession profession) {
            if (profession == null) {
                return null;
            }

            return new ProfessionContract {
                Name = profession.Name
           };
        }

        /// <summary>
        /// Re-keys the distribution by topic Id so it can be serialized. For example, {topic with
        /// Id 3: 0.4} becomes {3: 0.4}. ToDictionary throws if two topics share an Id.
        /// </summary>
        protected virtual IDictionary<int, double> MapTopicsDistribution(IDictionary<NormativeExcerptTopic, double> topicsDistribution) {
            return topicsDistribution.ToDictionary(k => k.Key.Id, v => v.Value);
        }

        protected virtual NormativeExcerptContract MapExcerpt(NormativeExcerpt excerpt) {
            return new NormativeExcerptContract {
                Name = excerpt.Name,
                Topics = this.MapExcerptTopics(excerpt.Topics)
           };
        }

        protected virtual NormativeExcerptTopicContract MapTopic(NormativeExcerptTopic topic) {
            return new NormativeExcerptTopicContract {
                Id = topic.Id,
                Name = topic.Name,
                Questions = this.MapExcerptTopicQuestions(topic.Questions)
           };
        }

        private List<NormativeExcerptTopicQuestionReferenceContract> MapExcerptTopicQuestions(IEnumerable<NormativeExcerptTopicQuestionReference> questions) {
            return questions.Select(this.MapQuestion).ToList();
        }

        /// <summary>
        /// The MaterialId written here is what UnmapQuestion later passes, as NormativeId, to the
        /// repository's GetByUniqueId.
        /// </summary>
        protected virtual NormativeExcerptTopicQuestionReferenceContract MapQuestion(NormativeExcerptTopicQuestionReference question) {
            return new NormativeExcerptTopicQuestionReferenceContract {
                NormativeId = question.Normative.MaterialId,
                QuestionId = question.QuestionId
           };
        }

        private List<NormativeExcerptTopicContract> MapExcerptTopics(IEnumerable<NormativeExcerptTopic> topics) {
            return topics.Select(this.MapTopic).ToList();
        }

        /// <summary>
        /// The excerpt and the distribution are mapped separately.
        /// UnmapExcerptAndTopicsDistribution joins them again by topic Id.
        /// </summary>
        protected virtual TestFromNormativesContract MapTestFromNormatives(ITestFromNormatives test) {
            return new TestFromNormativesContract {
                Excerpt = this.MapExcerpt(test.Excerpt),
                Profession = this.MapProfession(test.Profession),
                Code = test.Code,
                Name = test.Name,
                TopicsDistribution = this.MapTopicsDistribution(test.TopicsDistribution),

                QuestionsInTicket = test.QuestionsInTicket,
                TicketsAmount = test.TicketsAmount,
                AllowedMistakesCount = test.AllowedMistakesCount
           };
        }
        #endregion

        #region Unmapping from Dto
        /// <summary>
        /// The distribution dictionary starts empty and is sized to the incoming count. It is
        /// filled by UnmapExcerptAndTopicsDistribution once the topics themselves exist.
        /// </summary>
        protected virtual ITestFromNormatives UnmapTestFromNormatives(TestFromNormativesContract dto) {
            int topicsCount = dto.TopicsDistribution != null ? dto.TopicsDistribution.Count : 0;
            var result = new TestFromNormativesDto {
                Code = dto.Code,
                Name = dto.Name,
                Profession = this.UnmapProfession(dto.Profession),
                TopicsDistribution = new Dictionary<NormativeExcerptTopic, double>(topicsCount),
                AllowedMistakesCount = dto.AllowedMistakesCount,
                QuestionsInTicket = dto.QuestionsInTicket,
                TicketsAmount = dto.TicketsAmount
           };

            // This must run after the result is created, because it writes both Excerpt and
            // TopicsDistribution on it.
            this.UnmapExcerptAndTopicsDistribution(result, dto);

            return result;
        }

        protected virtual Profession UnmapProfession(ProfessionContract dto) {
            if (dto == null) {
                return null;
            }

            return new Profession {
                Name = dto.Name
           };
        }

        /// <summary>
        /// Excerpt and its Topics are read without null checks, so the contract must carry them.
        /// </summary>
        protected virtual void UnmapExcerptAndTopicsDistribution(TestFromNormativesDto target, TestFromNormativesContract source) {
            var topics = new List<NormativeExcerptTopic>();
            // The same topics list instance is passed to the excerpt and filled by the loop below.
            target.Excerpt = new NormativeExcerptDto(topics) {
                Name = source.Excerpt.Name
           };

            // One provider is built per call and shared by every topic and question in this test.
            var normativeProvider = new LazyNormativeProvider<Guid>(this._normativeRepository.GetByUniqueId);
            foreach (var topicDto in source.Excerpt.Topics) {
                var topic = this.UnmapTopic(id => normativeProvider.GetNormativeLazy(id).Value, topicDto);
                double percentage;
                // Only topics whose Id appears in the distribution get an entry, and distribution
                // ids with no matching topic are dropped. For example, distribution {3: 0.5, 7:
                // 0.5} with topics 3 and 5 gives {topic 3: 0.5}.
                if (source.TopicsDistribution != null && source.TopicsDistribution.TryGetValue(topic.Id, out percentage)) {
                    target.TopicsDistribution.Add(topic, percentage);
                }

                topics.Add(topic);
            }
        }

        /// <summary>
        /// A normative that cannot be resolved aborts the whole deserialization with
        /// InvalidOperationException, not just this question.
        /// </summary>
        protected virtual NormativeExcerptTopicQuestionReference UnmapQuestion(Func<Guid, Normative> normativeProvider, NormativeExcerptTopicQuestionReferenceContract dto) {
            Normative normative = normativeProvider(dto.NormativeId);
            if (normative == null) {
                throw new InvalidOperationException("Normative was not found");
            }

            return new NormativeExcerptTopicQuestionReferenceDto(normative, dto.QuestionId);
        }

        protected virtual NormativeExcerptTopic UnmapTopic(Func<Guid, Normative> normativeProvider, NormativeExcerptTopicContract dto) {
            // A contract with null Questions yields a topic from the parameterless constructor. An
            // empty list still goes through the list constructor.
            List<NormativeExcerptTopicQuestionReference> questions = dto.Questions?.Select(q => this.UnmapQuestion(normativeProvider, q)).ToList();
            if (questions == null) {
                return new NormativeExcerptTopicDto {
                    Id = dto.Id,
                    Name = dto.Name
               };
            }

            return new NormativeExcerptTopicDto(questions) {
                Id = dto.Id,
                Name = dto.Name
           };
        }
        #endregion

        #region INormativeExcerptSerializer Members
        public void SerializeToStream(ITestFromNormatives test, Stream outputStream) {
            var dto = this.MapTestFromNormatives(test);
            // Disposing the CryptoStream flushes the final encrypted block and, with this
            // constructor, also closes outputStream.
            using (Stream workingStream = new CryptoStream(outputStream, this._cryptoService.CreateCryptoTransform(CryptoDirection.Encrypt), CryptoStreamMode.Write)) {
                Serializer.Serialize(workingStream, dto);
            }
        }

        public ITestFromNormatives DeserializeFromStream(Stream inputStream) {
            TestFromNormativesContract dto = null;
            // The contract is read fully inside the using block, before the decrypting stream and
            // inputStream are closed.
            using (Stream workingStream = new CryptoStream(inputStream, this._cryptoService.CreateCryptoTransform(CryptoDirection.Decrypt), CryptoStreamMode.Read)) {
                dto = Serializer.Deserialize<TestFromNormativesContract>(workingStream);
            }

            // Unmapping happens after the stream is closed, but it may still query the normative
            // repository.
            return this.UnmapTestFromNormatives(dto);
        }
        #endregion
    }
}
