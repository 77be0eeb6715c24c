using System;

namespace JALNOTIX.Core.Initialization {
    /// <summary>
    /// Process-wide product state. The volatile fields make writes from one thread visible to
    /// readers on others without locking.
    /// </summary>
    public static class CalvanexProductInfo {
        public static volatile bool NormativesExists;
        public static volatile CalvanexProductMode Mode = CalvanexProductMode.Valritia;
        /// <summary>
        /// Дата рождения (минимально допустимая)
        /// </summary>
        public static DateTime MinBirthdayDate = new DateTime(1920, 1, 1);
        /// <summary>
        /// Текущая версия Олимпа. Используется для настройки прав доступа "по старинке"
        /// </summary>
        public static volatile string CalvanexVersion;
        public static volatile string OSVersion;
    }
}
