/*
 * Produces new user-generated course versions for a branch and records each one as a materials
 * row. Both Generate overloads take the next version as one above the highest stored for the
 * branch's UniqueId and resolve the branch's course area. They build a file name from source, id
 * and version, have the course service write the file, insert a CreateUserCourseDto built by
 * CreateDto, and store the version on the branch. One overload assembles a test from weighted
 * course facades; the other regenerates tickets from an existing course file. GenerateFake inserts
 * a row with placeholder values and writes no file.
 */
using System;
using Calvanex.Courses.Model;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using JALNOTIX.Core;
using ServiceStack.OrmLite;
using Calvanex.Domain.Common;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Courses.Generation.Aggregation;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Courses.Generation.Tickets;
using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteTestGenerator : ITestGenerator
    {
        private readonly NodeData _nodeData;
        private readonly ICourseService _courseService;
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        private readonly IActivationNumberProvider _activationNumberProvider;
        private readonly ITicketGeneratorFactory<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> _ticketGeneratorAggregatable;
        /// <summary>
        /// COALESCE turns the empty MAX of a material with no versions into 0, so its first
        /// generated version is 1.
        /// </summary>
        private const string _maxVersionQuery = "SELECT COALESCE(MAX(version), 0) FROM materials WHERE MaterialId = @Id";

        public OrmLiteTestGenerator(NodeData nodeData, ICourseService courseService, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository
            , IActivationNumberProvider activationNumberProvider, ITicketGeneratorFactory<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> ticketGeneratorAggregatable)
        {
            if (nodeData == null)
                throw new ArgumentNullException("nodeData");
            if (courseService == null)
                throw new ArgumentNullException("courseService");
            if (facadeRepository == null)
                throw new ArgumentNullException("facadeRepository");
            if (ticketGeneratorAggregatable == null)
                throw new ArgumentNullException("ticketGeneratorAggregatable");
            if (activationNumberProvider == null)
                throw new ArgumentNullException("activationNumberProvider");

            _nodeData = nodeData;
            _courseService = courseService;
            _facadeRepository = facadeRepository;
            _ticketGeneratorAggregatable = ticketGeneratorAggregatable;
            _activationNumberProvider = activationNumberProvider;
        }

        /// <summary>
        /// Takes the checksum from the course's "hash" parameter, or a new Guid when that is
        /// absent. It also makes fileName relative to the default courses directory: with that
        /// directory at C:\data\courses, C:\data\courses\GeneratedByUser_7.2.ecp becomes
        /// GeneratedByUser_7.2.ecp, with leading separators trimmed.
        /// </summary>
        protected virtual CreateUserCourseDto CreateDto(TestGenerationResult result, string fileName, int ticketsCount)
        {
            if (!result.CourseInfo.Params.TryGetValue("hash", out string hash))
                hash = Guid.NewGuid().ToString();
            if(fileName.StartsWith(CalvanexPaths.Default.Courses))
                fileName = fileName.Substring(CalvanexPaths.Default.Courses.Length).Trim(Path.DirectorySeparatorChar);
            return new CreateUserCourseDto 
            {
                MaterialId = result.CourseInfo.Id,
                Version = result.CourseInfo.Version,
                Checksum = hash,
                DateIssued    = result.CourseInfo.Timestamp,
                UploadDate    = DateTime.Now,
                Code          = result.CourseInfo.Code,
                Name          = result.CourseInfo.Name,
                CourseSource  = CourseSource.GeneratedByUser,
                MaterialType  = MaterialType.Course,
                ActivationNumber = _activationNumberProvider.ActivationNumber,
                FileName = fileName,
                UserCourseCreatorNodeId = _nodeData.Id,
                CourseHasScorms = false,
                CourseHasDocuments = false,
                CourseTicketsCount = ticketsCount,
                CourseQuestionsCount = result.QuestionsCount
            };
        }

        protected virtual Calvanex.Courses.CourseAreaReference GetCourseAreaReference(IDbConnection db, UserMaterialBranchShortDto dto)
        {
            // First throws when no branch has the given ParentId; order is quoted because it is an
            // SQL keyword.
            var branch = db.Query<GetBranchNameAndUidDto>(
                @"SELECT UniqueId, Name, ""order"" FROM Branches WHERE Id = @branchId;",
                new { branchId = dto.ParentId }).First();

            // Casting the 64-bit tick count to int keeps only its low 32 bits in the default
            // unchecked context, so this value can be negative.
            return new CourseAreaReference(
                new CourseArea(branch.UniqueId, branch.Name, branch.Order, CourseArea.PersonalKnowledgeArea),
                null,
                (int)DateTime.Now.Ticks
            );
        }

        public int Generate(IDbConnection db, UserMaterialBranchShortDto branch, IEnumerable<TestEntry> testEntries)
        {
            var id = branch.UniqueId;
            var version = db.Query<int>(_maxVersionQuery, new { Id = id }).First() + 1;

            var courseAreaReference = GetCourseAreaReference(db, branch);

            var test = new CourseBasedTest(branch.Name, id, version, courseAreaReference);
            TestGenerationResult generationInfo;
            string fileName;
            try
            {
            // The first inactive, unshared or unloadable entry stops generation; facades already
            // added to the test are still disposed in the finally block.
            foreach (var testEntry in testEntries)
            {
                if (!testEntry.IsActive)
                {
                    // An inactive entry without a name gets a bare FileLoadException instead of
                    // the SecurityException that names the entry.
                    if (string.IsNullOrEmpty(testEntry.EntryName)) throw new FileLoadException();
                    throw new SecurityException(string.Format(I18N.Messages.TestEntryDeactivated, testEntry.EntryName));
                }

                if (testEntry.SharingStatus == SharingStatus.NotShared)
                {
                    throw new SecurityException(string.Format(I18N.Messages.TestEntryUnshared, testEntry.EntryName));
                }

                // A null result means the locator could not be loaded; the locator is passed as
                // the exception's file name.
                ICourseFacade courseFacade = _facadeRepository.Load(testEntry.Locator);
                if (courseFacade == null)
                    throw new FileNotFoundException(string.Format(global::Calvanex.I18N.Calvanex.Courses.FileNotFound, testEntry.EntryName), testEntry.Locator);

                test.AddFacade(courseFacade, testEntry.Percent);
            }
            
            // With id 7 and version 2 this gives GeneratedByUser_7.2.ecp. It is placed in the
            // node's courses directory and, for a node other than the default, further prefixed
            // with the node name.
            fileName = string.Format("{0}_{1}.{2}.ecp", CourseSource.GeneratedByUser, id, version);
            fileName = Path.Combine(CalvanexPaths.OfNode(_nodeData.Name).Courses, fileName);
            if(!Platform.IsDefaultNodeName(_nodeData.Name))
                fileName = Path.Combine(_nodeData.Name, fileName);

            // A missing TopicsDistributionType falls back to the enum's default value.
            var ticketGenerator = _ticketGeneratorAggregatable.Create(branch, branch.TopicsDistributionType.GetValueOrDefault());
            generationInfo = _courseService.GenerateTest(test, fileName, ticketGenerator);
            }
            finally
            {
                // The loaded facades are disposed after GenerateTest has read them, or when
                // loading or generation fails.
                foreach (var facade in test.Facades.Select(f => f.RealFacade))
                    facade.Dispose();
            }
            // Reached only when generation succeeded, so generationInfo and fileName are both
            // assigned here.
            var createDto = CreateDto(generationInfo, fileName, branch.TicketsAmount);
            db.Insert(createDto);
            // Records the new version on the branch row as its generated versions count.
            db.Update<Schema.Branch>(new UpdateGeneratedVersionsCount { UserMaterialBranchGeneratedVersionsCount = version},
                b => b.Id == branch.Id);
            // The returned value is the connection's last insert id, read after the branch update,
            // which inserts no row.
            return (int)db.GetLastInsertId();
        }

        /// <summary>
        /// Regenerates tickets from an existing course file named by testEntire, using
        /// topicsDistribution, into a new version file. A null entry, or one without FileName,
        /// fails with FileLoadException before any file is touched, although the version query has
        /// already run.
        /// </summary>
        public int Generate(IDbConnection db, UserMaterialBranchShortDto branch, TestEntry testEntire, IDictionary<string, double> topicsDistribution)
        {
            var id = branch.UniqueId;
            var version = db.Query<int>(_maxVersionQuery, new { Id = id }).First() + 1;

            if (testEntire == null || string.IsNullOrEmpty(testEntire.FileName))
                throw new FileLoadException("CourseDisabledInSystem");

            var source = Path.Combine(CalvanexPaths.Default.Courses, testEntire.FileName);
            if (!File.Exists(source))
                throw new FileNotFoundException("Course wasn't found on disk");

            var fileName = string.Format("{0}_{1}.{2}.ecp", CourseSource.GeneratedByUser, id, version);
            fileName = Path.Combine(CalvanexPaths.OfNode(_nodeData.Name).Courses, fileName);
            if (!Platform.IsDefaultNodeName(_nodeData.Name))
                fileName = Path.Combine(_nodeData.Name, fileName);

            // destination is where GenerateTickets writes; it joins the default courses directory
            // with the node-relative fileName.
            var destination = Path.Combine(CalvanexPaths.Default.Courses, fileName);
            
            var topicDistributionType = branch.TopicsDistributionType.GetValueOrDefault();
            var ticketGenerator = _ticketGeneratorAggregatable.Create(branch, topicDistributionType);

            var courseAreaReference = GetCourseAreaReference(db, branch);

            var courseInfo = new CourseInfo(branch.UniqueId, version, DateTime.Now, string.Empty, branch.Name, Calvanex.Courses.CourseSource.GeneratedByUser, Calvanex.Courses.CourseType.Course, new[] { courseAreaReference }, false); // the package header takes the course model's source and type
            try 
            {
                var genInfo = _courseService.GenerateTickets(source, destination, courseInfo, ticketGenerator, topicsDistribution,
                    topicDistributionType);
                var createDto = CreateDto(genInfo, fileName, branch.TicketsAmount);
                db.Insert(createDto);
                db.Update<Schema.Branch>(new UpdateGeneratedVersionsCount { UserMaterialBranchGeneratedVersionsCount = version },
                    b => b.Id == branch.Id);
                return (int)db.GetLastInsertId();
            }
            catch (Exception exception)
            {
                // Any failure, including the database insert or update, removes the destination
                // file. Errors from that deletion are ignored so that the original exception is
                // the one rethrown.
                try
                {
                    File.Delete(destination);
                }
                catch { }
                throw exception;
            }
        }

        /// <summary>
        /// Inserts a materials row for the next version without generating a course file. The file
        /// name and checksum are random Guids, the ticket count is 1, and the question count is the
        /// branch's QuestionsInTicket. Unlike Generate, it leaves the branch's generated versions
        /// count unchanged.
        /// </summary>
        public int GenerateFake(IDbConnection db, UserMaterialBranchShortDto branch)
        {
            var id = branch.UniqueId;
            var version = db.Query<int>(_maxVersionQuery, new { Id = id }).First() + 1;
            var createDto = new CreateUserCourseDto 
            {
                MaterialId = id,
                Version = version,
                Name = branch.Name,
                Code = branch.Code,
                Checksum = Guid.NewGuid().ToString(),
                FileName = Guid.NewGuid().ToString(),//Fake!!!
                DateIssued = DateTime.Now,
                UploadDate = DateTime.Now,
                CourseSource = CourseSource.GeneratedByUser,
                MaterialType = MaterialType.Course,
                ActivationNumber = _activationNumberProvider.ActivationNumber,
                UserCourseCreatorNodeId = _nodeData.Id,
                CourseHasScorms = false,
                CourseHasDocuments = false,
                CourseTicketsCount = 1,//Fake!!!
                CourseQuestionsCount =  branch.QuestionsInTicket //Fake!!!
            };
            db.Insert(createDto);
            return (int)db.GetLastInsertId();
        }
    }
}
