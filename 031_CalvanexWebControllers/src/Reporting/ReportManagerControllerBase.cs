/*
 * Manages report templates of one ReportType: listing, uploading, deleting and downloading
 * template XML files. Each derived controller names its ReportType, which filters the listings,
 * and AllowManagePermission, which both gates Upload and Delete through
 * AuthorizeReportingAttribute and sets the manage flag sent to the client. Database work runs in a
 * unit of work per action, and template files are read from CalvanexPaths.Default.Reports joined
 * with each report's TemplatePath.
 */
using System;
using System.Linq;
using System.IO;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using Calvanex.Core;
using Calvanex.Core.Mvc.Security;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.I18N;
using Calvanex.Reporting;
using Calvanex.Reporting.Entities;
using Calvanex.Web.Controllers.ActionResults;
using Calvanex.Web.Controllers.Base;
using Calvanex.UI.ViewModels;
using Calvanex.Web.Controllers.Security;

namespace Calvanex.Web.Controllers.Reporting
{
	public abstract class ReportManagerControllerBase : PController
	{
		private IReportEngine _reportEngine;

		/// <summary>
		/// The engine comes from the executing module's container, not the constructor; a null
		/// result fails construction.
		/// </summary>
		public ReportManagerControllerBase()
			: base()
		{
			_reportEngine = PContext.ExecutingModule.Kernel.Resolver.Resolve<IReportEngine>();
			if (_reportEngine == null)
				throw new InvalidOperationException("IReportEngine is not set");
		}

		protected abstract ReportType ReportType { get; }
		/// <summary>
		/// Role name checked for manage rights; AuthorizeReportingAttribute casts the controller to
		/// this type to read it.
		/// </summary>
		public abstract string AllowManagePermission { get; }

		/// <summary>
		/// Renders the template picker for the page element with the given id, sorted by name, with
		/// Guid strings as option values.
		/// </summary>
		[ChildActionOnly]
		public ActionResult InPlace(string id)
		{
			using (UnitOfWork.Create())
			{
				var reports = Repository.Of<Report>()
					.Where(r => r.ReportType == ReportType)
					.OrderBy(t => t.Name)
					.Select(t => new SelectListItem { Text = t.Name, Value = t.Guid.ToString() })
					.ToList();
				// The cast throws if the current principal is not a RolePrincipal.
				var roleProvider = new CachedRolesProvider((System.Web.Security.RolePrincipal)User);
				return PartialView("~/Calvanex.ReportManager/Views/ReportManager/InPlace.ascx",
					new InPlaceViewModel
					{
						Id = id,
						Type = ReportType,
						AllowManage = roleProvider.IsUserInRole(AllowManagePermission),
						ReportTemplates = reports
					});
			}
		}

		/// <summary>
		/// JSON form of the picker data; AllowGet is needed because MVC's Json rejects GET requests
		/// by default.
		/// </summary>
		[HttpGet]
		public ActionResult GetTemplatesAndPermission()
		{
			using (UnitOfWork.Create())
			{
				var query = Repository.Of<Report>()
						.Where(r => r.ReportType == ReportType)
						.OrderBy(t => t.Name);

				var data = query
								 .Select(t => new { label = t.Name, value = t.Guid.ToString() })
								 .ToList();

				var roleProvider = new CachedRolesProvider((System.Web.Security.RolePrincipal)User);

				return Json(new { data, permission = roleProvider.IsUserInRole(AllowManagePermission) }, JsonRequestBehavior.AllowGet);
			}
		}

		[HttpPost]
		public virtual ActionResult GetTemplates(TableViewModel model)
		{
			using (UnitOfWork.Create())
			{
				var query = Repository.Of<Report>()
							 .Where(r => r.ReportType == ReportType);
				// Rows carry Id, Name and Guid, shaped by the posted TableViewModel.
				return Json(query.GetTableData(model, r => new { r.Id, r.Name, r.Guid }));
			}
		}

