using System;

namespace Calvanex.Exam.Dal.Ef
{
    /// <summary>
    /// Различные константы
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Ключ доступа к параметру сопоставления логина учетной записи пользователя
        /// </summary>
        public const string LmsContextLoginKey = "calvanex/scorm-mappings/mapped-login";

        /// <summary>
        /// Ключ доступа к параметру сопоставления табельного номера пользователя
        /// </summary>
        public const string LmsContextPersonnelNumberKey = "calvanex/scorm-mappings/mapped-personnel-number";

        /// <summary>
        /// Ключ доступа к параметру сопоставления ФИО пользователя
        /// </summary>
        public const string LmsContextFullNameKey = "calvanex/scorm-mappings/mapped-fullname";

        /// <summary>
        /// Ключ доступа к параметру сопоставления e-mail пользователя
        /// </summary>
        public const string LmsContextEmailKey = "calvanex/scorm-mappings/mapped-email";

        /// <summary>
        /// Ключ доступа к параметру сопоставления организации пользователя
        /// </summary>
        public const string LmsContextOrganizationKey = "calvanex/scorm-mappings/mapped-organization";

        /// <summary>
        /// Ключ доступа к параметру сопоставления должности пользователя
        /// </summary>
        public const string LmsContextPositionKey = "calvanex/scorm-mappings/mapped-position";

        /// <summary>
        /// Ключ доступа к параметру Группа пользователя для прохождения экзамена в составе LMS
        /// </summary>
        public const string ExamSettingsLmsGroupKey = "calvanex/lms-config-group/default";

        /// <summary>
        /// Ключ доступа к параметру Локаль клиентского интерфейса
        /// </summary>
        public const string LmsUILocaleKey = "calvanex/config-settings/ui-locale";

        /// <summary>
        /// Идентификатор узла по умолчанию
        /// </summary>
        public const string DefaultNodeId = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// Ключ доступа к настройкам прокси-сервиса
        /// </summary>
        public const string ProxyServerSettingsKey = "Calvanex.Domain.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a" +
                                                     "::Calvanex.Domain.Common.Nodes.ProxyServerSettings";

        /// <summary>
        /// Ключ доступ к параметру CSS-стиль курсоров страниц страниц LMS
        /// </summary>
        public const string LmsCSSKey = "calvanex/lms-config/lms-css";

        /// <summary>
        /// Ключ доступа к параметру Скрывать кнопку "Пройти тестирование" при завершении курса в LMS
        /// </summary>
        public const string LmsHideExamButtonKey = "calvanex/lms-config/hide-exam-button";

        /// <summary>
        /// Ключ доступа к параметру Скрывать кнопку "Выполнить подготовку" при завершении курса в LMS
        /// </summary>
        public const string LmsHidePrepareButtonKey = "calvanex/lms-config/hide-prepare-button";
        
        /// <summary>
        /// Ключ доступа к параметру, определяющему статус попытки тестирования после запуска и до начала тестирования
        /// </summary>
        public const string SetExamStartStatus = "calvanex/lms-config/set-exam-start-status";
    }
}
