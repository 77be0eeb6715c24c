/*
 * Builds the data for a protocol report out of exam attempts. Transform loads the attempts picked
 * out by the incoming model's filter and keeps one attempt per employee. From those attempts it
 * builds a sorted list of materials with their documents, and one numbered row per employee in
 * which the passed or failed results are split into five area columns. It puts both lists, the
 * protocol header fields, the commission and its commissioners into a new OrlModel under fixed
 * string keys. The nested Meta classes are the shapes of these rows.
 */
using Calvanex.Core;
using Calvanex.Courses.Model;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calvanex.Courses;

namespace Calvanex.Reporting.Protocols
{
	/// <summary>
	/// Turns an incoming OrlModel that carries a ProtocolModel into the value set the protocol
	/// template reads.
	/// </summary>
	public class RtnProtocolModelTransformer : IModelTransformer
    {
		/// <summary>
		/// Course repository taken from the executing module at construction; GetMaterials uses it
		/// to load each test's course by file name.
		/// </summary>
		private IMaterialRepository<ICourseFacade> _courseLoader;

        public RtnProtocolModelTransformer()
        {
			// The executing module must be an CalvanexMaterialsModule; otherwise the cast yields null
			// and this line throws.
			_courseLoader = (PContext.ExecutingModule as CalvanexMaterialsModule).Materials.CourseRepository;
		}

		/// <summary>
		/// Cuts a course code back to its area by dropping the last dot-separated segment, so
		/// "A.1.2" gives "A.1". A code without a dot is returned as it is.
		/// </summary>
		private string CourseCodeToAreaCode(string code)
		{
			var c = code.LastIndexOf('.');
			if (c == -1) return code;
			return code.Substring(0, c);
        }

		/// <summary>
		/// Strips the localized commercial prefix and upper-cases the new first character, so
		/// prefix + "fire safety" becomes "Fire safety". Names without the prefix are returned
		/// unchanged.
		/// </summary>
		private string CommercialCourseNameToAreaName(string name)
		{
			var prefix = I18N.Domain.ReportNames.CommercialToRtnPrefix;
			if (name.StartsWith(prefix))
			{
				name = name.Substring(prefix.Length);
				var chars = name.ToCharArray();
				chars[0] = Char.ToUpper(chars[0]);
				return new String(chars);
			}
			return name;
		}

