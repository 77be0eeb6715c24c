/*
 * Builds, on first use, the repositories and services a module needs for its course, normative and
 * training materials, and keeps one of each per context. Each sits behind a Lazy<T>, and the
 * factories read one another's Lazy values, so the crypto service is created before any loader
 * that needs it and the course repository before the course service. The crypto key comes from the
 * distribution id bytes in the module's distribution info. The update folder defaults to the
 * platform's update folder, and repositories receive it when they are first created.
 */
using System;
using System.IO;
using JALNOTIX.Core;

using Calvanex.Courses;
using Calvanex.Courses.Caching;
using Calvanex.Courses.Security;

namespace Calvanex.Core {
	public class CalvanexModuleMaterialsContext : IModuleMaterialsContext {
		CalvanexModule _module;
		string _updateFolder = PlatformPaths.Default.Update;
		
		Lazy<ICryptoService> _cryptoService;

		Lazy<IMaterialRepository<ICourseFacade>> _courseRepository;
		Lazy<IMaterialRepository<INormativeFacade>> _normativeRepository;
		Lazy<IMaterialRepository<ITrainingFacade>> _trainingRepository;
		Lazy<ICourseService> _courseService;
		Lazy<ICatalogueLoader> _catalogueLoader;

		public CalvanexModuleMaterialsContext(CalvanexModule module) {
			_module = module;

			// A Lazy<T> built from a factory runs that factory once even under concurrent access
			// and caches any exception it throws, so a missing distribution info makes every later
			// crypto-dependent call fail too.
			_cryptoService = new Lazy<ICryptoService>(CreateCryptoService);

			_courseRepository = new Lazy<IMaterialRepository<ICourseFacade>>(
				CreateCourseRepository);
			_normativeRepository = new Lazy<IMaterialRepository<INormativeFacade>>(
				CreateNormativeRepository);
			_trainingRepository = new Lazy<IMaterialRepository<ITrainingFacade>>(
				CreateTrainingRepository);

			_courseService = new Lazy<ICourseService>(CreateCourseService);
			_catalogueLoader = new Lazy<ICatalogueLoader>(CreateCatalogueLoader);
		}

		/// <summary>
		/// The module's materials with their updates taken from the given folder (a materials source)
		/// instead of the platform's update folder.
		/// </summary>
		public CalvanexModuleMaterialsContext(CalvanexModule module, string updateFolder) : this(module) {
			// Runs after this(module) has set up the Lazy factories, but before any of them has
			// run, so every repository built later gets this folder.
			_updateFolder = updateFolder;
		}

		protected virtual ICryptoService CreateCryptoService() {
			var distInfo = _module.Context.DistributionInfo;
			// Through the Lazy chain, this surfaces on first use of any repository, service or
			// loader except the training repository, whose loader takes no crypto service.
			if (distInfo == null)
				throw new FileNotFoundException("Distribution info file wasn't found");

			return new CryptoService(_module.Context.DistributionInfo.
				GetDistributionIdBytes());
		}

		protected virtual ICourseService CreateCourseService() {
			return new EcpCourseService(_cryptoService.Value, CourseRepository);
		}

		protected virtual IMaterialRepository<INormativeFacade> CreateNormativeRepository() {
			var folderName = CalvanexPaths.Default.Normatives;
			var loader = new EnpNormativeLoader(_cryptoService.Value, folderName);
			return new FileNormativesRepository(loader, folderName, _updateFolder);
		}

		protected virtual IMaterialRepository<ICourseFacade> CreateCourseRepository() {
			var folderName = CalvanexPaths.Default.Courses;
			var loader = new EcpCourseLoader(_cryptoService.Value, folderName);

			return new FileCoursesRepository(loader, folderName, _updateFolder);
		}

		/// <summary>
		/// Training packages (.etp) lie in the courses folder, beside the course packages.
		/// </summary>
		protected virtual IMaterialRepository<ITrainingFacade> CreateTrainingRepository() {
			var folderName = CalvanexPaths.Default.Courses;
			return new FileTrainingsRepository(new EtpTrainingLoader(), folderName, _updateFolder);
		}

		protected virtual ICatalogueLoader CreateCatalogueLoader() {
			return new EccCatalogueLoader(_cryptoService.Value);
		}

		public IMaterialRepository<ICourseFacade> CourseRepository {
			get {
				return _courseRepository.Value;
			}
		}

		public IMaterialRepository<INormativeFacade> NormativeRepository {
			get {
				return _normativeRepository.Value;
			}
		}

		public IMaterialRepository<ITrainingFacade> TrainingRepository {
			get {
				return _trainingRepository.Value;
			}
		}

		public ICourseService GetCourseService() {
			return _courseService.Value;
		}

		public ICatalogueLoader GetCatalogueLoader() {
			return _catalogueLoader.Value;
		}
	}
}
