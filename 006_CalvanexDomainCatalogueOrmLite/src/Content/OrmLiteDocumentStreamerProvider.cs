/*
 * Resolves course documents and PDF documents by course id, version and document id, and wraps
 * ordinary documents in OrmLiteDocumentStreamer. Each lookup first checks CoursesCache under a key
 * made from the document id and version. Only on a cache miss does it load the course from the
 * course repository and the course facade by file name. A missing course or facade yields null
 * rather than an exception.
 */
using Calvanex.Courses.Caching;
using Calvanex.Courses.Model;
using Calvanex.Courses;
using Calvanex.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class OrmLiteDocumentStreamerProvider
    {
        ICourseRepository _courseRepository;
        global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;

        public OrmLiteDocumentStreamerProvider(ICourseRepository courseRepository, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
        {
            if (courseRepository == null) throw new System.ArgumentNullException("courseRepository");
            if (facadeRepository == null) throw new System.ArgumentNullException("facadeRepository");

            _courseRepository = courseRepository;
            _facadeRepository = facadeRepository;
        }

        /// <summary>
        /// Список кешируется, поэтому нужен этот метод, чтобы получить актуальные данные из базы
        /// Сначала пытается возвращать уже закешированные данные
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="documentId"></param>
        /// <returns></returns>
        protected virtual CourseDocumentReference GetDocument(int courseId, int version, System.Guid documentId)
        {
            // The as cast treats a cached object of another type as a miss, sending the lookup to
            // the repository; nothing here writes results back into the cache.
            var cachedDocumentReference = CoursesCache.ObtainObject(new UniqueObject(documentId , version)) as CourseDocumentReference;
            if (cachedDocumentReference != null)
                return cachedDocumentReference;
            // courseId is only used on a cache miss, and version only forms the cache key; it is
            // never compared with the loaded course.
            var course = _courseRepository.GetById(courseId);

            if (course == null)
                return null;

            var facade = _facadeRepository.Load(course.FileName);
            if (facade == null) return null;

            return facade.Documents.GetById(documentId);
        }

        /// <summary>
        /// Список кешируется, поэтому нужен этот метод, чтобы получить актуальные данные из базы
        /// Сначала пытается возвращать уже закешированные данные
        /// </summary>
        /// <param name="courseId"></param>
        /// <param name="pdfDocumentId"></param>
        /// <returns></returns>
        public virtual CoursePdfDocumentReference GetPdfDocument(int courseId, int version, System.Guid pdfDocumentId)
        {
            // Same cache-then-repository order as GetDocument, but searching the facade's PDF
            // documents.
            var cachedDocumentReference = CoursesCache.ObtainObject(new UniqueObject(pdfDocumentId, version)) as CoursePdfDocumentReference;
            if (cachedDocumentReference != null)
                return cachedDocumentReference;
            var course = _courseRepository.GetById(courseId);

            if (course == null)
                return null;

            var facade = _facadeRepository.Load(course.FileName);
            if (facade == null) return null;

            return facade.PdfDocuments.GetById(pdfDocumentId);
        }

        /// <summary>
        /// version comes last here, unlike in GetDocument. Returns null when the document cannot be
        /// found, so callers must check before opening streams.
        /// </summary>
        public virtual DocumentStreamer GetStreamer(int courseId, System.Guid documentId, int version)
        {
            var documentRef = GetDocument(courseId, version, documentId);
            if (documentRef == null) return null;
            return new OrmLiteDocumentStreamer(documentRef);
        }
    }
}