		/// <summary>
		/// Returns null when there is no ProtocolModel, so a caller gets no model rather than an
		/// empty one.
		/// </summary>
		public OrlModel Transform(OrlModel orlModel)
        {
			if (orlModel.ProtocolModel == null) return null;

			// The attempt repository is scoped to the current node's id, so only that node's
			// attempts are read.
			var attemptRepo = new DisconnectedExamAttemptSchemaRepository(new NativeDbConnectionBasedOnSessionManager(), PContext.ExecutingModule.Context.NodeData.Id);
			var filter = OrlInterpreter.FormFilterForAttempts(orlModel);
			var attempts = attemptRepo.GetAll(filter)
				.Distinct(ExamAttemptSchema.UniqueEmployeeComparer) 
				// схема зачатий дублирует данные от сотрудников, работающих в нескольких подразделениях,
				.ToList();

			// Materials are built from the attempts after they have been deduplicated, so each
			// test counts once per employee.
			var metaMaterials = GetMaterials(attempts);
			// Deferred until query.ToList() below. Attempts that agree on every key field form one
			// row. The Select index makes Number 1-based in group order. Birthday is formatted
			// with the current culture's short date pattern, or left empty when missing.
			var query = attempts
				.GroupBy(e => new
				{
					e.ConcreteEmployeeId,
					FullName = Convert.ToString(e.Employee),
					Positions = e.Employee.Positions,
					GroupName = ((CachedGroup)e.GroupMapped).Name,
					Reason = e.KnowledgeControlReason,
					PersonnelNumber = e.Employee.Number,
					e.Employee.AdditionalProperty_0,
					e.Employee.AdditionalProperty_1,
					e.Employee.AdditionalProperty_2,
					e.Employee.AdditionalProperty_3,
					e.Employee.AdditionalProperty_4,
					e.Employee.Snils,
					e.Employee.Birthday
				})
				.Select(g => new
				{
					g.Key.FullName,
					g.Key.Positions,
					g.Key.GroupName,
					g.Key.Reason,
					g.Key.PersonnelNumber,
					Placement = g.Select(e => e.EmployeeMapped.PlacementMapped).FirstOrDefault()?.Name ?? string.Empty,
					ExamAreas = GetMetaResultsFromExamAttemptSchemas(g),
					g.Key.AdditionalProperty_0,
					g.Key.AdditionalProperty_1,
					g.Key.AdditionalProperty_2,
					g.Key.AdditionalProperty_3,
					g.Key.AdditionalProperty_4,
					g.Key.Snils,
					g.Key.Birthday
				})
				.Select((e, i) => new MetaEmployee(
						i + 1, e.FullName, e.Positions, e.Placement, e.GroupName, e.PersonnelNumber, e.Reason,
						AttemptsToAreaResultString(e.ExamAreas, (m) => m.Code[0] == '\u0410'),
						AttemptsToAreaResultString(e.ExamAreas, (m) => m.Code[0] == '\u0411'),
						AttemptsToAreaResultString(e.ExamAreas, (m) => m.Code[0] == '\u0412'),
						AttemptsToAreaResultString(e.ExamAreas, (m) => m.Code[0] == '\u0413'),
						AttemptsToAreaResultString(e.ExamAreas, (m) => m.Code[0] == '\u0414'), 
						e.AdditionalProperty_0,
						e.AdditionalProperty_1,
						e.AdditionalProperty_2,
						e.AdditionalProperty_3,
						e.AdditionalProperty_4,
						e.Snils,
						e.Birthday.HasValue ? e.Birthday.Value.ToString(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern) : string.Empty
					)
				);

			// Both repositories are only read here: one for the commission header, one for the
			// commissioner list.
			var commissionerRepo = Repository.Of<Commissioner>();
			var commissionRepo = Repository.Of<Domain.LearningCenter.Entities.Commission>();
			// Template keys must match these names exactly. Employees and Materials are
			// materialized lists, so the template can enumerate them more than once.
			var newOrlModel = new OrlModel
			{
				Values =
				{
					["Employees"] = query.ToList(),
					["Materials"] = metaMaterials.ToList(),
					["Number"] = orlModel.ProtocolModel.Number,
					["Date"] = orlModel.ProtocolModel.Date,
					["Company"] = orlModel.ProtocolModel.Company,
					["CompanyInn"] = orlModel.ProtocolModel.CompanyInn,
					["CommissionId"] = orlModel.ProtocolModel.CommissionId,
					["Commission"] = commissionRepo.GetById(orlModel.ProtocolModel.CommissionId)
				}
			};
			// An explicit list of commissioner ids wins. Without one, every commissioner whose
			// commission matches CommissionId is used.
			if (orlModel.ProtocolModel.CommissionersIds != null && orlModel.ProtocolModel.CommissionersIds.Any())
			{
				newOrlModel.Values["Commissioners"] = commissionerRepo.GetAll()
					.Where(c => orlModel.ProtocolModel.CommissionersIds.Contains(c.Id))
					.ToList();
			}
			else
			{
				newOrlModel.Values["Commissioners"] = commissionerRepo.GetAll()
					.Where(c => c.Commission.Id == orlModel.ProtocolModel.CommissionId)
					.ToList();
			}
			return newOrlModel;
		}