		[HttpGet]
		[AuthorizeReporting(Order = 2)]
		public virtual ActionResult Upload()
		{
			return PartialView("~/Calvanex.ReportManager/Views/ReportManager/Upload.ascx");
		}

		[HttpPost]
		[AuthorizeReporting(Order = 2)]
		[HandleIFrameError]
		public virtual ActionResult Upload(TemplateUploadViewModel model)
		{
			// Invalid input, such as a missing XmlFile, which is Required, throws instead of
			// returning a validation result.
			if (!ModelState.IsValid)
			{
				throw new InvalidOperationException();
			}
			// A null report means the stream was not accepted as a template; otherwise the form's
			// name is set before saving, and both replies use a text/plain content type.
			var report = _reportEngine.TryAddNewTemplate(model.XmlFile.InputStream, ReportType);
			if (report == null)
			{
				return Json(new { error = new { Message = Calvanex.I18N.Calvanex.Reporting.IncorrectTemplateFormat } }, "text/plain");
			}

			report.Name = model.Template.Name;
			using (var uow = UnitOfWork.Create())
			{
				Repository.Of<Report>().Save(report);
				uow.Commit();
				return Json(new { status = "success", template = new { guid = report.Guid, name = report.Name, id = report.Id } }, "text/plain");
			}
		}

		[HttpPost]
		[AuthorizeReporting(Order = 2)]
		public virtual ActionResult Delete(int id)
		{
			var repository = Repository.Of<Report>();
			using (var uow = UnitOfWork.Create())
			{
				// The GetById result goes straight to Delete; the null return is treated by MVC as
				// an empty result.
				var toDelete = repository.GetById(id);
				repository.Delete(toDelete);
				uow.Commit();
			}
			return null;
		}

		[HttpPost]
		[AuthorizeReporting(Order = 2)]
		public virtual ActionResult DeleteInPlace(Guid id)
		{
			var repository = Repository.Of<Report>();
			using (var uow = UnitOfWork.Create())
			{
				var toDelete = repository.SingleOrDefault(r => r.Guid == id);
				repository.Delete(toDelete);
				uow.Commit();
			}
			return null;
		}

		[HttpGet]
		public virtual ActionResult Download(int id)
		{
			using (UnitOfWork.Create())
			{
				var report = Repository.Of<Report>().GetById(id);
				if (report == null)
				{
					return ActionResults.PrefabApiHttpResults.NotFound(Calvanex.I18N.Calvanex.Report.FileNotFound);
				}
				// TemplatePath is relative to the reports folder; a missing record and a missing
				// file give the same not-found result.
				var filePath = Path.Combine(CalvanexPaths.Default.Reports, report.TemplatePath);
				if (!System.IO.File.Exists(filePath))
				{
					return ActionResults.PrefabApiHttpResults.NotFound(Calvanex.I18N.Calvanex.Report.FileNotFound);
				}

				// Opened read-only with shared reads; FileStreamResult disposes the stream after
				// writing it.
				var result = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
				return File(result, "text/xml", "template.xml");
			}
		}

		[HttpGet]
		public virtual ActionResult DownloadInPlace(Guid id)
		{
			using (UnitOfWork.Create())
			{
				var report = Repository.Of<Report>().FirstOrDefault(r => r.Guid == id);
				return GetReportFile(report);
			}
		}

		/// <summary>
		/// Unlike Download, a missing record or file returns null, an empty response, rather than
		/// not-found.
		/// </summary>
		[NonAction]
		protected virtual ActionResult GetReportFile(Report template)
		{
			if (template == null)
			{
				return null;
			}

			var filePath = Path.Combine(CalvanexPaths.Default.Reports, template.TemplatePath);
			if (!System.IO.File.Exists(filePath))
			{
				return null;
			}
			
			var result = System.IO.File.Open(filePath, FileMode.Open, FileAccess.Read,FileShare.Read);
			return File(result, "text/xml", "template.xml");
		}
	}
}
