/*
 * Serves an ORL template file as a report. The file is parsed into an OrlDomProvider, which is
 * handed to an OrlInterpreter, and that interpreter backs both generation and the parameter
 * presenter. Each stage is created lazily on first use, so the file is opened only when a report
 * is generated or its presenter is requested, and parse errors surface then rather than in the
 * constructor.
 */
using System;
using System.IO;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using Calvanex.Reporting.Orl;

namespace Calvanex.Reporting
{
    public class OrlTemplateProvider : IReportProvider
    {
        private Lazy<OrlDomProvider> _dom;
        private Lazy<OrlInterpreter> _interpreter;
        private Lazy<IReportPresenter> _presenter;

        public OrlTemplateProvider(string filePath,ReportType type,string name)
        {
            ReportType = type;
            Name = name;

            _dom = new Lazy<OrlDomProvider>(()=>
                                                {
                                                    var parser = new OrlParser();
                                                    using(var stream = File.OpenRead(filePath))
                                                    {
                                                        // The stream is disposed as soon as Parse returns,
                                                        // so parsing has to finish reading inside this
                                                        // block.
                                                        return parser.Parse(stream);
                                                    }

                                                }  );
            _interpreter = new Lazy<OrlInterpreter>(() => new OrlInterpreter(_dom.Value));
            _presenter = new Lazy<IReportPresenter>(() => new OrlModelPresenter(_interpreter.Value));
        }

        #region Implementation of IReportProvider

        public virtual void GenerateToStream(object model, Stream stream)
        {
            var orlModel = model as OrlModel;

            // A model of any other type produces no output, and the stream is left untouched.
            if(orlModel==null)
                return;

            _interpreter.Value.Execute(orlModel, stream);
        }

        public virtual string Name { get; private set; }

        public virtual ReportType ReportType { get; private set; }

        public IReportPresenter Presenter { get { return _presenter.Value; } }

        public virtual Type ModelType { get { return typeof (OrlModel); } }

        #endregion
    }
}
