using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Converts a batch of data contracts with the root converter of one conversion context; the
    /// context (and the converters it holds) is disposed with the batch converter.
    /// </summary>
    public abstract class BatchConverter<TSource, TDestination> : IDisposable
    {
        protected BatchConverter(IConversionContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            Context = context;
        }

        protected IConversionContext Context { get; private set; }

        protected abstract IConverter<TSource, TDestination> GetRootConverter();

        protected virtual void BeforeBatchConvert()
        {
        }

        protected virtual void AfterBatchConvert()
        {
        }

        public IList<TDestination> ConvertAll(IEnumerable<TSource> sources)
        {
            if (sources == null)
                throw new ArgumentNullException("sources");

            BeforeBatchConvert();
            IConverter<TSource, TDestination> converter = GetRootConverter();
            List<TDestination> result = sources.Select(converter.Convert).ToList();
            AfterBatchConvert();
            return result;
        }

        public void Dispose()
        {
            Context.Dispose();
        }
    }
}
