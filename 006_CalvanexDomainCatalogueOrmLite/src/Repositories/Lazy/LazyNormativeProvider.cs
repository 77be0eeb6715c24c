/*
 * Caches one Lazy<Normative> per id, so repeated requests for the same id return the same holder.
 * The initializer then runs at most once per id, when Value is first read.
 */
using System;
using System.Collections.Generic;

using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    class LazyNormativeProvider<TId>
    {
        private Func<TId, Normative> _normativeInitializer;
        private IDictionary<TId, Lazy<Normative>> _normatives;

        public LazyNormativeProvider(Func<TId, Normative> normativeInitializer)
        {
            if(normativeInitializer == null)
            {
                throw new ArgumentNullException("normativeInitializer");
            }

            _normativeInitializer = normativeInitializer;
            _normatives = new Dictionary<TId, Lazy<Normative>>();
        }

        public Lazy<Normative> GetNormativeLazy(TId id)
        {
            Lazy<Normative> normative;

            // The first request for an id stores a new holder. Later requests return that same
            // holder unchanged.
            if (_normatives.TryGetValue(id, out normative))
            {
                return normative;
            }

            // The lambda captures id, so each holder loads its own normative.
            normative = new Lazy<Normative>(() => _normativeInitializer(id));

            _normatives.Add(id, normative);

            return normative;
        }
    }

}
