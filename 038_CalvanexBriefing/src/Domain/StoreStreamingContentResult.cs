using Calvanex.Briefing.Domain.Entities;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain
{
    /// <summary>
    /// Результат операции по сохранению потока асинхронного курса.
    /// </summary>
    public class StoreStreamingContentResult
    {
        /// <summary>
        /// Признак того, что в ходе сохранения удалось получить список
        /// заголовков для потокового контента проекта.
        /// </summary>
        public bool HasHeadingList { get; set; }

        /// <summary>
        /// Признак того, что в ходе сохранения удалось распаковать
        /// поток с содержимым проекта и сделать его возможным для
        /// отдачи без магического бэкенда.
        /// </summary>
        public bool HasStreamingContent { get; set; }

        public ICollection<StreamingHeadingListItem> HeadingList { get; set; }
    }
}
