/*
 * Opens an instruction package as a document-based facade and adds two things to it. The first is
 * a provider of briefing questions read from the package's /questions directory. The second is
 * lookup of a document item by its number, through the /items-by-number alias files written when
 * the package was built.
 */
using System;

using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using Calvanex.Courses.Package;

namespace Calvanex.Briefing.Instructions
{
	public class EipInstructionFacade : DocumentBasedFacadeBase, IInstructionFacade
	{
		public EipInstructionFacade(ICoursePackageReader reader)
			: base(reader)
		{
			Questions = new CourseMemberProvider<IMaterialDirectoryFacade, BriefingQuestion, BriefingQuestionStub>(MaterialDirectory.GetDirectory("/questions"), this, CacheEntry, Version, false);
			// This is null when the package has no /.additionalInfo file.
			MaterialAdditionalInfo = MaterialDirectory.GetFile("/.additionalInfo")?.AsObject<MaterialAdditionalInfo>();
		}

		public InstructionDocumentItem FindItemByNumber(String number)
		{
			var file = MaterialDirectory.GetFile("/items-by-number/" + number);
			// If no alias exists for that number, the method returns null rather than throwing.
			if (file == null)
				return null;
			using (var stream = file.Open())
				return ProtoBuf.Serializer.Deserialize<DocumentItemStub>(stream).ToMember(this);
		}

		public ICourseMemberProvider<BriefingQuestion> Questions { get; private set; }
		public MaterialAdditionalInfo MaterialAdditionalInfo { get; private set; }
	}
}
