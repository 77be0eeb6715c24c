/*
 * Base class for reports made by running an embedded XSLT stylesheet over an XML document built
 * from a typed model. The stylesheet is loaded once for each instance, on the first generation.
 * Subclasses supply the document, which is built inside a read unit of work, and the model's
 * simple public properties become stylesheet parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting
{
    public abstract class XsltReportProvider<TModel> : IReportProvider 
        where TModel:class
    {
        private IUnitOfWorkFactory _unitOfWork;
        private Lazy<XslCompiledTransform> _transfotm;

        protected abstract XDocument GetDocument(TModel model);

        protected XsltReportProvider(string resourceName, Assembly resourceAssembly)
        {
            _unitOfWork = PContext.ExecutingModule.Database.UnitOfWorkFactory;
            // A null assembly falls back to the one that defines TModel.
            _transfotm = new Lazy<XslCompiledTransform>(() => CreateTransform(resourceName,resourceAssembly ?? typeof(TModel).Assembly));
        }

        protected virtual XslCompiledTransform CreateTransform(string resourceName,Assembly assembly)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource yields a null transform. Lazy caches that null, so every
                // later GenerateToStream call on this instance writes nothing.
                if (stream == null)
                    return null;
                using (var reader = XmlReader.Create(stream))
                {
                    var transform = new XslCompiledTransform();
                    transform.Load(reader);
                    return transform;
                }
            }
        }

        protected virtual XsltArgumentList BuildArguments(TModel model)
        {
            var retVal = new XsltArgumentList();
            var simpleProperties = typeof (TModel).GetProperties(Types.PublicInstanceProperty)
                .Where(p => Types.IsSimpleType(p));
            object val;
            foreach(var p in simpleProperties)
            {
                // A null value is passed as an empty string, and a DateTime as its short date text
                // in the current culture.
                val = p.GetValue(model, null) ?? "";
                if(p.PropertyType==typeof(DateTime))
                    val = ((DateTime)val).ToShortDateString();
                // Each parameter has an empty namespace, so the stylesheet declares it as a plain
                // xsl:param named after the property.
                retVal.AddParam(p.Name, string.Empty, val);
            }
            return retVal;
        }

        #region Implementation of IReportProvider

        public void GenerateToStream(object model, Stream stream)
        {
            var m = model as TModel;
            if (m == null)
                return;
            var transform = _transfotm.Value;
            if (transform == null)
                return;

            IUnitOfWork unitOfWork = null;

            if(_unitOfWork!=null)
                unitOfWork = _unitOfWork.CreateRead();

            XDocument doc = null;

            try
            {
                // Only document building runs inside the unit of work. Arguments and the transform
                // run after it is disposed, so any data they need from the database must be loaded
                // in GetDocument.
                doc = GetDocument(m);
                if (doc == null)
                    return;
            }
            finally
            {
                if(unitOfWork!=null)
                    unitOfWork.Dispose();
            }
            // A subclass that returns null arguments still gets an empty list.
            var arguments = BuildArguments(m) ?? new XsltArgumentList();
            using (var reader = doc.CreateReader())
            {
                transform.Transform(reader, arguments, stream);
            }
        }


        public abstract string Name { get; }
        public abstract ReportType ReportType { get; }
        public abstract IReportPresenter Presenter { get; }
        public abstract Type ModelType { get; }

        #endregion
    }
}