		/// <summary>
		/// Keeps only tests with a non-empty UniqueId, each once, and drops any whose course cannot
		/// be loaded or whose code is null. The rest are sorted with AreaCodeComparer. Each
		/// material carries its area code and its course documents, made unique by name through
		/// MetaDocument equality.
		/// </summary>
		protected virtual IList<MetaMaterial> GetMaterials(ICollection<ExamAttemptSchema> attempts)
		{
			var metaMaterials = attempts
				.Where(a => a.Test.UniqueId != Guid.Empty)
				.Select(a => a.Test)
				.Distinct()
				.AsEnumerable()
				.Select(m => new
				{
					m.Code,
					Name = m.IsCommercial ? CommercialCourseNameToAreaName(m.Name) : m.Name,
					Course = _courseLoader.Load(m.FileName)
				})
				.Where(o => o.Course != null && o.Code != null)
				.OrderBy(o => o.Code, new AreaCodeComparer())
				.Select(o => new MetaMaterial(
						o.Code,
						o.Name,
						CourseCodeToAreaCode(o.Code),
						o.Course.Documents
							.Select(d => new MetaDocument(d.Name))
							.Distinct()
							.ToList()
					)
				);

			return metaMaterials.ToList();
		}

		/// <summary>
		/// Flattens the JSON area lists of all attempts into one sequence. Attempts with blank
		/// ExamAreas are skipped, and the whole sequence is sorted with AreaCodeComparer, so
		/// duplicates across attempts stay.
		/// </summary>
		internal static IEnumerable<string> GetExamAreasFromExamAttemptSchemas(IEnumerable<ExamAttemptSchema> attempts)
        {
			return attempts
				.Where(e => !String.IsNullOrWhiteSpace(e.ExamAreas))
				.Select(e => e.ExamAreas)
				.SelectMany(DeserializeExamAreas)
				.OrderBy(e => e, new AreaCodeComparer());
        }

		/// <summary>
		/// Sorts areas within each attempt only, not across attempts, and gives every area its
		/// attempt's IsPassed. The cast throws InvalidCastException for any attempt that is not a
		/// PrepareExamAttemptSchema.
		/// </summary>
		internal static IEnumerable<MetaResult> GetMetaResultsFromExamAttemptSchemas(IEnumerable<ExamAttemptSchema> attempts)
        {
			return attempts
				.Where(e => !String.IsNullOrWhiteSpace(e.ExamAreas))
				.SelectMany(e => DeserializeExamAreas(e.ExamAreas)
					.OrderBy(a => a, new AreaCodeComparer())
					.Select(a => new MetaResult(a, ((PrepareExamAttemptSchema)e).IsPassed)
					));
		}

		/// <summary>
		/// Produces "code - text", where the text is the localized passed or not-passed string.
		/// </summary>
		private static string ResultToAreaResultString(MetaResult res)
		{
			return String.Format("{0} - {1}", res.Code, BoolToResultString(res.IsPassed));
		}

		private static string BoolToResultString(bool res)
		{
			return res ? I18N.Domain.Attempt.Passed : I18N.Domain.Attempt.NotPassed;
		}

		/// <summary>
		/// ExamAreas is stored as a JSON array of strings such as ["A.1","B.2"] and parsed with
		/// ServiceStack.Text.
		/// </summary>
		protected static IEnumerable<string> DeserializeExamAreas(string examAreas)
		{
			return JsonSerializer.DeserializeFromString<IEnumerable<string>>(examAreas);
		}

		/// <summary>
		/// Joins the matching results with "; ". When no result matches the selector, the column is
		/// an empty string.
		/// </summary>
		private static string AttemptsToAreaResultString(IEnumerable<MetaResult> attempts, Func<MetaResult, bool> selector)
		{
			return String.Join("; ", attempts.Where(selector).Select(ResultToAreaResultString));
		}

		#region MetaModel
		/// <summary>
		/// Container that pairs a material list with an employee list.
		/// </summary>
		public class MetaModel
        {
            public MetaModel(IEnumerable<MetaMaterial> materials, IEnumerable<MetaEmployee> employees)
            {
                Employees = employees;
                Materials = materials;
            }

