/*
 * Caches an exam-area provider's availability flag and area list. Both are fetched together
 * through a Lazy on first access and then returned unchanged for as long as this object lives.
 * GetValue is protected virtual, so a subclass can change how the snapshot is built.
 */
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public class CachedExamAreasListProvider : IExamAreasListProvider
    {
        private Lazy<CachedValue> _cachedValue;

        private IExamAreasListProvider _listProvider;

        public CachedExamAreasListProvider(IExamAreasListProvider listProvider)
        {
            if (listProvider == null)
                throw new ArgumentNullException("listProvider");

            _listProvider = listProvider;
            _cachedValue = new Lazy<CachedValue>(GetValue);
        }

        protected virtual CachedValue GetValue()
        {
            var isAvailable = _listProvider.IsAvailable;
            // GetAreas is not called when the inner provider reports itself unavailable, and the
            // resulting null becomes an empty list in CachedValue. An unavailable source therefore
            // gives IsAvailable false and zero areas, never null.
            return new CachedValue(isAvailable ? _listProvider.GetAreas() : null, isAvailable);
        }

        private CachedValue Value
        {
            get { return _cachedValue.Value; }
        }

        public bool IsAvailable
        {
            get { return Value.IsAvailable; }
        }

        public IList<ExamAreaEntry> GetAreas()
        {
            return Value.Areas;
        }

        protected class CachedValue
        {
            private bool _isAvailable;

            private IList<ExamAreaEntry> _areas;

            public CachedValue(IList<ExamAreaEntry> areas, bool isAvailable)
            {
                _areas = areas ?? new List<ExamAreaEntry>(0);
                _isAvailable = isAvailable;
            }

            public bool IsAvailable
            {
                get { return _isAvailable; }
            }

            public IList<ExamAreaEntry> Areas
            {
                get { return _areas; }
            }
        }
    }
}
