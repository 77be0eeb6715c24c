using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Orl.Expressions;
using JALNOTIX.Core;
using System;
using System.IO;

namespace Calvanex.Reporting
{
	/// <summary>
	/// Table-report provider. The template is parsed lazily on first use, and the interpreter and
	/// presenter both build on that single parsed DOM.
	/// </summary>
	public class OrlTemplateProvider : IReportProvider
	{
		private readonly string _filePath;

		// Initially we are preparsing the whole DOM (document object model) of the file
		// and then decorating this DOM with different stuff related to the report logic.
		private readonly Lazy<OrlDomProvider> _dom;
		private readonly Lazy<IReportPresenter> _presenter;


		// Interpreter is always depends on DOM. 
		// Because of that their initialization and getting order doesn't matter.
		// So it's safe to use this properties in constructor
		protected readonly Lazy<OrlInterpreter> _interpreter;
		protected readonly IWholeCatalogueProvider _catalogueProvider;

		public OrlTemplateProvider(IWholeCatalogueProvider catalogueProvider, string filePath, ReportType type)
		{
			if (catalogueProvider == null) throw new ArgumentNullException("catalogueProvider");

			this.ReportType = type;
			
			_filePath = filePath;
			this._dom = new Lazy<OrlDomProvider>(GetDomProvider);
			_catalogueProvider = catalogueProvider;
			_interpreter = new Lazy<OrlInterpreter>(() => new OrlInterpreter(_dom.Value));
			// The virtual factory runs inside this constructor, before a derived constructor body
			// has set its fields. Only the returned delegate runs later.
			_presenter = new Lazy<IReportPresenter>(GetReportPresenterFunc());
		}


		/// <summary>
		/// This is a factory method which can be overrided in derived classes
		/// So that they can create their own presenter and specify specific behaviour
		/// </summary>
		protected virtual Func<IReportPresenter> GetReportPresenterFunc()
		{
			return () => new OrlModelPresenter(_interpreter.Value);
		}

		private OrlDomProvider GetDomProvider()
		{
			OrlDomProvider result;
			// An unparsable template surfaces here as InvalidTemplateException on first DOM
			// access, not in the constructor.
			if (!TryGetDomProvider(out result)) throw new InvalidTemplateException();
			return result;
		}

		private bool TryGetDomProvider(out OrlDomProvider domProvider)
		{
			domProvider = null;

			// each time we are creating a new (!) DOM because we need to create an isolated domd for each generating (!)
			OrlParser parser = new OrlParser();

			try
			{
				//Note! When we are generating a report we are parsing a temporary copy of the orl-template,
				//which is deleted afterwards, because (!) we need to have an isolated DOM for EACH generating.
				string tempFile = PlatformPaths.Default.GetTempFileName();
				File.Copy(_filePath, tempFile);

				// DeleteOnClose removes the temporary copy once parsing ends, including when
				// parsing throws.
				using (FileStream fileToDelete = new FileStream(tempFile, FileMode.Open, FileAccess.Read, FileShare.None, 1024 * 100, FileOptions.DeleteOnClose))
				{
					domProvider = parser.Parse(fileToDelete);
				}
				return domProvider != null;
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex);
				// We suppose here that printing is not available. It can possibly not be.
				// And in this case we can't know if template is fine or not.

				if (ex is PathTooLongException || ex is UnauthorizedAccessException || ex is FileNotFoundException) throw;

				return false;
			}
		}

		/// <summary>
		/// Parses a fresh copy on every call. The result is not kept in _dom.
		/// </summary>
		public virtual bool CheckFormatConsistency()
		{
			OrlDomProvider result;
			return TryGetDomProvider(out result);
		}

		#region interface
		public virtual void GenerateToStream(object model, Stream stream)
		{
			OrlModel orlModel = model as OrlModel;
			// A model of another type is ignored, and nothing is written to the stream.
			if (orlModel == null) return;

			_interpreter.Value.Execute(orlModel, stream);
		}

		public virtual ReportType ReportType { get; private set; }

		public IReportPresenter Presenter
		{
			get { return _presenter.Value; }
		}

		public virtual Type ModelType
		{
			get { return typeof(OrlModel); }
		}
		#endregion interface
	}
}
