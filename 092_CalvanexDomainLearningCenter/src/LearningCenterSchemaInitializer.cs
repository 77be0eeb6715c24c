/*
 * Extends the base learning-center schema setup with three extra steps plugged into its hooks.
 * Before the node is created it saves a fixed set of report and protocol template records. After
 * the node is created it imports normative excerpt files into that node. It builds the event-store
 * schema through its own initializer and connection factory, kept apart from the main ones given
 * to the base. Both node hooks run the base version first and then add their own step, while
 * InitializeEventStore replaces the base behaviour outright.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Catalogue.OrmLite.Security;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.Common;
using Calvanex.Reporting;
using ReportNames = Calvanex.I18N.Domain.ReportNames;
using Calvanex.Reporting.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Core;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Nodes;

namespace Calvanex.Domain.LearningCenter {
    using ISchemaInitializer = Calvanex.Domain.Catalogue.OrmLite.ISchemaInitializer;
	/// <summary>
	/// Cоздает схему БД и производит первоначальную инициализацию: загружает справочники, метаданные
	/// </summary>
	public class LearningCenterSchemaInitializer : LearningCenterSchemaInitializerBase {
		/// <summary>
		/// Used only by InitializeNormativeExcerpts, which imports excerpt files for one node.
		/// </summary>
		private readonly IMassExcerptImporter _massExcerptImporter;
		/// <summary>
		/// Separate from the catalogue schema initializer passed to the base; InitializeEventStore
		/// pairs it with the event-store connection factory below.
		/// </summary>
		private readonly ISchemaInitializer _eventStoreSchemaInitializer;
		/// <summary>
		/// Connection source for the event store, distinct from the main dbConnectionFactoryFactory
		/// handed to the base constructor.
		/// </summary>
		private readonly IDbConnectionFactoryFactory _eventStoreDbConnectionFactoryFactory;

		/// <summary>
		/// Three dependencies are kept by this class and checked here. All the others,
		/// accessLevelRepo included, go straight to the base constructor and are not checked in
		/// this class.
		/// </summary>
		public LearningCenterSchemaInitializer(IModuleContext moduleContext, IDbConnectionFactoryFactory dbConnectionFactoryFactory, IUserRepository userRepository, ISchemaInitializer catalogueSchemaInitializer, ICatalogueManager catalogueManager, IUsersSchemaInitializer usersSchemaInitializer, ICatalogueSerializer catalogueSerializer, INodeInitializer nodeInitializer,
			IModulePluginsContext pluginsContext, IMassExcerptImporter massExcerptImporter, ISchemaInitializer eventStoreSchemaInitializer, IDbConnectionFactoryFactory eventStoreDbConnectionFactoryFactory, Calvanex.Domain.Common.IRepository<AccessLevel, int> accessLevelRepo) :
			base(moduleContext, dbConnectionFactoryFactory, userRepository, catalogueSchemaInitializer, catalogueManager, usersSchemaInitializer, catalogueSerializer, nodeInitializer, pluginsContext, accessLevelRepo) {
			// A missing importer or event-store dependency fails at construction rather than
			// partway through initialization.
			if (massExcerptImporter == null) throw new ArgumentNullException(nameof(massExcerptImporter));
			if (eventStoreSchemaInitializer == null) throw new ArgumentNullException(nameof(eventStoreSchemaInitializer));
			if (eventStoreDbConnectionFactoryFactory == null) throw new ArgumentNullException(nameof(eventStoreDbConnectionFactoryFactory));

			_massExcerptImporter = massExcerptImporter;
			_eventStoreSchemaInitializer = eventStoreSchemaInitializer;
			_eventStoreDbConnectionFactoryFactory = eventStoreDbConnectionFactoryFactory;
		}

		/// <summary>
		/// Saves one Report per template file listed below, 58 in all, grouped by ReportType. The
		/// dictionary key, a bare file name, becomes TemplatePath, and the value from ReportNames
		/// becomes Name.
		/// </summary>
		protected virtual void InitializeReports(JALNOTIX.Core.Data.IRepository<Report, int> repo) {
			// When the reports folder under the platform root is absent, no rows are saved at all.
			// Only the folder's existence is checked; its contents are never read here.
			if (!Directory.Exists(Path.Combine(PlatformPaths.Default.Root, "reports"))) return;
			
			// Keys are file names, so a file name repeated within one initializer would throw
			// ArgumentException while the dictionary is built.
			var reportTemplates = new Dictionary<string, string> {
				{"Report01.xml", ReportNames.Report01},
				{"Report02.xml", ReportNames.Report02},
				{"Report03.xml", ReportNames.Report03},
				{"Report04.xml", ReportNames.Report04},
				{"Report05.xml", ReportNames.Report05},
				{"Report06.xml", ReportNames.Report06},
				{"Report07.xml", ReportNames.Report07},
				{"Report08.xml", ReportNames.Report08},
				{"Report09.xml", ReportNames.Report09},
				{"Report10.xml", ReportNames.Report10},
				{"Report11.xml", ReportNames.Report11},
				{"Report12.xml", ReportNames.Report12},
				{"Report13.xml", ReportNames.Report13},
				{"Report14.xml", ReportNames.Report14},
				{"Report15.xml", ReportNames.Report15},
				{"Report16.xml", ReportNames.Report16},
				{"Report17.xml", ReportNames.Report17},
				{"Report18.xml", ReportNames.Report18},
				{"Report19.xml", ReportNames.Report19},
				{"Report20.xml", ReportNames.Report20},
				{"Report21.xml", ReportNames.Report21},
				{"Report22.xml", ReportNames.Report22},
				{"Report23.xml", ReportNames.Report23},
				{"Report24.xml", ReportNames.Report24},
			};
			// Besides Protocol02 to Protocol15, this group holds ProfilesProtocol01 to 04, 06 and
			// 07, so those are saved with ReportType.Protocol. ProfilesProtocol05 alone is filed
			// under ReportType.ProfilesProtocol below.
			var protocolTemplates = new Dictionary<string, string> {
				{"Protocol02.xml", ReportNames.Protocol02}, // Сводный протокол
				{"Protocol03.xml", ReportNames.Protocol03},
				{"Protocol04.xml", ReportNames.Protocol04},
				{"Protocol05.xml", ReportNames.Protocol05},
				{"Protocol06.xml", ReportNames.Protocol06},
				{"Protocol07.xml", ReportNames.Protocol07},
				{"Protocol08.xml", ReportNames.Protocol08},
				{"Protocol09.xml", ReportNames.Protocol09},
				{"Protocol10.xml", ReportNames.Protocol10},
				{"Protocol11.xml", ReportNames.Protocol11},
				{"Protocol12.xml", ReportNames.Protocol12},
				{"Protocol13.xml", ReportNames.Protocol13},
				{"Protocol14.xml", ReportNames.Protocol14},
				{"Protocol15.xml", ReportNames.Protocol15}, // Протокол заседания комиссии по проведению проверки ...
				{"ProfilesProtocol01.xml", ReportNames.ProfilesProtocol01},
				{"ProfilesProtocol02.xml", ReportNames.ProfilesProtocol02},
				{"ProfilesProtocol03.xml", ReportNames.ProfilesProtocol03},
				{"ProfilesProtocol04.xml", ReportNames.ProfilesProtocol04},
				{"ProfilesProtocol06.xml", ReportNames.ProfilesProtocol06},
				{"ProfilesProtocol07.xml", ReportNames.ProfilesProtocol07},
			};
			var profilesReportTemplates = new Dictionary<string, string> {
				{"ProfilesReport01.xml", ReportNames.ProfilesReport01},
				{"ProfilesReport02.xml", ReportNames.ProfilesReport02}
			};
			var profilesProtocolTemplates = new Dictionary<string, string> {
				{"ProfilesProtocol05.xml", ReportNames.ProfilesProtocol05} //Протокол заседания комиссии по проведению суммарной итоговой аттестации
			};
			var prepareProtocolTemplates = new Dictionary<string, string> {
				{"PrepareReport01.xml", ReportNames.PrepareReport01}, //Отчет о работа состава сопровождения
				{"PrepareReport02.xml", ReportNames.PrepareReport02}
			};
			var briefingResultTemplates = new Dictionary<string, string> {
				{"BriefingResult01.xml", ReportNames.BriefingResult01},
				{"BriefingResult02.xml", ReportNames.BriefingResult02},
				{"BriefingResult03.xml", ReportNames.BriefingResult03},
				{"BriefingResult04.xml", ReportNames.BriefingResult04},
				{"BriefingResult05.xml", ReportNames.BriefingResult05},				
				{"BriefingResult06.xml", ReportNames.BriefingResult06}
			};
			var studyFlowReportTemplates = new Dictionary<string, string>() {
				{"StudyFlowReport01.xml", ReportNames.StudyFlowReport01}
			};
			var preparationMonitoringProtocolTemplates = new Dictionary<string, string>() {
				{"PreparationMonitoringResults01.xml", ReportNames.PreparationMonitoringResults01}
			};
			var trainingRequestTemplates = new Dictionary<string, string>() {
				{"TrainingRequestTemplate.xml", ReportNames.TrainingRequestTemplate}
			};
			// The outer key of this map is the value written to Report.ReportType for every file
			// in its inner table.
			var templates = new Dictionary<ReportType, Dictionary<string, string>> {
				{ ReportType.Report, reportTemplates },
				{ ReportType.Protocol, protocolTemplates },
				{ ReportType.ProfilesReport, profilesReportTemplates },
				{ ReportType.ProfilesProtocol, profilesProtocolTemplates },
				{ ReportType.PrepareProtocol, prepareProtocolTemplates },
				{ ReportType.BriefingResult, briefingResultTemplates },
				{ ReportType.StudyFlowReport, studyFlowReportTemplates },
				{ ReportType.PreparationMonitoringProtocol, preparationMonitoringProtocolTemplates },
				{ ReportType.TrainingRequestTemplate, trainingRequestTemplates },
			};
			
			// Nothing looks for existing reports, so each call hands the repository a fresh set of
			// records, each with a new Guid.
			foreach (var t in templates) {
				foreach (var def in t.Value) {
					// Every record is saved with IsUserTemplate set to true, whatever its group.
					repo.Save(new Report {
						Guid = Guid.NewGuid(), 
						Name = def.Value, 
						ReportType = t.Key, 
						TemplatePath = def.Key, 
						IsUserTemplate = true
					});
				}
			}
		}

		/// <summary>
		/// Imports the excerpts in CalvanexPaths.Default.Excerpts into the node with nodeData.Id
		/// and writes one console line per result. Failed items are only logged, not raised, and
		/// nothing is returned.
		/// </summary>
		protected virtual void InitializeNormativeExcerpts(NodeData nodeData) {
			CatalogueUpdateResult[] results = _massExcerptImporter.ImportFromDirectoryForSingleNode(CalvanexPaths.Default.Excerpts, nodeData.Id);

			// Stays null only when the importer returns no results. After the loop it holds the
			// outcome of the last result, and only its HasValue is read afterwards.
			bool? success = null;
			foreach (var result in results) {
				// Only Success counts as success, and every other state is logged with
				// the importer's message.
				success = result.State == CatalogueUpdateItemState.Success;
				if (success.Value) {
					Console.WriteLine("Excerpt {0} was successfully imported", result.FileName);
				}
				else {
					Console.WriteLine("Excerpt {0} was not exported with error: {1}", result.FileName, result.Message);
				}
			}

			// For example, zero results leave success null and print this line, while two results
			// with one failure print two lines and not this one.
			if (!success.HasValue) {
				Console.WriteLine("No excerpts were imported");
			}
		}

		/// <summary>
		/// The base initialization runs first. The report repository then comes from the same
		/// repositoryFactory, so the templates are saved through the factory the base hook was
		/// given.
		/// </summary>
		protected override void MakeInitializationsBeforeNodeCreated(NodeData node, string defaultLocale, ISessionManager sessionManager, IRepositoryFactory repositoryFactory) {
			base.MakeInitializationsBeforeNodeCreated(node, defaultLocale, sessionManager, repositoryFactory);

			var reportRepo = repositoryFactory.CreateFor<Report, int>();
			InitializeReports(reportRepo);
		}

		/// <summary>
		/// Excerpts are imported only once the base hook has finished, with this node's Id as the
		/// import target.
		/// </summary>
		protected override void MakeInitializationsAfterNodeCreated(NodeData node, ISessionManager sessionManager, IRepositoryFactory repositoryFactory) {
			base.MakeInitializationsAfterNodeCreated(node, sessionManager, repositoryFactory);

			InitializeNormativeExcerpts(node);
		}

		protected override void InitializeEventStore() {
			// Only the event-store schema is created here, since the base implementation is not
			// called. The true flag is passed unchanged to CreateSchema.
			_eventStoreSchemaInitializer.CreateSchema(_eventStoreDbConnectionFactoryFactory, true);
		}
	}
}
