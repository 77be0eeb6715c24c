/*
 * Schema initializer for the client database that leaves normatives, catalogue and reports empty
 * and creates one locked default profile. InitializeSystem has to run before any course is saved,
 * because OnCourseSaved adds each saved course to the profile it stored in a field.
 * OnPrepareBaseConfiguration seeds the activation fields with a key derived from the root drive's
 * volume serial number and the distribution id in the license package Calvanex.edi in the Calvanex
 * modules folder. After the base initialization, Initialize generates compiled views into the
 * module's bin folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using Calvanex.Configuration;
using Calvanex.Core;
using Calvanex.Core.Security;
using Calvanex.Core.Security.OSHBinding;
using Calvanex.Core.Web.ApplicationServices;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.DbCaching;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.I18N;
using Calvanex.Validation;

using JALNOTIX.Core;
using JALNOTIX.Core.Validation;
using JALNOTIX.Core.Web.Security;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Security;

using Domain = Calvanex.Domain.LearningCenter;
using JALNOTIX.Core.Web;

namespace Calvanex.Domain.CalvanexClient {
	public class CalvanexClientSchemaInitializer : LearningCenterSchemaInitializer {
		#region fields

		/// <summary>
		/// Set by InitializeSystem and read by OnCourseSaved.
		/// </summary>
		private LearningCenter.Entities.Profile _profile;
        private IModuleContext _moduleContext;

		#endregion

		#region initialization

		public CalvanexClientSchemaInitializer(CalvanexMaterialsModule module)
			: base(module) {
            _moduleContext = module.Context;
		}

		public CalvanexClientSchemaInitializer(IModuleContext moduleContext, IModuleMaterialsContext materialsContext, IModulePluginsContext pluginsContext)
			: base(moduleContext, materialsContext, pluginsContext) {
            _moduleContext = moduleContext;
		}

		#endregion

		#region override

		#region CalvanexInitializerBase

		protected override void InitializeNormatives(
			IRepository<LearningCenter.Entities.Normative, int> materialRepository,
			IRepository<CatalogueNode, int> catalogueRepository,
			IRepository<NormativeQuestionCacheEntry, int> questionCache) {
            
		}

		protected override void InitializeCatalogue(IRepository<CatalogueNode, int> repo) {
		}

		protected override void InitializeReports(IRepository<LearningCenter.Entities.Report, int> repo) {
		}

		protected override LearningCenter.Entities.Profile InitializeSystem(
			IRepository<LearningCenter.Entities.Profile, int> profileRepo,
			IRepository<LearningCenter.Entities.SystemGroup, int> systemGroupRepo,
			IRepository<LearningCenter.Entities.SystemUser, int> systemUserRepo) {

			_profile = InitializeSystemInternal(profileRepo);
            _profile.ExamTimeRestriction = ExamTimeLimit.NoLimit;

			return _profile;
		}

		private LearningCenter.Entities.Profile InitializeSystemInternal(IRepository<LearningCenter.Entities.Profile, int> profileRepo) {
			var profile = new LearningCenter.Entities.Profile {
				Name = I18N.Domain.LearningCenter.DefaultProfileName,
				AllowExam = false,
				UILocale = "ru-RU",
				AllowExamPreparation = true,
				IsLocked = true
			};
			profileRepo.Save(profile);

			return profile;
		}

		protected override void OnCourseSaved(Course course) {
			_profile.AddMaterial(course);
		}

		#endregion

		#region CalvanexInitializerBase

		protected override void OnPrepareBaseConfiguration(BaseConfiguration config) {

			// For a platform root such as D:\Platform, GetPathRoot gives D:\, so the key is bound
			// to the volume the platform runs from.
			string rootDrive = Path.GetPathRoot(PlatformPaths.Default.Root);

			byte[] volumeSerialNumber =
				UsbVolumeHardwareIdProvider.GetVolumeSerialNumber(rootDrive);

			string licensePackageName =
				Path.Combine(PlatformPaths.Default.Modules, "Calvanex", "Calvanex.edi");

			LicFile licFile = LicFile.Read(licensePackageName);
			byte[] distributionId = licFile.GetDistributionIdBytes();

			// The hash input is the serial bytes followed by the distribution id bytes; reversing
			// the order would give a different hash and so a different key.
			byte[] licenseSign = volumeSerialNumber.Concat(distributionId).ToArray();

			// SHA-256 gives 32 bytes, which Base64 turns into a 44-character string that becomes
			// the activation key.
			SHA256 hash = SHA256.Create();
			byte[] resultSign = hash.ComputeHash(licenseSign);
			string base64SignContainer = Convert.ToBase64String(resultSign);

			// The activation counters start at attempt 0 and number 1, with the current local time
			// as the last activation.
			config.ActivationAttempt = 0;
			config.ActivationNumber = 1;
			config.ActivationKey = base64SignContainer;
			config.LastActivation = DateTime.Now;
		}

		#endregion

		#region InitializerBase

		/// <summary>
		/// Views are compiled only after the base initialization has finished.
		/// </summary>
		public override void Initialize(ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory, bool prevertInitAfterNodeCreated, bool insertPolicyMarks) {
			base.Initialize(sessionManager, uowFactory, repositoryFactory, prevertInitAfterNodeCreated, insertPolicyMarks);

            string fullViewsBinPath = Path.Combine(_moduleContext.Location, "bin");
            FileGenerator.CreateViewsCompiled("Calvanex", fullViewsBinPath);
        }

        #endregion

        #endregion
    }
}
