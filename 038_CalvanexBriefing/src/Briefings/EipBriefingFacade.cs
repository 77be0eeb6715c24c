/*
 * Collects briefing questions from one or more .eip instruction packages into one in-memory
 * question provider. A name without a directory separator is placed under the platform root's
 * instructions directory, and '.eip' is appended if missing. Each package is opened without
 * encryption, and its /questions directory is read eagerly through a provider owned by a
 * FakeFacade wrapping the package. The combined questions are then indexed by id for the final
 * provider, keeping the read order in the id array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using JALNOTIX.Core;

namespace Calvanex.Briefing.Briefings
{
    public class EipBriefingFacade : IQuestionFacade
    {
        public EipBriefingFacade(string[] instructionsFiles)
        {
            string materialsDirectoryPath = Path.Combine(PlatformPaths.Default.Root, _materialsDirectory);

            _cryptoService = new NoEncryptionCryptoService();

            List<BriefingQuestion> questions = new List<BriefingQuestion>();
            List<Guid> guids = new List<Guid>();

            foreach (string instructionFile in instructionsFiles)
            {
                string path = instructionFile;
                // 'fire' becomes '{root}/instructions/fire.eip'. A path that already contains the
                // separator is kept and only gains the extension.
                if (path.IndexOf(Path.DirectorySeparatorChar) == -1)
                {
                    path = Path.Combine(materialsDirectoryPath, path);
                }
                // The check is case-sensitive, so 'x.EIP' becomes 'x.EIP.eip'.
                if (!path.EndsWith(EipBriefingFacade._materialExtension))
                {
                    path += EipBriefingFacade._materialExtension;
                }

                var rd = new EcpCoursePackageReader(path, this._cryptoService);

                var package = rd.OpenPartition(PackagePartitionType.Course);

                var additional = new FakeFacade(package);

                foreach (var question in new CourseMemberProvider<IMaterialDirectoryFacade, BriefingQuestion, BriefingQuestionStub>(package.GetDirectory("/questions"), additional, null, 1))
                {
                    questions.Add(question);
                    guids.Add(question.Id);
                }
            }

            // ToDictionary throws ArgumentException if two packages hold a question with the same
            // id.
            this.Questions = new CourseMemberProvider<IMaterialDirectoryFacade, BriefingQuestion, BriefingQuestionStub>(
                null,
                1,
                questions.ToDictionary(x => x.Id, x => new Lazy<BriefingQuestion>(() => x)),
                guids.ToArray());
        }

        public ICourseMemberProvider<BriefingQuestion> Questions { get; }
        private ICryptoService _cryptoService;
        private static readonly string _materialsDirectory = "instructions";
        private static readonly string _materialExtension = ".eip";
    }

    /// <summary>
    /// Wraps a package directory so it can serve as the owner facade of a question provider.
    /// </summary>
    public class FakeFacade : IMaterialDirectoryFacade
    {
        public FakeFacade(PackageDirectory directory)
        {
            this.MaterialDirectory = directory;
        }

        public PackageDirectory MaterialDirectory { get; }
    }
}
