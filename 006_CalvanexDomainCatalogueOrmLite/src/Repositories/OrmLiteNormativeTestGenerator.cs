/*
 * Generates a personal test from a branch built out of normatives, hands it to the course service,
 * and records the result as a new course material. Generate drives the sequence: it numbers the
 * version from existing materials with the branch GUID, derives the output path, and builds a
 * facade whose topics and questions come from stored topic percentages and normative files. It
 * then creates the tickets, inserts the material row and stores the version on the branch. All
 * database work uses the caller's connection, so any transaction belongs to the caller, and each
 * protected step is virtual and can be overridden.
 */
using System;
using Calvanex.Courses.Model.Dto;
using System.Data;
using System.IO;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Generation.Aggregation;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using ServiceStack.OrmLite;
using MaterialType = Calvanex.Domain.Catalogue.MaterialType;
using JALNOTIX.Core;
using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;
using CourseArea = Calvanex.Courses.CourseArea;
using CourseAreaReference = Calvanex.Courses.CourseAreaReference;
using CourseSource = Calvanex.Courses.CourseSource;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteNormativeTestGenerator : INormativeTestGenerator
    {
        /// <summary>
        /// "order" is quoted because ORDER is an SQL keyword. The row gives the parent branch's
        /// GUID, name and position for the course area.
        /// </summary>
        internal const string GetParentNodeNameAndGuid = @"SELECT UniqueId, Name, ""order"" FROM Branches WHERE Id = @branchId;";

        /// <summary>
        /// Returns one row per question per topic, limited to this node's excerpts and to the
        /// generated branch. The percent column is the share assigned to that topic on this branch,
        /// and m.FileName names the normative file that holds the question.
        /// </summary>
        private const string GetQuestionsDistributionQuery = @"SELECT net.Id as TopicId, net.Name as TopicName, netq.QuestionId, m.FileName, netp.""percent"" FROM NormativeExcerptTopicPercents netp INNER JOIN Branches b ON netp.GeneratedFromNormativesUserMaterialBranchId = b.Id INNER JOIN NormativeExcerptTopics net ON net.Id = netp.NormativeExcerptTopicId INNER JOIN NormativeExcerpts ne ON net.ExcerptId = ne.Id INNER JOIN NormativeExcerptTopicQuestions netq ON netq.NormativeExcerptTopicId = net.Id INNER JOIN Materials m ON m.Id = netq.ConcreteNormativeId WHERE ne.NodeId = @nodeId AND b.Id = @branchId AND b.Type = 'GeneratedFromNormativeMaterialBranch'";
        
        private NodeData _nodeData;
        private global::Calvanex.Core.IMaterialRepository<Calvanex.Courses.INormativeFacade> _facadeRepository;
        /// <summary>
        /// Builds a ticket generator from the branch DTO on each Generate call.
        /// </summary>
        private Courses.Generation.Tickets.ITicketGeneratorFactory<Calvanex.Courses.TopicDto, Guid, TicketDto> _ticketGeneratorFactory;
        private Courses.Generation.Generators.Course.ICourseService _courseService;
        private IActivationNumberProvider _activationNumberProvider;
        
        /// <summary>
        /// Every dependency is required, and a null one fails with ArgumentNullException at
        /// construction.
        /// </summary>
        public OrmLiteNormativeTestGenerator(NodeData nodeData, global::Calvanex.Core.IMaterialRepository<Calvanex.Courses.INormativeFacade> facadeRepository, ITicketGeneratorFactory<TopicDto, Guid, TicketDto> ticketGeneratorFactory, ICourseService courseService, IActivationNumberProvider activationNumberProvider)
        {
            if (nodeData == null)
                throw new ArgumentNullException("nodeData");
            if (facadeRepository == null)
                throw new ArgumentNullException("facadeRepository");
            if (ticketGeneratorFactory == null)
                throw new ArgumentNullException("ticketGeneratorFactory");
            if (courseService == null)
                throw new ArgumentNullException("courseService");
            if (activationNumberProvider == null)
                throw new ArgumentNullException("activationNumberProvider");
            _nodeData = nodeData;
            _facadeRepository = facadeRepository;
            _ticketGeneratorFactory = ticketGeneratorFactory;
            _courseService = courseService;
            _activationNumberProvider = activationNumberProvider;
        }

        protected virtual int GetTestVersion(IDbConnection db, Guid guid)
        {
            // Counts every material row that already carries this GUID, so with two earlier
            // versions stored the new one is 3. Generate takes this count before it inserts the
            // new row.
            return (int)db.Count<Material>(m => m.MaterialId == guid) + 1;
        }
        
        protected virtual CourseAreaReference GetCourseAreaReference(IDbConnection db, GeneratedFromNormativesMaterialBranchDto dto)
        {
            // First throws if the parent branch row is missing, so a branch without a valid
            // ParentId cannot be generated.
            var parentNode = db.Query<GetBranchNameAndUidDto>(GetParentNodeNameAndGuid, new { branchId = dto.ParentId }).First();
            // The parent branch becomes a personal normative area, and the branch's own Order
            // positions the test inside it.
            return new CourseAreaReference(new CourseArea(parentNode.UniqueId, parentNode.Name, parentNode.Order, CourseArea.PersonalNormativeArea), string.Empty, dto.Order);
        }
        
        protected virtual AggregatableNormativeTestFacade GetNormativeTestFacade(IDbConnection db, GeneratedFromNormativesMaterialBranchDto dto, int version)
        {
            var courseAreaReference = GetCourseAreaReference(db, dto);
            // Rows are grouped by topic. Because QuestionsDistributionKey compares only Id, the
            // name and percent of the first row in each group are the ones kept.
            var questionsDistribution = db.Query<GetGeneratedFromNormativesQuestionsDistributionDto>(GetQuestionsDistributionQuery, new { branchId = dto.Id, nodeId = (_nodeData.Id) }).GroupBy(k => MapQuestionsDistributionKey(k)).ToDictionary(k => k.Key, v => v.Select(v2 => MapQuestionsDistributionValue(v2)).ToList());
            var result = new AggregatableNormativeTestFacade(dto.Code, dto.Name, dto.UniqueId, version, courseAreaReference);
            foreach (var item in questionsDistribution)
            {
                // Each topic gets its stored percentage, and its description is left empty.
                var topic = result.AddTopic(item.Key.Name, string.Empty, item.Key.Percent);
                foreach (var question in item.Value)
                {
                    // Each question loads its normative file by name and takes the question with
                    // the stored id from it.
                    var facade = _facadeRepository.Load(question.FileName);
                    var normativeQuestion = facade.Questions.GetById(question.QuestionId);
                    topic.AddQuestion(normativeQuestion);
                }
            }
            return result;
        }
        
        protected virtual QuestionsDistributionKey MapQuestionsDistributionKey(GetGeneratedFromNormativesQuestionsDistributionDto dto)
        {
            return new QuestionsDistributionKey() { Id = dto.TopicId, Name = dto.TopicName, Percent = dto.Percent };
        }

        protected virtual QuestionsDistributionValue MapQuestionsDistributionValue(GetGeneratedFromNormativesQuestionsDistributionDto dto)
        {
            return new QuestionsDistributionValue() { QuestionId = dto.QuestionId, FileName = dto.FileName };
        }
        
        protected class QuestionsDistributionKey
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public double Percent { get; set; }

            /// <summary>
            /// Equality and hash use only Id, so grouping merges all rows of one topic whatever
            /// their name or percent.
            /// </summary>
            public override bool Equals(object obj)
            {
                return Id.Equals(((QuestionsDistributionKey)obj).Id);
            }
            
            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }
        }

        protected class QuestionsDistributionValue
        {
            public Guid QuestionId { get; set; }
            public string FileName { get; set; }
        }
        
        protected virtual string GetTestOutputFileName(Guid guid, int version)
        {
            // For example, version 3 of branch GUID g gives GeneratedFromNormatives_g.3.ecp in
            // this node's courses folder.
            return Path.Combine(CalvanexPaths.OfNode(_nodeData.Name).Courses, string.Format("{0}_{1}.{2}.ecp", CourseSource.GeneratedFromNormatives, guid, version));
        }

        protected virtual CreateUserCourseDto CreateGeneratedTestDto(TestGenerationResult result, string fileName, int ticketsCount)
        {
            string checksum;
            // Uses the generator's "hash" parameter as the checksum and falls back to the course
            // id text when that parameter is absent.
            if (!result.CourseInfo.Params.TryGetValue("hash", out checksum))
                checksum = result.CourseInfo.Id.ToString();
            // A path under the default courses folder is stored relative to it, with leading
            // separators trimmed. Any other path is kept whole.
            if (fileName.StartsWith(CalvanexPaths.Default.Courses))
                fileName = fileName.Substring(CalvanexPaths.Default.Courses.Length).Trim(Path.DirectorySeparatorChar);
            // The row is a course material credited to this node, with no SCORMs or documents, the
            // requested ticket count and the generator's question count. UploadDate is local time.
            return new CreateUserCourseDto() { MaterialId = result.CourseInfo.Id, Version = result.CourseInfo.Version, Checksum = checksum, DateIssued = result.CourseInfo.Timestamp, UploadDate = (DateTime.Now), Code = result.CourseInfo.Code, Name = result.CourseInfo.Name, CourseSource = CourseSource.GeneratedFromNormatives, MaterialType = MaterialType.Course, ActivationNumber = _activationNumberProvider.ActivationNumber, FileName = fileName, UserCourseCreatorNodeId = (_nodeData.Id), CourseHasScorms = false, CourseHasDocuments = false, CourseTicketsCount = ticketsCount, CourseQuestionsCount = result.QuestionsCount };
        }
        
        public int Generate(IDbConnection db, GeneratedFromNormativesMaterialBranchDto dto)
        {
            var version = this.GetTestVersion(db, dto.UniqueId);
            var guid = dto.UniqueId;
            var outputFileName = this.GetTestOutputFileName(guid, version);
            var testFacade = GetNormativeTestFacade(db, dto, version);
            // The generator is created in TicketsCountRatio mode from the branch settings.
            var ticketGenerator = _ticketGeneratorFactory.Create(dto, TopicDistributionType.TicketsCountRatio);
            // GenerateTest receives the facade, the output path and the ticket generator. Its
            // result supplies the course info and question count for the material row.
            var result = _courseService.GenerateTest(testFacade, outputFileName, ticketGenerator);
            var createdTestDto = this.CreateGeneratedTestDto(result, outputFileName, dto.TicketsAmount);
            db.Insert(createdTestDto); 
            // Records the new version number on the branch after the material row is inserted.
            db.Update<Branch>(new UpdateGeneratedVersionsCount() { UserMaterialBranchGeneratedVersionsCount = version }, b => b.Id == dto.Id);
            // Returns the id the connection reports as last inserted, read after the branch
            // update.
            return (int)db.GetLastInsertId();
        }
    }
}
