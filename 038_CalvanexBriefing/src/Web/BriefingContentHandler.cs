/*
 * Serves image files stored inside briefing packages for URLs under !/briefings/. The first
 * segment of the captured path names the briefing. LoadBriefing resolves that name through the
 * database to the active record sharing its UniqueId, and the shared loader opens that package.
 * GetStream then opens the requested image from the package's material directory. An unknown
 * briefing, an inactive one with no active counterpart, or an absent file yields a null stream.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses.Package;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Web
{
	public class BriefingContentHandler : SystemFileHandlerBase
	{
		private static EbpBriefingLoader _loader;
        private static IUnitOfWorkFactory _unitOfWork;
		static BriefingContentHandler()
		{
			_loader = PContext.ExecutingModule.Kernel.Resolver.Resolve<EbpBriefingLoader>();
            _unitOfWork = PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

		/// <summary>
		/// The named group path captures everything after the prefix, e.g. "Fire/images/a.png" from
		/// "!/briefings/Fire/images/a.png".
		/// </summary>
		public BriefingContentHandler()
			: base(@"^/?!/briefings/(?<path>.+)")
		{
		}

		/// <summary>
		/// Takes the first non-empty segment, e.g. "Fire" from "Fire/x.png"; a path with no
		/// segments makes First throw.
		/// </summary>
		private string GetBriefingName(string path)
		{
			return path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries).First();
		}

		private string GetImageFileName(string path)
		{
			var paths = path.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);
			// A questions path of five or more segments, e.g. "B/questions/x/7/p.png", maps to
			// "/questions/images/7/p.png" using the fourth segment as folder. Any other path maps
			// its last segment under /images/i/.
			if (paths.Length >= 5 && paths[1].Equals("questions", StringComparison.OrdinalIgnoreCase))
				return $"/questions/images/{paths[3]}/{paths.Last()}";

			return $"/images/i/{paths.Last()}";
		}

		protected virtual IBriefingFacade LoadBriefing(string path)
		{
			var briefingName = GetBriefingName(path);
			var briefingPath = string.Empty;

            // With no factory, no unit of work is opened; a using over null is allowed.
            using (var uow = _unitOfWork?.CreateRead())
            {
                // Finds the record stored as name plus ".ebp", projecting only UniqueId and
                // IsActive.
                var briefingByPath = Repository.Of<Domain.Entities.Briefing>().Where(x => x.Path == briefingName + ".ebp")
                .Select(x => new Domain.Entities.Briefing()
                {
                    UniqueId = x.UniqueId,
                    IsActive = x.IsActive
                })
                .FirstOrDefault();

                if (briefingByPath == null)
                    return null;

                // An active match is loaded under the requested name unchanged.
                if (briefingByPath.IsActive)
                {
                    briefingPath = briefingName; 
                }
                else
                {
                    // A request naming an inactive record is served from the active record with
                    // the same UniqueId; if none is active, the result is null.
                    briefingPath = Repository.Of<Domain.Entities.Briefing>()
                        .Where(x => x.UniqueId == briefingByPath.UniqueId && x.IsActive)
                        .Select(x => x.Path)
                        .FirstOrDefault();

                    if (briefingPath == null)
                        return null;

                    // Strips the extension from the stored path, e.g. "Fire_v2.ebp" becomes
                    // "Fire_v2".
                    briefingPath = briefingPath.Substring(0, briefingPath.LastIndexOf('.'));
                }
            }

            // The loader receives the name without extension, after the unit of work is closed.
            return _loader.Load(briefingPath);
		}

		protected override DateTime GetLastModified(string path)
		{
			// Uses the requested name, not the resolved active one; a missing file reports
			// DateTime.MinValue.
			var file = new FileInfo(System.IO.Path.Combine(BriefingPaths.Briefings, GetBriefingName(path) + ".ebp"));
			if (!file.Exists)
				return DateTime.MinValue;

			return file.LastWriteTime;
		}

		protected override Stream GetStream(string path)
		{
			var briefing = LoadBriefing(path);
			if (briefing == null)
				return null;

			var materialFile = GetImageFileName(path);
			PackageFile file = briefing.MaterialDirectory.GetFile(materialFile);
			if (file == null)
				return null;

			return file.Open();
		}
	}
}
