/*
 * Base for XSLT-rendered protocol reports. It stores the display name given to its constructor,
 * fixes the report type to Protocol and the model type to ProtocolModel, and returns no presenter.
 */
using System;

namespace Calvanex.Reporting.Protocols
{
    public abstract class XsltProtocolBase : XsltReportProvider<ProtocolModel>
    {
        private string _name;
        protected XsltProtocolBase(string resourceName, System.Reflection.Assembly resourceAssembly, string name)
            : base(resourceName, resourceAssembly)
        {
            _name = name;
        }

        public override string Name
        {
            get { return _name; }
        }

        public override ReportType ReportType
        {
            get { return ReportType.Protocol; }
        }

        public override IReportPresenter Presenter
        {
            // Protocol reports built on this base supply no presenter, so callers receive null.
            get { return null; }
        }

        public override Type ModelType
        {
            get { return typeof(ProtocolModel); }
        }
    }
}
