/*
 * Builds a normative document package from a MySQL database. GenerateNormative checks the document
 * id in the course info and resets two maps from database ids to Guids. It then writes the info,
 * every question and every document item of that document into the Course partition. Questions are
 * written before items, and both steps share the maps, so each database id keeps the first Guid
 * given to it. Image tags in question, help and answer HTML are rewritten to package paths, with
 * inline and downloaded images stored as Base64 in each question's Images dictionary.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using log4net;
using MySql.Data.MySqlClient;
using Calvanex.Courses.Package;
using Calvanex.Courses.Security;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses
{
	public class EnpNormativeService : INormativeService
	{
		#region Private members

		private static ILog _log;
		/// <summary>
		/// The lazy pattern matches from &lt;img to the first following &gt;, so each tag is
		/// handled on its own; the matched text must then parse as XML by itself.
		/// </summary>
		private static Regex _filterImg;
		private string _httpPrefix;
		private ICryptoService _service;
		/// <summary>
		/// Created anew by each GenerateNormative call and shared by WriteQuestions and WriteItems.
		/// </summary>
		private IDictionary<int,Guid> _questionIdMap;
		private IDictionary<int,Guid> _itemsIdMap;
		private QuestionHtmlFilter _filter;

		static EnpNormativeService ()
		{
			_filterImg = new Regex ("<img(.*?)/?>");
			_log = JALNOTIX.Core.Logging.Log.CreateLogger ("enp-service");
		}

		#endregion

		#region Constructors

		public EnpNormativeService (ICryptoService service)
		{
			_service = service;
			var transformer = new QuestionHtmlTransformer ();
			_filter = new QuestionHtmlFilter (transformer);
		}

		#endregion

		#region Protected helpers

		protected virtual ICoursePackageWriter CreateWriter (string fileName)
		{
			return new EcpCoursePackageWriter (fileName, _service, true, true);
		}

		/// <summary>
		/// The first Guid stored for an id wins: later calls return it and ignore defaultId, so
		/// item 7 first seen with Guid A stays A.
		/// </summary>
		protected virtual Guid GetId (IDictionary<int, Guid> map, int id, Guid defaultId)
		{
			Guid _id;
			if (!map.TryGetValue (id, out _id)) {
				_id = defaultId;
				map.Add (id, _id);
			}

			return _id;
		}

		protected virtual string ImgMatchEvaluator (Match m, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			// &nbsp; is not a predefined XML entity, so it is replaced before parsing; the tag
			// must be well-formed, for example self-closed.
			var img = XElement.Parse (m.ToString ().Replace ("&nbsp;", " "));
			var src = img.Attribute (XName.Get ("src"));
			var uri = src.Value;
			if (uri.StartsWith ("file://"))
				return string.Empty;
			string guid;
			if (uri.StartsWith ("data:")) {
				string _guid = null;
				if (imagesUriCache.TryGetValue (uri, out _guid))
					src.SetValue (_guid);
				else {
					// For data:image/png;base64,AAAA the split gives data:image/png; and ,AAAA.
					// Trimming and splitting on / then yields png as the extension, and AAAA is
					// stored once the leading comma is removed.
					var parts = uri.Split (new[] { "base64" }, StringSplitOptions.RemoveEmptyEntries);
					var extSplits = parts[0].Trim (new [] { ',', ' ', ';' } )
						.Split (new[] { '/' });
					var extension = extSplits.Last ();
					_guid = Guid.NewGuid ().ToString () + "." + extension;
					images.Add (_guid, parts [1].TrimStart (new[] { ',' } ));
					src.SetValue (prefix + _guid);
					imagesUriCache.Add (uri, src.Value);
				}

				return img.ToString ();
			}
			if (!uri.StartsWith ("http://") && !uri.StartsWith ("https://")) {
				if (!uri.StartsWith ("/"))
					uri = "/" + uri;
				uri = _httpPrefix + uri;
			}
			// Cache
			if (imagesUriCache.TryGetValue (uri, out guid))
				src.SetValue (guid);
			else {
				var success = false;
				var attempts = 0;
				// Only WebException is retried, with a 3 second pause each time. On the eleventh
				// failure attempts reaches 11 and the exception is rethrown, so at most eleven
				// requests are made; other exceptions leave at once.
				while (!success && attempts <= 10) {
					try {
						var webRequest = WebRequest.Create (uri);
						var webResponse = webRequest.GetResponse ();
						using (var stream = webResponse.GetResponseStream ()) {
							using (var reader = new BinaryReader (stream)) {
								byte[] bytes;
								// A known length is read exactly; a negative ContentLength means
								// unknown, so the whole stream is copied instead.
								if (webResponse.ContentLength >= 0)
									bytes = reader.ReadBytes ((int)webResponse.ContentLength);
								else {
									using (var ms = new MemoryStream ()) {
										stream.CopyTo (ms);
										bytes = ms.ToArray ();
									}
								}
								string ext = null;
								try {
									ext = Path.GetExtension (uri);
								}
								catch {}
								// ext stays null only when GetExtension throws. The extension is
								// then guessed from substrings in the order gif, jpg or jpeg, png,
								// bmp; with none of them the tag fails.
								if (ext == null) {
									if (uri.Contains (".gif"))
										ext = ".gif";
									else if (uri.Contains (".jpg") || uri.Contains (".jpeg"))
										ext = ".jpg";
									else if (uri.Contains (".png"))
										ext = ".png";
									else if (uri.Contains (".bmp"))
										ext = ".bmp";
									else throw new InvalidOperationException ("Can't determine extension");
								}
								guid = Guid.NewGuid ().ToString () + ext;
								images.Add (guid, Convert.ToBase64String (bytes));
								src.SetValue (prefix + guid);
								// Cache
								imagesUriCache.Add (uri, src.Value);
							}
						}
						webResponse.Close ();
						success = true;
					}
					catch (WebException) {
						_log.ErrorFormat ("Failed to download image: {0}. Retry.", uri);
						System.Threading.Thread.Sleep (3000);
						if (++attempts > 10)
							throw;
					}
				}
			}
			return img.ToString ();
		}

		protected virtual string FixImgLinks (string originalText, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			return _filterImg.Replace (originalText, m => ImgMatchEvaluator (m, prefix, images, imagesUriCache));
		}

		protected virtual CourseQuestionAnswer[] FixAnswersImgLinks (CourseQuestionAnswer[] answers, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			foreach (var a in answers)
				a.Text = FixImgLinks (a.Text, prefix, images, imagesUriCache);
			return answers;
		}

		/// <summary>
		/// Writes one stub per question linked to any item of the document, each as
		/// /questions/&lt;Guid&gt;. Each question needs two more queries, so N questions cost 2N+1
		/// queries.
		/// </summary>
		protected virtual void WriteQuestions (ICoursePackageWriter writer, MySqlConnection conn, int documentId, int version)
		{
			string sql = @"Select Distinct q.ID, q.QUESTION, q.HELP, q.GUID
						From b_calvanex_question q
							Inner Join b_calvanex_docitem_question iq On iq.B_CALVANEX_QUESTION_ID = q.ID
							Inner Join b_calvanex_docitem i On iq.B_CALVANEX_DOCITEM_ID = i.ID
						Where i.B_CALVANEX_DOC_ID = @documentId
						Order By q.ID";
			using (MySqlDataAdapter daQuestions = new MySqlDataAdapter (sql, conn)) {
				using (DataTable tblQuestions = new DataTable ()) {
					// Command parameters
					daQuestions.SelectCommand.Parameters.AddWithValue ("@documentId", documentId);
					// Get questions by document id
					daQuestions.Fill (tblQuestions);

					string sqlAnswers = @"Select ANSWER, CORRECT From b_calvanex_answer Where B_CALVANEX_QUESTION_ID = @questionId";

					foreach (var row in tblQuestions.AsEnumerable ()) {
						var questionId = row.Field<int> ("ID");
						// One dictionary per question, filled by the answer and help filters and
						// by every FixImgLinks call, then stored as the stub's Images.
						var images = new Dictionary<string, string> ();
						CourseQuestionAnswer[] answers;
						using (MySqlDataAdapter daAnswers = new MySqlDataAdapter (sqlAnswers, conn)) {
							using (DataTable tblAnswers = new DataTable ()) {
								// Command parameters
								daAnswers.SelectCommand.Parameters.AddWithValue ("@questionId", questionId);
								daAnswers.Fill (tblAnswers);

								// Answers
								answers = tblAnswers.AsEnumerable ()
												.Select ( (a, i) =>
												          new CourseQuestionAnswer (
										          i,
										          _filter.FilterTags (a.Field<string> ("ANSWER"), images, true),
										          a.Field<bool> ("CORRECT")))
										          .ToArray ();
							}
						}

						string sqlItems = @"Select Distinct iq.B_CALVANEX_DOCITEM_ID, i.GUID
							From b_calvanex_docitem_question iq
								Inner Join b_calvanex_docitem i On iq.B_CALVANEX_DOCITEM_ID = i.ID
						Where i.B_CALVANEX_DOC_ID = @documentId AND iq.B_CALVANEX_QUESTION_ID = @questionId";

						using (MySqlDataAdapter daItems = new MySqlDataAdapter (sqlItems, conn)) {
							using (DataTable tblItems = new DataTable ()) {
								// Command parameters
								daItems.SelectCommand.Parameters.AddWithValue ("@documentId", documentId);
								daItems.SelectCommand.Parameters.AddWithValue ("@questionId", questionId);
								daItems.Fill (tblItems);

								var items = tblItems.AsEnumerable ().Select (i => 
								                      GetId (_itemsIdMap, i.Field<int> ("B_CALVANEX_DOCITEM_ID"), Guid.Parse (i.Field<string> ("GUID")))
								).ToArray ();

								// The cache lives for one question only, so an image shared by two
								// questions is stored in each, under that question's own prefix.
								var imagesUriCache = new Dictionary<string, string> ();

								// Understand question id
								var id = GetId (_questionIdMap, questionId, Guid.Parse (row.Field<string> ("GUID")));

								// Filter tags
								var q = _filter.FilterTags (row.Field<string> ("QUESTION"), null, true);
								var h = _filter.FilterTags (row.Field<string> ("HELP"), images, false);
								// Each question version gets its own image folder,
								// /NormativeImages/<question Guid>/<version>/.
								var prefix = string.Format ("/NormativeImages/{0}/{1}/", id, version);

								// The question text was filtered with a null dictionary, unlike
								// help and answers. AnswerType is Multiple only with two or more
								// correct answers; one or zero correct answers gives Single.
								var stub = new NormativeQuestionStub {
									Id = id,
									Text = FixImgLinks (q, prefix, images, imagesUriCache),
									Help = FixImgLinks (h, prefix, images, imagesUriCache),
									Answers = FixAnswersImgLinks (answers, prefix, images, imagesUriCache),
									AnswerType = answers.Count (a => a.IsCorrect) > 1 ? CourseAnswerType.Multiple : CourseAnswerType.Single,
									DocumentItems = items,
									Images = images
								};
								writer.WriteObject (
									PackagePartitionType.Course,
									"/questions/" + stub.Id.ToString (),
									stub);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes each item as /items/&lt;Guid&gt; in SORT order, then a /.heading object listing,
		/// in that same order, the Guids of items without a parent.
		/// </summary>
		protected virtual void WriteItems (ICoursePackageWriter writer, MySqlConnection conn, int documentId)
		{
			string sql = @"Select di.ID, di.NUMBER, di.NAME, di.SORT, di.PARENT_ID, di.GUID, pdi.GUID As PARENT_GUID 
					From b_calvanex_docitem di
						LEFT OUTER JOIN b_calvanex_docitem pdi ON pdi.ID = di.PARENT_ID
					Where di.B_CALVANEX_DOC_ID = @documentId
					Order By di.SORT";
			string sqlQuestions = @"Select Distinct diq.B_CALVANEX_QUESTION_ID, q.GUID
					From b_calvanex_docitem_question diq
						INNER JOIN b_calvanex_question q ON q.ID = diq.B_CALVANEX_QUESTION_ID
					Where diq.B_CALVANEX_DOCITEM_ID = @itemId
					Order By diq.B_CALVANEX_QUESTION_ID";
			using (MySqlDataAdapter da = new MySqlDataAdapter (sql, conn)) {
				using (DataTable tbl = new DataTable ()) {
					// Command parameters
					da.SelectCommand.Parameters.AddWithValue ("@documentId", documentId);
					da.Fill (tbl);

					foreach (var row in tbl.AsEnumerable ()) {
						var itemId = row.Field<int> ("ID");
						// Children come from scanning the same table for rows whose PARENT_ID
						// equals this id, so they keep SORT order. Each item also costs one query
						// for its questions.
						var items = tbl.AsEnumerable ().Where (c => !c.IsNull ("PARENT_ID") && c.Field<int?> ("PARENT_ID") == itemId)
							.Select (c => GetId (_itemsIdMap, c.Field<int> ("ID"), Guid.Parse (c.Field<string> ("GUID")))).ToList ();
						List<Guid> questions;
						using (MySqlDataAdapter dai = new MySqlDataAdapter (sqlQuestions, conn)) {
							using (DataTable tbli = new DataTable ()) {
								// Command parameters
								dai.SelectCommand.Parameters.AddWithValue ("@itemId", itemId);
								dai.Fill (tbli);
								// Get questions references
								questions = tbli.AsEnumerable ().Select (q => GetId (_questionIdMap, q.Field<int> ("B_CALVANEX_QUESTION_ID"), Guid.Parse (q.Field<string> ("GUID")))).ToList ();
							}
						}
						// The parent Guid comes from the left-joined PARENT_GUID column and is
						// used only when PARENT_ID is set.
						var stub = new DocumentItemStub {
							Id = GetId (_itemsIdMap, itemId, Guid.Parse (row.Field<string> ("GUID"))),
							Number = row.Field<string> ("NUMBER"),
							Name = row.Field<string> ("NAME"),
							Parent = row.IsNull ("PARENT_ID") ? (Guid?)null : GetId (_itemsIdMap, row.Field<int?> ("PARENT_ID").Value, Guid.Parse (row.Field<string> ("PARENT_GUID"))),
							Items = items,
							Questions = questions
						};
						writer.WriteObject (
							PackagePartitionType.Course,
							"/items/" + stub.Id.ToString (),
							stub);
					}

					writer.WriteObject (
						PackagePartitionType.Course, "/.heading", new DocumentHeadingStub {
							Headings = tbl.AsEnumerable ()
								.Where (c => c.IsNull ("PARENT_ID"))
								.Select (c => GetId (_itemsIdMap, c.Field<int> ("ID"), Guid.Parse (c.Field<string> ("GUID")))).ToList ()
						});
				}
			}
		}
		#endregion

		/// <summary>
		/// info.Params must hold documentId as an integer string, or ArgumentException is thrown
		/// before anything is written. One trailing slash is cut from httpPrefix so that relative
		/// image paths join cleanly.
		/// </summary>
		public void GenerateNormative (MySqlConnection conn, string httpPrefix, CourseInfo info, string output)
		{
			string sDocumentId;
			int documentId;
			if (!info.Params.TryGetValue ("documentId", out sDocumentId) || !int.TryParse (sDocumentId, out documentId))
				throw new ArgumentException ("Invalid info");
			_httpPrefix = httpPrefix;
			if (_httpPrefix.EndsWith ("/"))
				_httpPrefix = httpPrefix.Substring (0, _httpPrefix.Length - 1);
			_questionIdMap = new Dictionary<int, Guid> ();
			_itemsIdMap = new Dictionary<int, Guid> ();
			using (var writer = CreateWriter (output)) {
				// Write info
				writer.WriteObject (
					PackagePartitionType.Course,
					"/.info",
					info);

				_log.InfoFormat ("Writing questions of {0}", info.Code);
				// Questions go first, so the question map is filled before items look question ids
				// up in it.
				WriteQuestions (writer, conn, documentId, info.Version);
				_log.InfoFormat ("Writing items of {0}", info.Code);
				WriteItems (writer, conn, documentId);
			}
		}
	}
}
