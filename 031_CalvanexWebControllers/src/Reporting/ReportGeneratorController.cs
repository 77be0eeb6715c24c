/*
 * Offers report generation to other code and an HTTP endpoint that stamps a protocol number on
 * exam attempts. HasModel, Generate and ReportModelBinder reach the injected IReportEngine through
 * GetReportProvider, keyed by template Guid. SetProtocolNumberToAttempts turns a
 * FlattenedReportFilterModel into ExamAttemptSchemaRepositoryParams, runs the update in a unit of
 * work and commits. Derived controllers can supply group and study-flow filters by overriding two
 * hooks that return null here.
 */
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Collections.Generic;
using JALNOTIX.Core.Data;
using Calvanex.Reporting;
using JALNOTIX.Core.Extensions;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Auth;
using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Services;
using Calvanex.Web.Controllers.Base;

namespace Calvanex.Web.Controllers.Reporting
{
	public class ReportGeneratorController : PController
	{
		private readonly IReportEngine _reportEngine;
		private readonly IDisconnectedExamAttemptSchemaRepository _attemptRepo;

		/// <summary>
		/// Both dependencies are required; a null throws ArgumentNullException at construction
		/// rather than on first use.
		/// </summary>
		public ReportGeneratorController(IReportEngine reportEngine, IDisconnectedExamAttemptSchemaRepository attemptRepo)
		{
			if (reportEngine == null)
			{
				throw new ArgumentNullException("reportEngine");
			}
			if (attemptRepo == null)
			{
				throw new ArgumentNullException("attemptRepo");
			}
			_reportEngine = reportEngine;
			_attemptRepo = attemptRepo;
		}

		/// <summary>
		/// NonAction keeps this public helper from being routable; it returns false when no
		/// provider exists for the Guid or the provider has no Presenter.
		/// </summary>
		[NonAction]
		public bool HasModel(Guid guid)
		{
			var reportProvider = GetReportProvider(guid);
			if (reportProvider == null)
			{
				return false;
			}
			return reportProvider.Presenter != null;
		}

		[HttpPost]
		public virtual ActionResult SetProtocolNumberToAttempts(ICollection<Guid> attempts, FlattenedReportFilterModel model)
		{
			// Update and Commit share one unit of work; if Update throws, Commit is not reached.
			using (var uow = UnitOfWork.Create())
			{
				string[] materialIds = new string[0];
				string[] companies = new string[0];
				// Multi-valued fields are split on "#*#"; blank input keeps the empty array
				// instead of calling Split.
				if (!string.IsNullOrWhiteSpace(model.Material))
				{
					materialIds = model.Material.Split("#*#").ToArray();
				}
				if (!string.IsNullOrWhiteSpace(model.Company))
					companies = model.Company.Split("#*#").ToArray();

				// Attempts stays null when no Guids were posted, and SortOption is set only for a
				// non-blank SortColumn.
				var parameters = new ExamAttemptSchemaRepositoryParams
				{
					AllEntities = model.AllEntities,
					FullName = model.FullName,
					Companies = companies,
					Materials = materialIds,
					EmployeePlacements = model.Placement,
					EmployeeNumber = model.Number,
					LastProtocolNumber = model.LastProtocolNumber,
					DateBegin = model.DateBegin,
					DateEnd = model.DateEnd,
					FinishDateBegin = model.FinishDateBegin,
					FinishDateEnd = model.FinishDateEnd,
					Passed = model.Passed,
					RangeBegin = model.RangeBegin,
					RangeEnd = model.RangeEnd,
					Attempts = attempts?.ToList(),
					AttemptTypes = CastAttemptTypeViewModelToAttempTypeService.CastFromViewModel(model.SelectedAttemptTypes).Select(el => (Calvanex.Domain.Exam.AttemptType)el)
											.ToList(),
					GroupIds = GetGroupIdsFilter(model.GroupIds),
					ProfileIds = model.ProfileIds,
					SortOption = string.IsNullOrWhiteSpace(model.SortColumn)
									? null
									: new SortOptions
									{
										SortByColumn = model.SortColumn,
										SortAsc = model.SortAsc
									},
					StudyFlowIds = GetStudyFlowIdsForFilter(model.StudyFlowIds),
					SnilsValue = model.SnilsValue,
					WithoutProtocolNumber = model.WithoutProtocolNumber,
					ProctoringStatusType = ProctoringStatusCastService.CastFromString(model.ProctoringStatusTypes)
				};

				// The repository receives the filter plus the protocol number to assign; its
				// return value is echoed to the client as id.
				var id = _attemptRepo.Update(parameters, model.ProtocolNumber);
				uow.Commit();
				return Json(new
				{
					status = "success",
					id
				});
			}
		}
		/// <summary>
		/// Writes the report for the given model into the caller's stream; an unknown Guid writes
		/// nothing and raises no error.
		/// </summary>
		[NonAction]
		public  void Generate(Guid guid, object model, Stream stream)
		{
			var reportProvider = GetReportProvider(guid);
			reportProvider?.GenerateToStream(model, stream);
		}

		[NonAction]
		public IReportProvider GetReportProvider(Guid guid)
		{
			return _reportEngine.GetReportProvider(guid);
		}

		/// <summary>
		/// Hook for derived controllers; null here means no group filter unless overridden.
		/// </summary>
		protected virtual IList<int> GetGroupIdsFilter(string gourpIdsAsString)
		{
			return null;
		}

		/// <summary>
		/// Same hook for study-flow Guids, also null here.
		/// </summary>
		protected virtual IList<Guid> GetStudyFlowIdsForFilter(string studyFlowIdsAsString)
		{
			return null;
		}
	}
}
