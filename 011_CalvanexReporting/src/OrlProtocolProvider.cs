/*
 * Report provider of the Protocol type: it wraps the incoming AttemptsProtocolModel in an OrlModel
 * before base generation runs, and ModelType declares AttemptsProtocolModel.
 */
using Calvanex.Domain.Catalogue.Catalogue;
using System;
using Calvanex.Reporting.Orl;
using System.IO;

namespace Calvanex.Reporting
{
  public class OrlProtocolProvider : OrlTemplateProvider
  {
    public OrlProtocolProvider(IWholeCatalogueProvider catalogueProvider, string templatePath) : base(catalogueProvider, templatePath, ReportType.Protocol)
    {
    }

    public override void GenerateToStream(object model, Stream stream)
    {
      // Any other model type yields null, and that null is passed into the OrlModel constructor.
      var attemptsProtocolModel = model as AttemptsProtocolModel;
      var orlModel = new OrlModel(attemptsProtocolModel);

      base.GenerateToStream(orlModel, stream);
    }

    public override Type ModelType
    {
      get { return typeof(AttemptsProtocolModel); }
    }
  }
}
