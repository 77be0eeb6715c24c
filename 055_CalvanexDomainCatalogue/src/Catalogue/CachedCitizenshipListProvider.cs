/*
 * Wraps another citizenship list provider and queries it only once. The first read of IsAvailable
 * or GetCitizenships runs GetValue through a Lazy, which reads the inner provider's availability
 * flag and list and stores both in a CachedValue. Every later call returns that same snapshot. The
 * list is fetched even when the provider reports itself unavailable.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CachedCitizenshipListProvider : ICitizenshipListProvider
    {
        private Lazy<CachedValue> _cachedValue;

        private ICitizenshipListProvider _listProvider;

        public CachedCitizenshipListProvider(ICitizenshipListProvider listProvider)
        {
            if (listProvider == null)
                throw new ArgumentNullException("listProvider");

            _listProvider = listProvider;
            // Lazy is created with the default thread-safe mode, so GetValue runs at most once
            // even when first reads happen at the same time, and an exception it throws is cached
            // and rethrown on later reads.
            _cachedValue = new Lazy<CachedValue>(GetValue);
        }

        protected virtual CachedValue GetValue()
        {
            var isAvailable = _listProvider.IsAvailable;
            return new CachedValue(_listProvider.GetCitizenships(), isAvailable);
        }

        private CachedValue Value
        {
            get { return _cachedValue.Value; }
        }

        public bool IsAvailable
        {
            get { return Value.IsAvailable; }
        }

        public IList<CitizenshipOption> GetCitizenships()
        {
            return Value.Citizenships;
        }

        protected class CachedValue
        {
            private bool _isAvailable;

            private IList<CitizenshipOption> _citizenships;

            public CachedValue(IList<CitizenshipOption> citizenships, bool isAvailable)
            {
                // A null list from the inner provider becomes an empty list, so GetCitizenships
                // never returns null.
                _citizenships = citizenships ?? new List<CitizenshipOption>(0);
                _isAvailable = isAvailable;
            }

            public bool IsAvailable
            {
                get { return _isAvailable; }
            }

            public IList<CitizenshipOption> Citizenships
            {
                get { return _citizenships; }
            }
        }
    }
}