            public IEnumerable<MetaMaterial> Materials { get; private set; }

            public IEnumerable<MetaEmployee> Employees { get; private set; }
        }

        /// <summary>
        /// One report column group: the test code, the display name, the area from
        /// CourseCodeToAreaCode, and the distinct course documents.
        /// </summary>
        public class MetaMaterial
        {
            public MetaMaterial(string code, string name, string area, IEnumerable<MetaDocument> docs)
            {
                Code = code;
                Name = name;
				Area = area;
                Documents = docs;
            }

            public string Code { get; private set; }
            public string Name { get; private set; }
            public string Area { get; private set; }
            public IEnumerable<MetaDocument> Documents { get; private set; }
        }

        /// <summary>
        /// One report row. ResultA to ResultD hold the joined result strings for the five area
        /// letters, in the order Transform passes its selectors. Birthday is already formatted as
        /// text.
        /// </summary>
        public class MetaEmployee
        {
            public MetaEmployee(int number,
				string fullName,
				string position,
				string placement,
				string groupName,
				string personnelNumber,
				KnowledgeControlReason reason,
				string resultA,
				string resultB,
				string resultV,
				string resultG,
				string resultD,
				string additionalProperty_0,
				string additionalProperty_1,
				string additionalProperty_2,
				string additionalProperty_3,
				string additionalProperty_4,
				string snils,
				string birthday)
            {
                Number = number;
                FullName = fullName;
                Position = position;
                GroupName = groupName;
                Placement = placement;
                PersonnelNumber = personnelNumber;
                Reason = reason;
                ResultA = resultA;
                ResultB = resultB;
                ResultV = resultV;
                ResultG = resultG;
                ResultD = resultD;
				AdditionalProperty_0 = additionalProperty_0;
                AdditionalProperty_1 = additionalProperty_1;
                AdditionalProperty_2 = additionalProperty_2;
                AdditionalProperty_3 = additionalProperty_3;
                AdditionalProperty_4 = additionalProperty_4;
                Snils = snils;
                Birthday = birthday;
            }

            public int Number { get; private set; }
            public string FullName { get; private set; }
            public string Position { get; private set; }
            public string GroupName { get; private set; }
            public string Placement { get; private set; }
            public string PersonnelNumber { get; private set; }
            public KnowledgeControlReason Reason { get; private set; }
            public string ResultA { get; private set; }
            public string ResultB { get; private set; }
            public string ResultV { get; private set; }
            public string ResultG { get; private set; }
            public string ResultD { get; private set; }
            public string AdditionalProperty_0 { get; set; }
            public string AdditionalProperty_1 { get; set; }
            public string AdditionalProperty_2 { get; set; }
            public string AdditionalProperty_3 { get; set; }
            public string AdditionalProperty_4 { get; set; }
            public string Snils { get; set; }
            public string Birthday { get; set; }
        }

		/// <summary>
		/// Equality and hash use only Name, so Distinct in GetMaterials collapses documents with
		/// equal names.
		/// </summary>
		public class MetaDocument
		{
			public MetaDocument(string name)
			{
				Name = name;
			}

			public string Name { get; private set; }

			public override bool Equals(object obj)
			{
				var other = obj as MetaDocument;
				if (other == null) return false;
				return Name.Equals(other.Name);
			}

			public override int GetHashCode()
			{
				return Name.GetHashCode();
			}
		}

		/// <summary>
		/// One area code with the pass flag of the attempt it came from. Both properties stay
		/// settable, and there is a parameterless constructor.
		/// </summary>
		public class MetaResult
		{
			public MetaResult() { }
			public MetaResult(string code, bool isPassed)
			{
				Code = code;
				IsPassed = isPassed;
			}
			public string Code { get; set; }
			public bool IsPassed { get; set; }
		}

		#endregion
	}
}
