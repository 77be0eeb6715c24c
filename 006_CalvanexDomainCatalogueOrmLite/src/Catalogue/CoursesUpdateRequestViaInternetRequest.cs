using Calvanex.Domain.Catalogue.Catalogue;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// Запрос обновления (через интернет)
    /// </summary>
    public class CoursesUpdateRequestViaInternetRequest
    {
        /// <summary>
        /// Id клиента
        /// </summary>
        public string ClientId { get; set; }        

        /// <summary>
        /// Версия клиента
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// Список курсов к обновлению
        /// </summary>
        public string[] Courses { get; set; }

        /// <summary>
        /// Seed
        /// </summary>
        public string Seed { get; set; }

        /// <summary>
        /// Обновлять только пользователя
        /// </summary>
        public string UserLoginRequestUpdate { get; set; }
    }
}
