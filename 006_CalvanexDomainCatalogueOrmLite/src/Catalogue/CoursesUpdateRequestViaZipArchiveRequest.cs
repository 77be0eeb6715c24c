using Calvanex.Domain.Catalogue.Catalogue;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Запрос обновления (через zip архив)
    /// </summary>
    public class CoursesUpdateRequestViaZipArchiveRequest
    {
        /// <summary>
        /// Id клиента
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// Соль для пароля
        /// </summary>
        public string ZipPasswordSalt { get; set; }

        /// <summary>
        /// Путь к архиву
        /// </summary>
        public string ZipFilePath { get; set; }

        /// <summary>
        /// Seed
        /// </summary>
        public string Seed { get; set; }
    }
}
