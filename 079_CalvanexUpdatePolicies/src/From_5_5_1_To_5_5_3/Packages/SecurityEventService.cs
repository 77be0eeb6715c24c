namespace Calvanex.UpdatePolicies.From_5_5_1_To_5_5_3.Packages
{
    /// <summary>
    /// Codes are grouped in hundreds by area: 100 service, 200 sessions, 300 creation, 350 and 360
    /// changes, 400 deletion, 500 access failures, 600 personal cards.
    /// </summary>
    enum SecurityEventType_5_5_1_To_5_5_3
    {
        ServiceStart = 100,
        ServiceStop = 110,
        LoginToSystemManagement = 200,
        LogoutOfTheSystemManagement = 210,
        CreateNewSystemUser = 300,
        CreateNewLdapRole = 310,
        ChangeSystemUserData = 350,
        ChangeLDAPRole = 360,
        SystemUserDeleted = 400,
        DeleteLdapRole = 410,
        AuthenticationFailed = 500,
        AccessDenied = 510,
        MultipleInvalidInputPassword = 520,
        DeleteEmployeePersonalCard = 600
    }

    /// <summary>
    /// This uses the same hundred-based grouping. Its numbers overlap the SecurityEventType codes,
    /// so a code alone does not show which enum it belongs to.
    /// </summary>
    enum SystemEventType_5_5_1_To_5_5_3
    {
        /// <summary>
        /// Добавление системы
        /// </summary>
        SystemInstall = 100,
        /// <summary>
        /// Обновление системы
        /// </summary>
        SystemUpdate = 110,
        /// <summary>
        /// Создание сотрудника
        /// </summary>
        CreateEmployee = 200,
        /// <summary>
        /// Удаление сотрудника
        /// </summary>
        DeleteEmployee = 250,
        /// <summary>
        /// Массовое удаление сотрудников
        /// </summary>
        MassDeleteEmployees = 260,
        /// <summary>
        /// Создание курса
        /// </summary>
        CreateCourse = 300,
        /// <summary>
        /// Загрузка курсов
        /// </summary>
        DownloadCourses = 310,
        /// <summary>
        /// Удаление курса
        /// </summary>
        DeleteCourse = 320,
        /// <summary>
        /// Массовое удаление курсов
        /// </summary>
        MassDeleteCourses = 330,
        /// <summary>
        /// Изменение нормативного документа(протокола)
        /// </summary>
        ProtocolChange = 400,
        /// <summary>
        /// Создание и загрузка в систему архива конфигурации
        /// </summary>
        ArchiveChange = 500
    }
}
