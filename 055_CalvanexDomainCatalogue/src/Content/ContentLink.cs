using System;

namespace Calvanex.Domain.Catalogue.Content
{
    /// <summary>
    /// Ссылка на контент
    /// </summary>
    public class ContentLink
    {
        /// <summary>
        /// Id, Title, the link and the availability and reference flags are fixed after
        /// construction, while the responsive and confirm flags stay settable.
        /// </summary>
        public ContentLink(string title, string link, bool isAvailable, bool iSpringIntegration, Guid id, bool isReference) 
        {
            // Title must be non-blank. The link may be blank only when the content is unavailable.
            if (string.IsNullOrWhiteSpace(title))
                throw new ArgumentException("title must have a value");

            if (isAvailable && string.IsNullOrWhiteSpace(link))
                throw new ArgumentException("available link must have a value");

            Id = id;
            Title = title;
            IndependantLink = link;
            IsAvailable = isAvailable;
            ISpringIntegration = iSpringIntegration;
            IsReference = isReference;
        }

        public ContentLink(string title, string link, bool isAvailable, bool iSpringIntegration,
            bool isResponsive, Guid id, bool isReference, bool notRequireConfirm, bool materialNotRequireConfirm)
            : this(title, link, isAvailable, iSpringIntegration, id, isReference)
        {
            // These are set after the chained constructor has validated the title and the link.
            IsResponsive = isResponsive;
            NotRequireConfirm = notRequireConfirm;
            MaterialNotRequireConfirm = materialNotRequireConfirm;
        }

        /// <summary>
        /// Id объекта
        /// </summary>
        /// <summary>
        /// The form the topic contents (OrmLiteTopicContentsProvider) builds links in, by name:
        /// documents (available when they have files) and SCORM packages (isScorm, which this link
        /// keeps no flag for).
        /// </summary>
        public ContentLink(string title, string link, bool isAvailable = true, bool isScorm = false,
            bool iSpringIntegration = false, bool isResponsive = false, Guid materialId = default(Guid),
            bool isReference = false, bool notReqConfirm = false)
            : this(title, link, isAvailable, iSpringIntegration, isResponsive, materialId, isReference, notReqConfirm, false)
        {
        }

        public Guid Id { get; private set; }

        /// <summary>
        /// Название материала
        /// </summary>
        public string Title { get; private set; }

        /// <summary>
        /// Ссылка на материал 
        /// </summary>
        /// <remarks>
        /// Путь должен быть получен с помощью метода <see cref="GetLink"/>
        /// </remarks>
        public string IndependantLink { get; private set; }

        /// <summary>
        /// Признак доступности ссылки
        /// </summary>
        public bool IsAvailable { get; private set; }

        /// <summary>
        /// Признак того, что ссылка является ссылкой на один из объектов в библиотеке документов
        /// </summary>
        public bool IsReference { get; private set; }

        /// <summary>
        /// Интеграция с ISpring
        /// </summary>
        public bool ISpringIntegration { get; private set; }

        /// <summary>
        /// Поддержка mobile devices
        /// </summary>
        public bool IsResponsive { get; set; }

        /// <summary>
        /// Не требовать подтверждения
        /// </summary>
        public bool NotRequireConfirm { get; set; }

        /// <summary>
        /// Не требовать подтверждения материала
        /// </summary>
        public bool MaterialNotRequireConfirm { get; set; }

        /// <summary>
        /// Создает ссылку на материал на основании префикса пути
        /// </summary>
        /// <param name="prefix">Префикс пути</param>
        /// <returns>ссылку на материал</returns>
        public string GetLink(string prefix)
        {
            // Joins with exactly one slash. Prefix "/content" and link "/doc/a.pdf" give
            // "/content/doc/a.pdf".
            if (!prefix.EndsWith("/"))
            {
                prefix += "/";
            }

            var link = IndependantLink;
            // Only one leading slash is removed, and prefix must be non-null. The constructor
            // guarantees a non-blank link only for available links.
            if (link.StartsWith("/"))
            {
                link = link.Substring(1);
            }

            return prefix + link;
        }
    }
}
