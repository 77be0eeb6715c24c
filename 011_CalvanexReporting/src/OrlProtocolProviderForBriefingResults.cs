/*
 * Binds the briefing-results report type to the ORL template generator. GenerateToStream casts the
 * incoming object to BriefingResultsModel, wraps it in an OrlModel and passes it to the base
 * generator. ModelType tells callers which model to supply; an object of another type reaches
 * OrlModel as null.
 */
using System;
using System.IO;
using Calvanex.Domain.Catalogue.Catalogue;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting
{
  public class OrlProtocolProviderForBriefingResults : OrlTemplateProvider
  {
    public OrlProtocolProviderForBriefingResults(IWholeCatalogueProvider catalogueProvider, string filePath)
      : base(catalogueProvider, filePath, ReportType.BriefingIntroReport)
    {
    }

    public override void GenerateToStream(object model, Stream stream)
    {
      base.GenerateToStream(new OrlModel(model as BriefingResultsModel), stream);
    }

    public override Type ModelType
    {
      get { return typeof(BriefingResultsModel); }
    }
  }
}
