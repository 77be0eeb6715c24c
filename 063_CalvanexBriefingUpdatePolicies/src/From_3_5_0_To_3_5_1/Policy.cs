/*
 * Upgrades briefing from 3.5.0 to 3.5.1 and is skipped when its marker setting already exists.
 * ModifyStructureAndData adds a serializedquestion column to given answers and runs the base
 * structure update. It then fills that column with a JSON snapshot of the question for each wrong
 * answer in a failed test, using QuestionBriefingDumpCreatorService per briefing. Last, it moves a
 * next-mailing date file into settings. ModifyConfigApplicationSettings rewrites the nginx node
 * template and removes two notification settings from the invoker and briefing config files.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NHibernate;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_5_0;
using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.Briefing.Domain.Entities;
using Answer = Calvanex.Briefing.Domain.Entities.Answer;
using CachedImage = Calvanex.Briefing.Domain.Entities.CachedImage;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_0_To_3_5_1 {
	public class QuestionBriefingDumpCreatorService {
		private DisconnectedBriefingRepository _repository;
		private BriefingImageCacheFactory _imageFactory;

		public QuestionBriefingDumpCreatorService(DisconnectedBriefingRepository repository, BriefingImageCacheFactory imageFactory) {
			_repository = repository;
			_imageFactory = imageFactory;
		}

		/// <summary>
		/// Questions are matched to answers by id. With answers {Q1:10, Q1:11, Q2:12} and questions
		/// Q1, Q2 and Q3, Q1's JSON goes to answers 10 and 11, Q2's goes to 12, and Q3 is skipped.
		/// Each question is serialized once, and answers whose question is not in the briefing stay
		/// unset.
		/// </summary>
		public void CreateDump(BriefingPath breifing, System.Collections.Generic.List<GivenAnswerInfo> givenAnswerInfo) {
			IQuestionFacade facade = null;
			try {
				facade = GetFacde(breifing);
				if (facade == null || facade.Questions.Count == 0) {
					return;
				}
				foreach (var question in facade.Questions.Where(q => givenAnswerInfo.Any(x => x.QuestionId == q.Id))) {
					var dump = ServiceStack.Text.JsonSerializer.SerializeToString(FormTestQuestion(question));
					foreach (var given in givenAnswerInfo.Where(x => x.QuestionId == question.Id)) {
						_repository.Update(given.GivenAnswerId, dump);
					}
				}
			} finally {
				// The facade is disposed on the early return and on failure too, if it implements
				// IDisposable.
				if (facade is System.IDisposable) {
					((System.IDisposable) facade).Dispose();
				}
			}
		}

		/// <summary>
		/// A briefing with a path is loaded from that path. One without a path is built from the
		/// paths of the instructions in its instruction sets.
		/// </summary>
		private IQuestionFacade GetFacde(BriefingPath breifing) {
			if (!string.IsNullOrEmpty(breifing.Path)) {
				var ebpLoader = new EbpBriefingLoader();
				return ebpLoader.Load(breifing.Path);
			} else {
				return new EipBriefingFacade(_repository.GetInstructionsPathsForBriefing(breifing.Id).ToArray());
			}
		}

		/// <summary>
		/// The question text and main image go through the image cache replacement. Each answer
		/// keeps only its number, text and correctness, and the question starts out unanswered.
		/// </summary>
		private Calvanex.Briefing.Domain.NotPersisted.TestQuestion FormTestQuestion(BriefingQuestion question) {
			return new Calvanex.Briefing.Domain.NotPersisted.TestQuestion {
				Content = _imageFactory.GetTextWithImagesReplacedFromCache(question.GetText()),
				QuestionMainImg = _imageFactory.GetTextWithImagesReplacedFromCache(question.QuestionMainImg),
				IsAnswered = false,
				Id = question.Id,
				AnswerType = question.AnswerType,
				Answers = question.Answers.Select(a => new Calvanex.Briefing.Domain.Entities.Answer {
					Number = a.Number,
					GetText = a.GetText(),
					IsCorrect = a.IsCorrect
				}).ToList()
			};
		}
	}

	[Policy("3.5.0", "3.5.1")]
	public class Policy : PolicyBase {
		public static readonly string[] policyAppliedKey = new[] {"calvanex/update-policy/3.5.0-3.5.1/has-been-applied"};

		public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager) {
			var connection = new NativeDbConnectionBasedOnExternalSessionManager(sessionManager);

			var settingRepo = new DisconnectedSettingRepository(connection);
			if (settingRepo.GetAll(new SettingFilter {Ids = policyAppliedKey}).Count > 0) {
				return;
			}

			var session = sessionManager.Get();
			// The column must exist before the serialization step writes to it.
			AddColumnIfNotExist(session, "givenanswer", "serializedquestion", "TEXT");
			ModifyStructure(repoFactory, sessionManager);

			SerializeQuestionForUnfinishedTests(connection, repoFactory);
			SaveMailingDate(sessionManager);
		}

		/// <summary>
		/// The nginx template is rewritten before the module-path check, so it runs even when no
		/// executing-module paths are found.
		/// </summary>
		override public void ModifyConfigApplicationSettings(IModule module) {
			ModifyNginxNodeConfigTemplate();

			var pp = PlatformPaths.OfExecutingModule();
			if (pp == null) {
				return;
			}
			var ppConfigPath = Path.Combine(pp.Root, "JALNOTIX.Invoker.exe.config");
			var briefingConfigPath = Path.Combine(module.Context.Location, "web.config");
			DeleteNotificationEndpointsFromConfigFile(ppConfigPath);
			DeleteNotificationEndpointsFromConfigFile(briefingConfigPath);
		}

		private void SerializeQuestionForUnfinishedTests(INativeDbConnection connection, IRepositoryFactory repoFactory) {
			var repoBriefing = new DisconnectedBriefingRepository(connection);
			var brifingsWithGivenAnswers = repoBriefing.GetBriefings()
				.GroupBy(x => x.briefingPath)
				.ToList();
			// When there is nothing to serialize, the image cache repository is never created.
			if (brifingsWithGivenAnswers.Count() == 0) {
				return;
			}
			var cachedImagesRepo = repoFactory.CreateFor<CachedImage, int>();
			var imageFactory = new BriefingImageCacheFactory(cachedImagesRepo);
			var creatorService = new QuestionBriefingDumpCreatorService(repoBriefing, imageFactory);
			foreach (var briefing in brifingsWithGivenAnswers) {
				var givenAnswerInfo = briefing.Select(x => x.givenAnswerInfo).ToList();
				creatorService.CreateDump(briefing.Key, givenAnswerInfo);
			}
		}

		private void SaveMailingDate(ISessionManager sessionManager) {
			var pathToFile = Path.Combine(PlatformPaths.Default.Data, "next-mailing-date");
			if (File.Exists(pathToFile)) {
				System.DateTime result;
				var ci = new System.Globalization.CultureInfo("en-US");
				// The file is deleted only when it parses as an en-US date. The stored text is
				// that date formatted in the current culture.
				if (System.DateTime.TryParse(File.ReadAllText(pathToFile), ci, System.Globalization.DateTimeStyles.None, out result)) {
					JALNOTIX.Core.Data.Sql.ExecuteNonQuery(string.Format(@"UPDATE ""Calvanex"".setting SET Value = '{0}' WHERE Id = '{1}';", result, "briefing/next-mailing-date"), sessionManager);
					File.Delete(pathToFile);
				}
			}
		}

		/// <summary>
		/// Writes a filtered copy to a .temp file, then replaces the template with it, so a failure
		/// while copying leaves the original in place.
		/// </summary>
		private void ModifyNginxNodeConfigTemplate() {
			var newFilePath = CalvanexPaths.Default.NginxNodeConfTemplate + ".temp";

			string line;

			using (var streamWriter = new StreamWriter(newFilePath)) {
				using (var streamReader = new StreamReader(CalvanexPaths.Default.NginxNodeConfTemplate)) {
					var needWrite = true;
					while ((line = streamReader.ReadLine()) != null) {
						// After each server_name line, the SSL comment header and three
						// {sharp_comment} directives are written. Old copies of those four lines
						// are dropped below, so a rerun leaves one set.
						if (line.Contains("server_name")) {
							streamWriter.WriteLine(line);
							streamWriter.WriteLine(System.Environment.NewLine);
							streamWriter.WriteLine("\t# Включение SSL соединения и указание сертификата");
							streamWriter.WriteLine("\t{sharp_comment}ssl on;");
							streamWriter.WriteLine("\t{sharp_comment}ssl_certificate cert/server.crt;");
							streamWriter.WriteLine("\t{sharp_comment}ssl_certificate_key cert/server.key;");
						} else if (line.Contains("# Включение SSL соединения и указание сертификата")
						           || line.Contains("{sharp_comment}ssl on;")
						           || line.Contains("{sharp_comment}ssl_certificate cert/server.crt;")
						           || line.Contains("{sharp_comment}ssl_certificate_key cert/server.key;")) {
							continue;
						} else if (line.Contains("location /Admin/LmsIntegrationAppearance/ShowPicture {")) {
							streamWriter.WriteLine("\tlocation ~* /(ShowBriefing|ShowInstruction)/(GetFile|ShowText)* {");
							streamWriter.WriteLine("\t\taccess_log off;");
						} else if (line.Contains("# Кеширование документов Самоподготовки в ОЛИМПОКС:Предприятие") 
						           || line.Contains("location ~* /!/scorms.ecp/(\\d+)/*.*/(.*\\.(mp4|flv))$ {")) {
							// The document-caching comment or the mp4/flv location line starts a
							// skip. Every line is dropped up to and including the next line that
							// is only a closing brace.
							needWrite = false;
						} else if (line.Trim() == "}") {
							if (needWrite) {
								streamWriter.WriteLine(line);
							}
							needWrite = true;
						} else {
							if (needWrite) {
								streamWriter.WriteLine(line);
							}
						}
					}
				}
			}
			File.Delete(CalvanexPaths.Default.NginxNodeConfTemplate);
			File.Move(newFilePath, CalvanexPaths.Default.NginxNodeConfTemplate);
		}

		private void DeleteNotificationEndpointsFromConfigFile(string configPath) {
			// Matches are collected into a list before removal so the query is not enumerated
			// while the tree changes. The file is saved even when nothing matched.
			var doc = XDocument.Load(configPath);
			var settings = doc.Elements("configuration")
				.Elements("applicationSettings")
				.Descendants("setting")
				.Where(s => (string) s.Attribute("name") == "NotificationSettingsEndpoint" ||
				            (string) s.Attribute("name") == "ExamNotificationsUrl")
				.ToList();
			foreach (XElement setting in settings) {
				setting.Remove();
			}
			doc.Save(configPath);
		}
	}
}
