/*
 * Binds the preparation monitoring protocol report type to the ORL template generator.
 * GenerateToStream casts the incoming object to PreparationMonitoringProtocolModel, wraps it in an
 * OrlModel and passes it to the base generator. ModelType names the model that callers should
 * pass; an object of another type reaches OrlModel as null.
 */
using System;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting
{
  public class OrlProtocolProviderForPreparationMonitoring : OrlTemplateProvider
  {
    public OrlProtocolProviderForPreparationMonitoring(IWholeCatalogueProvider catalogueProvider, string templatePath)
      : base(catalogueProvider, templatePath, ReportType.PreparationMonitoringProtocol)
    {
    }

    public override void GenerateToStream(object model, Stream stream)
    {
      base.GenerateToStream(new OrlModel(model as PreparationMonitoringProtocolModel), stream);
    }

    public override Type ModelType
    {
      get { return typeof(PreparationMonitoringProtocolModel); }
    }
  }
}
