/*
 * Binds an action parameter to the model type of the report whose GUID arrives in a named request
 * value, and hands the actual binding to DefaultModelBinder.
 */
using System;
using System.Web.Mvc;

namespace Calvanex.Reporting
{
    public class ReportModelBinder : IModelBinder
    {
        private readonly string _guidParam;
        private readonly IModelBinder _binder;

        public ReportModelBinder(string guidParam)
        {
            _binder = new DefaultModelBinder();
            _guidParam = guidParam;
        }

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var valueResult = controllerContext.Controller.ValueProvider.GetValue(_guidParam);
            if (valueResult == null || string.IsNullOrWhiteSpace(valueResult.AttemptedValue))
                return null;
            // A non-empty value that is not a valid GUID throws a FormatException here.
            var guid = new Guid(valueResult.AttemptedValue);
            var provider = Reports.Provider(guid);
            if (provider == null)
                return null;

            // The metadata is replaced with that of provider.ModelType, so the default binder
            // builds that type rather than the declared parameter type.
            bindingContext = new ModelBindingContext(bindingContext)
                                 {
                                     ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null,provider.ModelType)
                                 };
            return _binder.BindModel(controllerContext, bindingContext);
        }
    }
}
