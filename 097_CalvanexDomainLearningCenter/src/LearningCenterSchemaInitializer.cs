/*
 * Fills a new database with its starting data inside one write unit of work. The steps run in this
 * order: recreate the aggregated-attempt view, create groups, users and a default profile, build
 * catalogue roots, import courses and normatives, register reports, save both configuration
 * objects, and let plugins initialize. Only after the commit does the code generate compiled
 * requirement files. Each step is a virtual method, so a subclass can replace or extend it without
 * changing the order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Courses;
using Calvanex.I18N;
using Calvanex.Domain.LearningCenter.DbCaching;
using Processing = NHibernate.Cfg;
using System.IO;
using Calvanex.Core.Updates;
using JALNOTIX.Core;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Configuration;

namespace Calvanex.Domain.LearningCenter
{
	public class LearningCenterSchemaInitializer
		: ISchemaInitializer
	{
		/// <summary>
		/// These three contexts are set once by the constructor and only read afterwards.
		/// </summary>
		private IModuleMaterialsContext _materialsContext;
		private IModulePluginsContext _pluginsContext;
		private IModuleContext _moduleContext;
		public LearningCenterSchemaInitializer(CalvanexMaterialsModule module)
			: this(module.Context, module.Materials, module.Plugins)
		{
		}

		public LearningCenterSchemaInitializer(
			IModuleContext moduleContext, 
			IModuleMaterialsContext materialsContext, 
			IModulePluginsContext pluginsContext)
		{
			_moduleContext = moduleContext;
			_materialsContext = materialsContext;
			_pluginsContext = pluginsContext;
		}
		/// <summary>
		/// Hook called after every saved course. A course listed under two parent areas triggers it
		/// twice. It does nothing by default.
		/// </summary>
		protected virtual void OnCourseSaved(Course course)
		{ }

		/// <summary>
		/// Loads every named course and skips null results and any course whose Source is not
		/// CourseSource.Unknown. Each remaining course gets one domain Course per parent area. Each
		/// Course is attached to the catalogue branch for that area and then saved, so a course
		/// with three parent areas produces three saved rows.
		/// </summary>
		protected virtual void InitializeCourses(
			IRepository<Course, int> materialRepository,
			IRepository<CatalogueNode, int> catalogueRepository)
		{
			foreach (var materialName in _materialsContext.CourseRepository.GetAllNames())
			{
				var material = _materialsContext.CourseRepository.Load(materialName);
				if (material == null || material.CourseInfo.Source != CourseSource.Unknown)
					continue;
				foreach (var parentArea in material.CourseInfo.ParentAreas)
				{
					var node = Catalogue.AddBranch(CourseType.Course, parentArea.Area, catalogueRepository);
					Course domainMaterial = Catalogue.CreateCourse(material, material.FileName, parentArea);
					node.AddMaterial(domainMaterial);
					materialRepository.Save(domainMaterial);
					OnCourseSaved(domainMaterial);
				}
			}
		}

		/// <summary>
		/// Works like InitializeCourses but does not filter by source. It also fills the question
		/// cache once per normative, independent of how many parent areas it has.
		/// </summary>
		protected virtual void InitializeNormatives(
			IRepository<Normative, int> materialRepository,
			IRepository<CatalogueNode, int> catalogueRepository, 
			IRepository<NormativeQuestionCacheEntry, int> questionCache)
		{
			foreach (var normativeName in _materialsContext.NormativeRepository.GetAllNames())
			{
				var normative = _materialsContext.NormativeRepository.Load(normativeName);
				if (normative == null)
					continue;
				foreach (var parentArea in normative.NormativeInfo.ParentAreas)
				{
					var node = Catalogue.AddBranch(CourseType.Normative, parentArea.Area, catalogueRepository);
					Normative domainNormative = Catalogue.CreateNormative(normative, parentArea);
					node.AddMaterial(domainNormative);
					materialRepository.Save(domainNormative);
				}

				// One cache entry per document item per question. For example, 4 questions with 2
				// items each give 8 entries, written even when the normative has no parent areas.
				foreach(NormativeQuestion question in normative.Questions)
				{
					foreach (NormativeDocumentItem item in question.DocumentItems)
					{
						NormativeQuestionCacheEntry entry =
							new NormativeQuestionCacheEntry()
							{
								NormativeId = normative.NormativeInfo.Id,
								NormativeVersion = normative.NormativeInfo.Version,
								QuestionId = question.Id,
								ParentItemId = item.Id
							};
						questionCache.Save(entry);
					}
				}
			}
		}
		/// <summary>
		/// Creates a teacher group and an admin group, one user in each, and a default profile
		/// owned by the teacher group. The groups are saved before the users reference them. The
		/// profile is saved last, and Initialize reads its Id after this returns.
		/// </summary>
		protected virtual Profile InitializeSystem(
			IRepository<Profile, int> profileRepo,
			IRepository<SystemGroup, int> systemGroupRepo,
			IRepository<SystemUser, int> systemUserRepo)
		{
			var teacherGroup = new SystemGroup()
			{
				Name = I18N.Domain.LearningCenter.DefaultTeachersGroupName
			};

			systemGroupRepo.Save(teacherGroup);

			var adminGroup = new SystemGroup()
			{
				Name = I18N.Domain.LearningCenter.DefaultAdminsGroupName
			};

			systemGroupRepo.Save(adminGroup);

			var defaultProfile = new Profile()
			{
				Name = I18N.Domain.LearningCenter.DefaultProfileName,
				AccessGroup = teacherGroup,
				AllowExam = true,
				UILocale = "ru-RU",
				AllowExamPreparation = true,
				IsLocked = true
			};

			// The profile is linked into the group's collection here but only passed to Save at
			// the end of the method.
			teacherGroup.Profiles.Add(defaultProfile);

			var teacher = new SystemUser()
			{
				Login = "teacher",
				Password = "123",
				IsLoginAllowed = true,
				Role = SystemUserRole.Teacher
			};

			teacher.SetGroups(teacherGroup);

			systemUserRepo.Save(teacher);

			var admin = new SystemUser()
			{
				Login = "admin",
				Password = "123",
				IsLoginAllowed = true,
				Role = SystemUserRole.Administrator
			};

			admin.SetGroups(adminGroup);

			systemUserRepo.Save(admin);

			profileRepo.Save(defaultProfile);
			return defaultProfile;
		}
		/// <summary>
		/// Creates two root nodes: a personal-normative root with one child, and a
		/// personal-knowledge root with two children. Only the roots are passed to Save.
		/// </summary>
		protected virtual void InitializeCatalogue(IRepository<CatalogueNode, int> repo)
		{
			var purpExamArea = new CatalogueNode()
			{
				UniqueId = CourseArea.PersonalNormativeArea.Id,
				Name = CourseArea.PersonalNormativeArea.Name,
				Order = CourseArea.PersonalNormativeArea.Order
			};

			var purpExamDefaultArea = new CatalogueNode()
			{
				UniqueId = CourseArea.PersonalNormativeDefaultExamArea.Id,
				Name = CourseArea.PersonalNormativeDefaultExamArea.Name,
				Order = CourseArea.PersonalNormativeDefaultExamArea.Order
			};

			purpExamArea.AppendChild(purpExamDefaultArea);
			repo.Save(purpExamArea);

			var purpCheckingArea = new CatalogueNode()
			{
				UniqueId = CourseArea.PersonalKnowledgeArea.Id,
				Name = CourseArea.PersonalKnowledgeArea.Name,
				Order = CourseArea.PersonalKnowledgeArea.Order
			};

			var purpCheckingGeneratedArea = new CatalogueNode()
			{
				UniqueId = CourseArea.PersonalGeneratedExamArea.Id,
				Name = CourseArea.PersonalGeneratedExamArea.Name,
				Order = CourseArea.PersonalGeneratedExamArea.Order
			};

			purpCheckingArea.AppendChild(purpCheckingGeneratedArea);

			var purpCheckingUploadedArea = new CatalogueNode()
			{
				UniqueId = CourseArea.PersonalUploadedExamArea.Id,
				Name = CourseArea.PersonalUploadedExamArea.Name,
				Order = CourseArea.PersonalUploadedExamArea.Order
			};

			purpCheckingArea.AppendChild(purpCheckingUploadedArea);
			repo.Save(purpCheckingArea);
		}

		/// <summary>
		/// Registers reports from two sources. The first is provider classes in the reporting
		/// assembly. The second is a fixed list of XML template names that the code turns into
		/// user-editable reports.
		/// </summary>
		protected virtual void InitializeReports(IRepository<Report, int> repo)
		{
			// режимы и отчеты
			var reportAssemblyPath = Path.Combine(
				PlatformPaths.Default.GAC,
				@"Calvanex.Reporting",
				@"1.0.0.0__bd83c7d5d855788a",
				"Calvanex.Reporting.dll");

			// This return ends the whole method, so a missing assembly also skips the template
			// reports below.
			if (!File.Exists(reportAssemblyPath))
				return;
			
			var reportProviders = Assembly.LoadFrom(reportAssemblyPath)
				.GetExportedTypes()
				.Where(t => typeof(Calvanex.Reporting.IReportProvider).IsAssignableFrom(t));

			foreach (var reportProvider in reportProviders)
			{
				var attribute = reportProvider.GetCustomAttributes(
					typeof (Calvanex.Reporting.ReportGuidAttribute), false)
					.FirstOrDefault() as Calvanex.Reporting.ReportGuidAttribute;

				// Provider types without a ReportGuidAttribute are ignored. The attribute's Guid
				// becomes the report's fixed identifier.
				if (attribute == null) continue;

				// Activator.CreateInstance needs a public parameterless constructor. It throws for
				// a provider type that has none, which aborts the surrounding unit of work.
				var instance = (Calvanex.Reporting.IReportProvider)Activator.CreateInstance(reportProvider);

				repo.Save(new Report()
				{
					Guid = attribute.Guid,
					Name = instance.Name,
					ReportType = instance.ReportType,
					IsLocked = true,
					IsUserTemplate = false
				});
			}

			// пользовательские отчеты
			var reportTemplatesPath = Path.Combine(
				PlatformPaths.Default.Root,
				"reports");

			// Only the directory's existence is checked. The individual template files are not
			// looked up, and TemplatePath stores just the file name.
			if (!Directory.Exists(reportTemplatesPath))
				return;

			var templates = new Dictionary<string, string>()
			{
				{"Report01.xml", I18N.Domain.ReportNames.Report01},
				{"Report02.xml", I18N.Domain.ReportNames.Report02},
				{"Report03.xml", I18N.Domain.ReportNames.Report03},
				{"Report04.xml", I18N.Domain.ReportNames.Report04},
				{"Report05.xml", I18N.Domain.ReportNames.Report05},
				{"Report06.xml", I18N.Domain.ReportNames.Report06},
				{"Report07.xml", I18N.Domain.ReportNames.Report07},
				{"Report08.xml", I18N.Domain.ReportNames.Report08},
				{"Report09.xml", I18N.Domain.ReportNames.Report09},
				{"Report10.xml", I18N.Domain.ReportNames.Report10},
				{"Report12.xml", I18N.Domain.ReportNames.Report12}
			};

			var protocols = new Dictionary<string, string>()
			{
				{"Protocol01.xml", I18N.Domain.ReportNames.Protocol01},
				{"Protocol02.xml", I18N.Domain.ReportNames.Protocol02},
				{"Protocol03.xml", I18N.Domain.ReportNames.Protocol03},
				{"Protocol04.xml", I18N.Domain.ReportNames.Protocol04},
				{"Protocol05.xml", I18N.Domain.ReportNames.Protocol05},
				{"Protocol06.xml", I18N.Domain.ReportNames.Protocol06},
				{"Protocol07.xml", I18N.Domain.ReportNames.Protocol07},
				{"Protocol08.xml", I18N.Domain.ReportNames.Protocol08}
			};

			// Each template gets a fresh Guid, so running this twice creates duplicate reports
			// rather than matching existing ones.
			foreach (var t in templates)
			{
				repo.Save(new Report()
				{
					Guid = Guid.NewGuid(),
					Name = t.Value,
					ReportType = Calvanex.Reporting.ReportType.Sessions,
					TemplatePath = t.Key,
					IsLocked = false,
					IsUserTemplate = true
				});
			}

			// Protocol templates are saved the same way as the report templates, but with the
			// Protocols report type.
			foreach (var t in protocols)
			{
				repo.Save(new Report()
				{
					Guid = Guid.NewGuid(),
					Name = t.Value,
					ReportType = Calvanex.Reporting.ReportType.Protocols,
					TemplatePath = t.Key,
					IsLocked = false,
					IsUserTemplate = true
				});
			}
		}

		/// <summary>
		/// Everything up to Commit runs in one write unit of work. An exception anywhere before
		/// Commit skips the commit, and file generation then does not run either.
		/// </summary>
		public virtual void Initialize(
			ISessionManager sessionManager,
			IUnitOfWorkFactory uowFactory,
			IRepositoryFactory repositoryFactory,
			bool prevertInitAfterNodeCreated,
			bool insertPolicyMarks)
		{
			using (var uow = uowFactory.CreateWrite())
			{
				// The view is dropped and recreated so repeated runs replace it. The inner joins
				// drop attempts that lack a matching material or employee. For surname S, name N,
				// no given name and company C, EmployeeFullName is "S N " with a trailing space
				// and EmployeeFullNameAndCompany is "S N (C)".
				JALNOTIX.Core.Data.Sql.ExecuteNonQuery(
					@"
					DROP TABLE IF EXISTS `view_AggregatedAttempt`;
					CREATE VIEW `view_AggregatedAttempt` AS
						SELECT
							a.Id as Id,
							a.Finished as Finished,
							a.Passed as Passed,
							a.AttemptType as AttemptType,
							a.StartTime as StartTime,
							a.FinishTime as FinishTime,
							a.TicketId as TicketId,
							a.TicketNumber as TicketNumber,
							a.EmployeeId as EmployeeId,
							a.MaterialId as MaterialId,
							(e.Surname || ' ' || e.Name || ' ' || IFNULL(e.GivenName, '')) as EmployeeFullName,
							CASE 
								WHEN c.Id IS NULL THEN (e.Surname || ' ' || e.Name || ' ' || IFNULL(e.GivenName, ''))
								ELSE (e.Surname || ' ' || e.Name || IFNULL(' ' || e.GivenName, '') || IFNULL(' (' || c.Name || ')', ''))
							END as EmployeeFullNameAndCompany,
							(m.Code || ' ' || m.Name) as MaterialFullName
						FROM Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Attempt a
							INNER JOIN Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Material m
								ON a.MaterialId = m.Id
							INNER JOIN Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Employee e
								ON a.EmployeeId = e.Id
							LEFT OUTER JOIN Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Company c
								ON e.CompanyId = c.Id;", sessionManager);

				var profileRepo = repositoryFactory.CreateFor<Profile, int>();
				var sysUserRepo = repositoryFactory.CreateFor<SystemUser, int>();
				var sysGroupRepo = repositoryFactory.CreateFor<SystemGroup, int>();
				var catalogueRepo = repositoryFactory.CreateFor<CatalogueNode, int>();
				var courseRepo = repositoryFactory.CreateFor<Course, int>();
				var normativeRepo = repositoryFactory.CreateFor<Normative, int>();
				var normativeQuestionCacheRepo = repositoryFactory.CreateFor<NormativeQuestionCacheEntry, int>();
				var reportRepo = repositoryFactory.CreateFor<Report, int>();

				// The system data must come first because the default profile's Id is written into
				// the configuration below. The catalogue roots are saved before courses and
				// normatives attach branches through the same catalogue repository.
				var profile = InitializeSystem(profileRepo, sysGroupRepo, sysUserRepo);
				InitializeCatalogue(catalogueRepo);
				InitializeCourses(courseRepo, catalogueRepo);
				InitializeNormatives(normativeRepo, catalogueRepo, normativeQuestionCacheRepo);
				InitializeReports(reportRepo);

				var lcConfig = new Calvanex.Domain.LearningCenter.CalvanexConfiguration()
				{
					DefaultProfile = profile.Id,
					RegistrationType = RegistrationType.ByFullName,
					DetermineGroupsByExamPeriod = true
				};

				Calvanex.Configuration.Config.Set(lcConfig, sessionManager);

				var baseConfig = new BaseConfiguration()
				{
					InstallationTime = DateTime.Now
				};

				// Lets a subclass adjust the base configuration before it is stored. Only
				// InstallationTime is set at this point.
				OnPrepareBaseConfiguration(baseConfig);

				Calvanex.Configuration.Config.Set(baseConfig, sessionManager);

				// Plugin initialization shares this unit of work, so its writes are committed
				// together with the core data.
				foreach (var plugin in _pluginsContext.GetPlugins().OfType<PluginModule>())
					plugin.InitializeModule(sessionManager, repositoryFactory);

				uow.Commit();
			}

			// Runs after the unit of work has been disposed, outside its transaction.
			FileGenerator gen = new FileGenerator(_moduleContext, _pluginsContext);
			gen.EnsureCompiledRequirements();
		}

		protected virtual void OnPrepareBaseConfiguration(BaseConfiguration config)
		{
			
		}
	}
}
