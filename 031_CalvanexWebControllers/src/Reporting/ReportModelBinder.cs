/*
 * Binds an action parameter to the model type of the report provider chosen at request time, so
 * one action can accept differently shaped report models.
 */
using System;
using System.Web.Mvc;
using Calvanex.Reporting;

namespace Calvanex.Web.Controllers.Reporting
{
	public class ReportModelBinder : IModelBinder
	{
		private string _guidParam;
		private IModelBinder _binder;

		public ReportModelBinder(string guidParam)
		{
			_binder = new DefaultModelBinder();
			_guidParam = guidParam;
		}

		public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
		{
			var generator = controllerContext.Controller as ReportGeneratorController;
			if (generator == null)
			{
				throw new InvalidOperationException("Can be used only with ReportGeneratorController");
			}
			// A missing or blank Guid value, or an unknown Guid, yields a null model; a malformed
			// Guid throws FormatException.
			var guidStr = controllerContext.Controller.ValueProvider.GetValue(_guidParam);
			if (guidStr == null || string.IsNullOrWhiteSpace(guidStr.AttemptedValue))
			{
				return null;
			}
			var guid = new Guid(guidStr.AttemptedValue);

			var reportProvider = generator.GetReportProvider(guid);
			if (reportProvider == null)
			{
				return null;
			}

			// Copying the context and swapping only ModelMetadata keeps the prefix and value
			// provider while DefaultModelBinder binds against reportProvider.ModelType.
			bindingContext = new ModelBindingContext(bindingContext)
							 {
								 ModelMetadata =
									 ModelMetadataProviders.Current.GetMetadataForType(null, reportProvider.ModelType)
							 };
			return _binder.BindModel(controllerContext, bindingContext);
		}
	}
}
