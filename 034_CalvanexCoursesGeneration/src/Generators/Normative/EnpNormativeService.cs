/*
 * Builds a normative package from MySQL. GenerateNormative reads the document id from the course
 * info and resets two id maps. Through one writer it then stores the info, every question linked
 * to the document's items, each item, and a list of top-level headings. GetId keeps the first GUID
 * seen for each database id, so references written in one pass match the ids written in the other.
 * FixImgLinks rewrites image tags in question text, help and answers: embedded and downloaded
 * images go into the question's image map as base64, and each src points under a per-question,
 * per-version prefix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Calvanex.Courses.Generation.Html;
using Calvanex.Courses;
using Calvanex.Courses.Package;
using Calvanex.Courses.Model.Dto;
using Calvanex.Courses.Security;
using MySql.Data.MySqlClient;

namespace Calvanex.Courses.Generation.Generators.Normative
{
	// A normative's items and headings are written in the form its reader (EnpNormativeFacade) reads.
	using DocumentItemDto = Calvanex.Courses.Stubs.DocumentItemStub;
	using DocumentHeadingDto = Calvanex.Courses.Stubs.DocumentHeadingStub;

	public class EnpNormativeService: INormativeService
        {
		
		/// <summary>
		/// Base URL for image paths that are not absolute http or https links; GenerateNormative
		/// sets it with one trailing slash removed.
		/// </summary>
		private String _httpPrefix;
		private readonly ICryptoService _service;
		/// <summary>
		/// Database id to GUID maps, reset by GenerateNormative and shared by WriteQuestions and
		/// WriteItems so both passes give the same entity the same GUID.
		/// </summary>
		private IDictionary<int, Guid> _questionIdMap;
		private IDictionary<int, Guid> _itemsIdMap;
		private readonly QuestionHtmlFilter _filter;

		/// <summary>
		/// Lazily matches from "&lt;img" up to the first "&gt;"; FixImgLinks hands each match to
		/// ImgMatchEvaluator.
		/// </summary>
		private static readonly Regex _filterImg = new Regex("<img(.*?)/?>");

		public EnpNormativeService(ICryptoService service)
		{
			_service = service;
			var transformer = new QuestionHtmlTransformer();
			_filter = new QuestionHtmlFilter(transformer);
		}

		protected virtual ICoursePackageWriter CreateWriter(string fileName)
		{
			return new EcpCoursePackageWriter(fileName, _service, true);
		}
		
		/// <summary>
		/// Returns the GUID already mapped to id, or records and returns defaultId; the first value
		/// stored for an id wins and later defaults are ignored.
		/// </summary>
		protected virtual Guid GetId(IDictionary<int, Guid> map, int id, Guid defaultId)
		{
			Guid res;
			if (!map.TryGetValue(id, out res))
			{
				res = defaultId;
				map.Add(id, res);
			}
			return res;
		}

		protected virtual string ImgMatchEvaluator(Match m, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			// The matched tag must parse as XML. &nbsp; is replaced because XML does not define
			// that entity.
			var imgtag = XElement.Parse(m.ToString().Replace("&nbsp;", " "));
			var src = imgtag.Attribute(XName.Get("src"));
			var path = src.Value;
			if (path.StartsWith("file://"))
			{
				return "";
			}
			if (path.StartsWith("data:"))
			{
				// embedded
				string id = null;
				if (imagesUriCache.TryGetValue(path, out id))
				{
					src.SetValue(id);
				}
				else
				{
					// Example: "data:image/png;base64,AAAA" splits into "data:image/png;" and
					// ",AAAA", giving extension "png" and content "AAAA".
					var parts = path.Split(new [] {"base64"}, StringSplitOptions.RemoveEmptyEntries);
					var extenson = parts[0].Trim(new[] {',', ' ', ';'}).Split('/').Last();
					id = Guid.NewGuid().ToString()+ "." + extenson;
					images.Add(id, parts[1].TrimStart(','));
					src.SetValue(prefix + id);
					imagesUriCache.Add(path, src.Value);
				}
				return imgtag.ToString();
			}
			// A path such as "img/a.png" becomes "/img/a.png" and is joined to _httpPrefix, which
			// carries no trailing slash, so exactly one slash separates them.
			if (!path.StartsWith("http://") && !path.StartsWith("https://"))
			{
				if (!path.StartsWith("/"))
				{
					path = "/" + path;
				}
				path = _httpPrefix + path;
			}
			string imageId;
			if (!imagesUriCache.TryGetValue(path, out imageId))
			{
				var loaded = false;
				var retries = 0;
				// Up to 11 attempts: after each WebException it waits 3 seconds, and after the
				// eleventh failure the exception is rethrown.
				while (!loaded && retries <= 10)
				{
					try
					{
						var response = WebRequest.Create(path).GetResponse();
						using (var stream = response.GetResponseStream())
						using (var reader = new BinaryReader(stream))
						{
							byte[] img;
							// ContentLength is -1 when the server sends no length; the stream is
							// then copied to its end instead.
							if (response.ContentLength >= 0)
							{
								img = reader.ReadBytes((int)response.ContentLength);
							}
							else
							{
								using (var ms = new MemoryStream())
								{
									stream.CopyTo(ms);
									img = ms.ToArray();
								}
							}
							string ext = null;
							// Path.GetExtension returns an empty string, not null, for a path
							// without an extension, so the guesses below run only if it threw.
							try { ext = System.IO.Path.GetExtension(path); }
							catch
							{
								// ignore
							}
							
							if (ext == null)
							{
								if (path.Contains(".gif"))
								{
									ext = ".gif";
								}
								else if (path.Contains(".jpg") || path.Contains(".jpeg"))
								{
									ext = ".jpg";
								}
								else if (path.Contains(".png"))
								{
									ext = ".png";
								}
								else if (path.Contains(".bmp"))
								{
									ext = ".bmp";
								}
								else
								{
									throw new InvalidOperationException("Can't determine extension");
								}
							}
							imageId = Guid.NewGuid() + ext;
							images.Add(imageId, Convert.ToBase64String(img));
							src.SetValue(prefix + imageId);
							imagesUriCache.Add(path, src.Value);
						}
						response.Close();
						loaded = true;
					}
					catch (WebException)
					{
						Thread.Sleep(3000);
						retries++;
						if (retries > 10)
						{
							throw;
						}
					}
				}
			}
			else
			{
				// The cache holds the full rewritten src including the prefix, so a hit writes it
				// back unchanged.
				src.SetValue(imageId);
			}
			return imgtag.ToString();
		}

		protected virtual string FixImgLinks(string originalText, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			return _filterImg.Replace(originalText, m => ImgMatchEvaluator(m, prefix, images, imagesUriCache));
		}

		/// <summary>
		/// Rewrites each answer's text in place and returns the same array.
		/// </summary>
		protected virtual CourseQuestionAnswer[] FixAnswersImgLinks(CourseQuestionAnswer[] answers, string prefix, IDictionary<string, string> images, IDictionary<string, string> imagesUriCache)
		{
			foreach (var answer in answers)
			{
				answer.Text = FixImgLinks(answer.Text, prefix, images, imagesUriCache);
			}
			return answers;
		}

		/// <summary>
		/// Writes one NormativeQuestionDto per question linked to any item of the document, at
		/// "/questions/&lt;GUID&gt;". For each question it loads the answers and the linked items,
		/// then rewrites images in the text, help and answers using one image map and one URI
		/// cache.
		/// </summary>
		protected virtual void WriteQuestions(ICoursePackageWriter writer, MySqlConnection conn, int documentId, int version)
		{
			string qSql =
				@"Select Distinct q.ID, q.QUESTION, q.HELP, q.GUID
						From b_calvanex_question q
							Inner Join b_calvanex_docitem_question iq On iq.B_CALVANEX_QUESTION_ID = q.ID
							Inner Join b_calvanex_docitem i On iq.B_CALVANEX_DOCITEM_ID = i.ID
						Where i.B_CALVANEX_DOC_ID = @documentId
						Order By q.ID";
			string aSql = "Select ANSWER, CORRECT From b_calvanex_answer Where B_CALVANEX_QUESTION_ID = @questionId";
			string dItemsSql =
				@"Select Distinct iq.B_CALVANEX_DOCITEM_ID, i.GUID
							From b_calvanex_docitem_question iq
								Inner Join b_calvanex_docitem i On iq.B_CALVANEX_DOCITEM_ID = i.ID
						Where i.B_CALVANEX_DOC_ID = @documentId AND iq.B_CALVANEX_QUESTION_ID = @questionId";
			using (var qda = new MySqlDataAdapter(qSql, conn))
			using (var qs = new DataTable())
            {
                qda.SelectCommand.Parameters.AddWithValue("@documentId", documentId);
                qda.Fill(qs);
	            foreach (var q in qs.AsEnumerable())
	            {
		            var qid = q.Field<int>("ID");

		            var imgs = new Dictionary<string, string>();

		            // get answers
		            CourseQuestionAnswer[] answers;
		            using (var aqda = new MySqlDataAdapter(aSql, conn))
		            using (var @aas = new DataTable())
		            {
			            aqda.SelectCommand.Parameters.AddWithValue("@questionId", qid);
			            aqda.Fill(@aas);
			            // Answers are numbered 0, 1, 2 and so on, in the order the rows come back.
			            answers = @aas.AsEnumerable()
				            .Select((a, i) => new CourseQuestionAnswer(i, _filter.FilterTags(a.Field<string>("ANSWER"), imgs, true), a.Field<bool>("CORRECT")))
				            .ToArray();
		            }

		            // get document items
		            Guid[] docItems;
		            using (var diqda = new MySqlDataAdapter(dItemsSql, conn))
		            using (var diqs = new DataTable())
		            {
			            diqda.SelectCommand.Parameters.AddWithValue("@documentId", documentId);
			            diqda.SelectCommand.Parameters.AddWithValue("@questionId", qid);
			            diqda.Fill(diqs);
			            // Item GUIDs enter _itemsIdMap here, before WriteItems runs.
			            docItems = diqs.AsEnumerable().Select(i => this.GetId(_itemsIdMap, i.Field<int>("B_CALVANEX_DOCITEM_ID"), Guid.Parse(i.Field<string>("GUID")))).ToArray();
		            }

		            // parse and filter images
		            var imagesUriCache = new Dictionary<string, string>();
		            var questionId = GetId(_questionIdMap, qid, Guid.Parse(q.Field<string>("GUID")));
		            // The question text is filtered with no image map, unlike the help and the
		            // answers.
		            var question = _filter.FilterTags(q.Field<string>("QUESTION"), null, true);
		            var help = _filter.FilterTags(q.Field<string>("HELP"), imgs, false);
		            // Image src values become "/NormativeImages/<question GUID>/<version>/<image
		            // file>".
		            var pathPrefix = $"/NormativeImages/{questionId}/{version}/";
		            // Two or more correct answers make the type Multiple; one or none make it
		            // Single.
		            var dto = 
			            new NormativeQuestionDto
				            {
					            Id = questionId,
					            Text = this.FixImgLinks(question, pathPrefix, imgs, imagesUriCache),
					            Help = this.FixImgLinks(help, pathPrefix, imgs, imagesUriCache),
					            Answers = this.FixAnswersImgLinks(answers, pathPrefix, imgs, imagesUriCache),
					            AnswerType = answers.Count(a => a.IsCorrect) > 1 ? Domain.Common.Questions.CourseAnswerType.Multiple : Domain.Common.Questions.CourseAnswerType.Single,
					            DocumentItems = docItems,
					            Images = imgs
				            };
		            writer.WriteObject(PackagePartitionType.RESTRICTED, "/questions/" + dto.Id, dto);
	            }
            }
		}

		/// <summary>
		/// Writes each item of the document in SORT order at "/items/&lt;GUID&gt;", with its child,
		/// parent and question GUIDs. It then writes "/.heading", listing the items that have no
		/// parent.
		/// </summary>
		protected virtual void WriteItems(ICoursePackageWriter writer, MySqlConnection conn, int documentId)
		{
			const string qsql =
				@"Select Distinct diq.B_CALVANEX_QUESTION_ID, q.GUID
					From b_calvanex_docitem_question diq
						INNER JOIN b_calvanex_question q ON q.ID = diq.B_CALVANEX_QUESTION_ID
					Where diq.B_CALVANEX_DOCITEM_ID = @itemId
					Order By diq.B_CALVANEX_QUESTION_ID";
			const string sql =
				@"Select di.ID, di.NUMBER, di.NAME, di.SORT, di.PARENT_ID, di.GUID, pdi.GUID As PARENT_GUID
					From b_calvanex_docitem di
						LEFT OUTER JOIN b_calvanex_docitem pdi ON pdi.ID = di.PARENT_ID
					Where di.B_CALVANEX_DOC_ID = @documentId
					Order By di.SORT";
			using (var da = new MySqlDataAdapter(sql, conn))
			using (var s = new DataTable())
            {
				da.SelectCommand.Parameters.AddWithValue("@documentId", documentId);
				da.Fill(s);
				foreach (var i in s.AsEnumerable())
				{
					var itemId = i.Field <int> ("ID");
					// Children are found by scanning the rows already loaded, so they keep the
					// SORT order.
					var children = s.AsEnumerable()
						.Where(c => !c.IsNull("PARENT_ID") && c.Field<int?>("PARENT_ID") == itemId)
						 .Select(c => GetId(_itemsIdMap, c.Field<int>("ID"), Guid.Parse(c.Field<string>("GUID")))).ToList();
					// get document items
					using (var qda = new MySqlDataAdapter(qsql, conn))
					using (var qs = new DataTable())
                    {
						qda.SelectCommand.Parameters.AddWithValue("@itemId", itemId);
						qda.Fill(qs);
						// When WriteQuestions has already mapped a question id, its GUID is reused
						// from _questionIdMap.
						var questions = qs.AsEnumerable().Select(q => this.GetId(_questionIdMap, q.Field<int>("B_CALVANEX_QUESTION_ID"), Guid.Parse(q.Field<string>("GUID")))).ToList();
						// Parent is null for top-level items; otherwise its GUID comes from the
						// joined parent row.
						var dto = new DocumentItemDto
						{
							Id = GetId(_itemsIdMap, itemId, Guid.Parse(i.Field<string>("GUID"))),
							Number = i.Field<string>("NUMBER"),
							Name = i.Field<string>("NAME"),
							Items = children,
							Questions = questions,
							Order = i.Field<int>("SORT"),
							Parent = i.IsNull("PARENT_ID") ? new Guid?() : GetId(_itemsIdMap, i.Field<int?>("PARENT_ID").Value, Guid.Parse(i.Field<string>("PARENT_GUID")))
						};
						writer.WriteObject(PackagePartitionType.RESTRICTED, "/items/" + dto.Id, dto);
                    }
				}
				writer.WriteObject(PackagePartitionType.RESTRICTED, "/.heading", 
                  new DocumentHeadingDto() 
                  {
                      Headings = s.AsEnumerable().Where(c => c.IsNull("PARENT_ID"))
						 .Select(c => GetId(_itemsIdMap, c.Field<int>("ID"), Guid.Parse(c.Field<string>("GUID")))).ToList()
                  });
			}
		}

		/// <summary>
		/// Requires info.Params to hold "documentId" as an integer string, otherwise it throws
		/// ArgumentException. The maps are reset on every call, and questions are written before
		/// items.
		/// </summary>
		public void GenerateNormative(MySqlConnection conn, string httpPrefix, CourseInfo info, string output)
		{
			string did;
			int documentId;
			if (!info.Params.TryGetValue("documentId", out did) || !Int32.TryParse(did, out documentId))
			{
				throw new ArgumentException("Invalid info");
			}
			this._httpPrefix = httpPrefix;
			if (_httpPrefix.EndsWith("/"))
			{
				_httpPrefix = httpPrefix.Substring(0, _httpPrefix.Length-1);
			}
			_questionIdMap = new Dictionary<int, Guid>();
			_itemsIdMap = new Dictionary<int, Guid>();

			using (var writer = this.CreateWriter(output))
			{
				// The course info goes to "/.info" in the restricted partition before any question
				// or item.
				writer.WriteObject(PackagePartitionType.RESTRICTED, "/.info", info);
				this.WriteQuestions(writer, conn, documentId, info.Version);
				this.WriteItems(writer, conn, documentId);
			}
		}

        }
}
