/*
 * Keeps the state for one catalogue update: repositories built from a repository factory, two
 * material loaders, a session manager, and lists of files to delete or move. It also exposes an
 * activation number that is computed once, on first read. Callers fill AffectedFiles and
 * ReplacedFiles during the update. They then call ManageAffectedFiles and DeleteReplacedFiles to
 * apply those file changes on disk. Neither method clears its list, so a second call repeats the
 * same work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Courses;
using Calvanex.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using log4net;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter
{
	/// <summary>
	/// Carries the repositories, loaders, session and pending file operations that one catalogue
	/// update shares.
	/// </summary>
	[Obsolete]
	public class CatalogueUpdateContext
	{
		private readonly Lazy<int> _updateNumber;
		
		/// <summary>
		/// Uses the currently executing module. If that module is some other type, the cast throws
		/// InvalidCastException.
		/// </summary>
		public CatalogueUpdateContext()
			: this((CalvanexMaterialsModule)PContext.ExecutingModule)
		{
		}

		public CatalogueUpdateContext(CalvanexMaterialsModule module)
			: this(module, module.Kernel.Resolver)
		{ }

		/// <summary>
		/// Passes on the module's own course and normative repositories as the loaders, plus its
		/// session manager and repository factory.
		/// </summary>
		public CatalogueUpdateContext(CalvanexMaterialsModule module, JALNOTIX.Core.Initialization.IInitializer resolver)
			: this(
				module, module.Materials.CourseRepository, module.Materials.NormativeRepository, module.Database.GetSessionManager(), module.Database.RepositoryFactory)
		{

		}

		/// <summary>
		/// Each repository is created from the factory once, here, and kept for the life of this
		/// object. The loaders are stored exactly as passed in.
		/// </summary>
		public CatalogueUpdateContext(
			CalvanexModule module,
			Calvanex.Core.IMaterialRepository<ICourseFacade> courseLoader,
			Calvanex.Core.IMaterialRepository<INormativeFacade> normativeLoader,
			ISessionManager sessionManager,
			IRepositoryFactory repoFactory)
		{
			// The lambda runs on the first ActivationNumber read and the result is cached. An
			// exclusive key gives Int32.MaxValue. A missing key info gives 0. Otherwise the key's
			// ActivationNumber is returned.
			_updateNumber = new Lazy<int>(() =>
			{
				// фикс для асессора
				var keyInfoProvider = module.Activation.GetKeyInfoProvider();
				if (keyInfoProvider.IsExclusive())
					return Int32.MaxValue;

				var keyInfo = module.Activation.GetActivationKeyInfo();
				return keyInfo != null ? keyInfo.ActivationNumber : 0;
			});

			CourseRepository = repoFactory.CreateFor<Course, int>();
			NormativeRepository = repoFactory.CreateFor<Normative, int>();
			CourseLoader = courseLoader;
			NormativeLoader = normativeLoader;
			ProfileRepository = repoFactory.CreateFor<Profile, int>();
			TestTemplatePercentRepository = repoFactory.CreateFor<TestTemplatePercent, int>();
			CatalogueNodeRepository = repoFactory.CreateFor<CatalogueNode, int>();
			NormativeQuestionCacheRepository = repoFactory.CreateFor<DbCaching.NormativeQuestionCacheEntry, int>();
			// The file and course collections start empty, so the file methods do nothing until
			// entries are added.
			AffectedFiles = new Dictionary<string, string>();
			ReplacedFiles = new List<string>();
			CreatedCourses = new List<Course>();
			SessionManager = sessionManager;
		}

		#region Read/Write

		public int ActivationNumber
		{
			get
			{
				return _updateNumber.Value; 
			}
		}

		#endregion

		#region Internal

		internal ISessionManager SessionManager { get; private set; }

		/// <summary>
		/// Every read calls SessionManager.Get() again rather than caching a session here.
		/// </summary>
		internal NHibernate.ISession Session
		{
			get
			{
				return SessionManager.Get();
			}
		}

		/// <summary>
		/// Maps a source path to a target path, or to null when the source should just be deleted
		/// (see ManageAffectedFiles).
		/// </summary>
		internal IDictionary<string, string> AffectedFiles
		{
			get;
			private set;
		}

		internal IList<string> ReplacedFiles
		{
			get;
			private set;
		}

		internal IList<Course> CreatedCourses
		{
			get;
			private set;
		}

		#endregion

		#region Repositories

		public IRepository<Course, int> CourseRepository
		{
			get;
			private set;
		}

		public IRepository<Normative, int> NormativeRepository
		{
			get;
			private set;
		}

		public IRepository<Profile, int> ProfileRepository
		{
			get;
			private set;
		}

		public IRepository<TestTemplatePercent, int> TestTemplatePercentRepository
		{
			get;
			private set;
		}

		public IRepository<CatalogueNode, int> CatalogueNodeRepository
		{
			get;
			private set;
		}

		public IRepository<DbCaching.NormativeQuestionCacheEntry, int> NormativeQuestionCacheRepository
		{
			get;
			private set;
		}

		#endregion

		#region Loaders

		public Calvanex.Core.IMaterialRepository<ICourseFacade> CourseLoader
		{
			get;
			private set;
		}

		public Calvanex.Core.IMaterialRepository<INormativeFacade> NormativeLoader
		{
			get;
			private set;
		}

		#endregion


		#region Interface

		/// <summary>
		/// Deletes each listed path that still exists and logs missing ones. An I/O error from
		/// File.Delete ends the loop, leaving the remaining paths untouched. The list is not
		/// cleared, so calling again logs every deleted file as missing.
		/// </summary>
		public void DeleteReplacedFiles()
		{
			Catalogue._log.Info("Deletnig repalced files");
			foreach (var fileName in ReplacedFiles)
			{
				if (!File.Exists(fileName))
				{
					Catalogue._log.InfoFormat("File {0} doesn't exist", fileName);
					continue;
				}
				File.Delete(fileName);
				Catalogue._log.InfoFormat("File {0} deleted", fileName);
			}
		}

		/// <summary>
		/// Processes entries in the dictionary's own enumeration order, which is undefined. Entries
		/// whose source is already gone are skipped. For example, {"a.tmp" =&gt; null} deletes
		/// a.tmp, and {"a.tmp" =&gt; "a.dat"} removes any existing a.dat and then renames a.tmp to
		/// a.dat.
		/// </summary>
		public void ManageAffectedFiles()
		{
			Catalogue._log.Info("Managing affected files");
			foreach (var fileNameEntry in AffectedFiles)
			{
				if (!File.Exists(fileNameEntry.Key))
				{
					Catalogue._log.InfoFormat("File {0} doesn't exist", fileNameEntry.Key);
					continue;
				}
				if(fileNameEntry.Value == null)
				{
					Catalogue._log.InfoFormat("Deleting {0}", fileNameEntry.Key);
					File.Delete(fileNameEntry.Key);
				}
				else
				{
					Catalogue._log.InfoFormat("Moving {0} => {1}", fileNameEntry.Key, fileNameEntry.Value);
					// File.Move throws when the destination already exists, so the old target is
					// removed first.
					if (File.Exists(fileNameEntry.Value))
						File.Delete(fileNameEntry.Value);
					File.Move(fileNameEntry.Key, fileNameEntry.Value);
				}
			}
		}

		#endregion
	}
}
