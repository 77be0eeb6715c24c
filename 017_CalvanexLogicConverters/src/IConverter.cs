using System;
using System.Linq;
using System.Linq.Expressions;

namespace Calvanex.Logic.Converters
{
    /// <summary>
    /// Content converter between two models with custom logic.
    /// </summary>
    /// <typeparam name="TSource">Source data model for converter.</typeparam>
    /// <typeparam name="TDestination">Destination data model for converter,</typeparam>
    public interface IConverter<TSource, TDestination>
    {
        /// <summary>
        /// Convert data from source to destination.
        /// </summary>
        /// <param name="source">Data contract.</param>
        /// <returns>New or updated entity.</returns>
        TDestination Convert(TSource source);
    }
}
