/*
 * Turns stored report records and uploaded template streams into report providers. Template files
 * are looked up first in the current node's reports folder, then in the default one, and the
 * provider class is chosen by ReportType. An uploaded template is checked through its provider's
 * format check before being copied under a generated name. Providers built from a record are put
 * into the courses cache under the report Guid with version 1, so a later lookup by that Guid
 * returns the same provider without opening a unit of work.
 */
using System;
using System.IO;
using System.Linq;
using Calvanex.Reporting.Entities;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Core;

namespace Calvanex.Reporting
{
	public class ReportEngine : IReportEngine
	{
		#region ctor
		private readonly IWholeCatalogueProvider _catalogueProvider;
		private readonly IUnitOfWorkFactory _unitOfWork;
		private readonly string _folder;
		private readonly string _fallbackFolder;

		public ReportEngine(NodeData nodeData, IUnitOfWorkFactory uowFactory, IWholeCatalogueProvider catalogueProvider)
		{
			if (nodeData == null) throw new ArgumentNullException("nodeData");
			if (uowFactory == null) throw new ArgumentNullException("uowFactory");
			if (catalogueProvider == null) throw new ArgumentNullException("catalogueProvider");

			_catalogueProvider = catalogueProvider;
			_fallbackFolder = CalvanexPaths.Default.Reports;
			_folder = CalvanexPaths.OfNode(nodeData.Name).Reports;
			_unitOfWork = uowFactory;
		}
		#endregion


		/// <summary>
		/// Returns the full path of the first file that exists, trying the node folder before the
		/// default folder, and returns null when neither has the file.
		/// </summary>
		protected virtual string GetReportPath(string templatePath)
		{
			string path = Path.Combine(_folder, templatePath);
			if (!File.Exists(path)) path = Path.Combine(_fallbackFolder, templatePath);
			if (!File.Exists(path)) return null;

			return path;
		}

		/// <summary>
		/// Four report types get protocol-specific providers, and any other type falls through to
		/// the plain OrlTemplateProvider.
		/// </summary>
		private IReportProvider GetProviderByType(string reportPath, ReportType reportType)
		{
			switch (reportType)
			{
				case ReportType.PrepareProtocol:
					return new OrlProtocolProviderForPrepareResults(_catalogueProvider, reportPath);

				case ReportType.PreparationMonitoringProtocol:
					return new OrlProtocolProviderForPreparationMonitoring(_catalogueProvider, reportPath);

				case ReportType.Protocol:
					return new OrlProtocolProvider(_catalogueProvider, reportPath);

				case ReportType.BriefingIntroReport:
					return new OrlProtocolProviderForBriefingResults(_catalogueProvider, reportPath);
			}

			// In other cases it's orl template (simple table-report)

			return new OrlTemplateProvider(_catalogueProvider, reportPath, reportType);
		}

		/// <summary>
		/// Copies the stream to a temporary file that is deleted when it is closed, checks that the
		/// file parses as a template, and then copies it into the reports folder. Returns null when
		/// the format check fails; the returned Report is not saved by this method.
		/// </summary>
		public Report TryAddNewTemplate(Stream reportStream, ReportType reportType)
		{
			string tempFile = PlatformPaths.Default.GetTempFileName();

			using (FileStream temporaryFile = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.Read, 1024 * 100, FileOptions.DeleteOnClose))
			{
				reportStream.CopyTo(temporaryFile);
				// Flushing first means the provider, which copies the file by its path, sees every
				// byte; FileShare.Read lets that copy open the file.
				temporaryFile.Flush();

				IReportProvider provider = GetProviderByType(tempFile, reportType);

				if (!provider.CheckFormatConsistency()) return null;

				Guid guid = Guid.NewGuid();

				//NodeName is also used as a subfolder of the reports folder
				string nodeName = PlatformPaths.OfExecutingModule().NodeName;
				string generatedFileName = string.Format("report-{0}.xml", guid);
				// On a non-default node the file goes into a subfolder named after the node,
				// created when it is missing, and TemplatePath keeps that subfolder prefix.
				if (!nodeName.Equals(Platform.DefaultNode.Name))
				{
					generatedFileName = Path.Combine(nodeName, generatedFileName);
					string directory = Path.Combine(CalvanexPaths.Default.Reports, nodeName);												
					if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
				}
				string finalPath = Path.Combine(CalvanexPaths.Default.Reports, generatedFileName);

				// With overwrite set to false, an existing file of the same name makes File.Copy
				// throw.
				File.Copy(tempFile, finalPath, false);

				return new Report()
				{
					Name = guid.ToString(),
					ReportType = reportType,
					Guid = guid,
					TemplatePath = generatedFileName,
					IsUserTemplate = true
				};
			}
		}
		public IReportProvider GetReportProvider(Report report)
		{
			if (report == null) throw new ArgumentNullException("report");
			// Records that are not user templates get no provider here.
			if (!report.IsUserTemplate) return null;

			string reportPath = GetReportPath(report.TemplatePath);
			if (reportPath == null) return null;

			IReportProvider result = GetProviderByType(reportPath, report.ReportType);
			// Caches the provider under the report Guid with version 1, which is the key the Guid
			// overload looks up.
			Courses.Caching.CoursesCache.Add(new Entry(report.Guid, result));

			return result;
		}
		public IReportProvider GetReportProvider(Guid guid)
		{
			// Looks in the cache with version 1, matching what Entry stores, before querying the
			// repository.
			Entry entry = Courses.Caching.CoursesCache.ObtainObject(new Courses.UniqueObject(guid, 1)) as Entry;
			if (entry != null) return entry.Provider;

			Report report;
			// When the factory is null no unit of work is opened, because a using block accepts a
			// null resource.
			using (IUnitOfWork uow = _unitOfWork == null ? null : _unitOfWork.Create())
			{
				report = Repository.Of<Report>().FirstOrDefault(r => r.Guid == guid);
				if (report == null) return null;
			}

			return GetReportProvider(report);
		}

		/// <summary>
		/// Cache wrapper pairing a provider with its report Guid; Version is always 1.
		/// </summary>
		private class Entry : Courses.IUnique
		{
			public Entry(Guid id, IReportProvider provider)
			{
				Id = id;
				Version = 1;
				Provider = provider;
			}

			public IReportProvider Provider { get; private set; }
			public Guid Id { get; private set; }
			public int Version { get; private set; }
		}
	}
}
