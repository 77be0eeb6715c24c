/*
 * Converts the incoming protocol model into an OrlModel and hands it to the template provider
 * base, reporting ProtocolModel as the model type it accepts.
 */
using System;
using System.IO;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting
{
    public class OrlProtocolProvider : OrlTemplateProvider
    {
        public OrlProtocolProvider(string templatePath, string name)
            : base(templatePath, ReportType.Protocol, name)
        {
        }

        public override void GenerateToStream(object model, Stream stream)
        {
            // A model of any other type becomes null here before it is wrapped.
            var protocolModel = model as ProtocolModel;
            var orlModel = new OrlModel(protocolModel);
            base.GenerateToStream(orlModel, stream);
        }

        public override Type ModelType
        {
            get { return typeof(ProtocolModel); }
        }
    }
}
