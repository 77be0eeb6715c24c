using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Фильтр результатов профилей
    /// </summary>
    public class ProfileResultsFilter
    {
        /// <summary>
        /// Ids результатов профиля
        /// </summary>
        public int[] ProfileResultIds { get; set; }
        /// <summary>
        /// ФИО сотрудника
        /// </summary>
        public string EmployeeFullName { get; set; }

        /// <summary>
        /// Название профиля
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Названия профилей
        /// </summary>
        public ICollection<string> ProfileNames { get; set; }

        /// <summary>
        /// Вид профиля (Очередная проверка знаний, первичная проверка знаний, периодическая проверка знаний и т.д.)
        /// </summary>
        public ProfileExamType? ProfileExamType { get; set; }

        /// <summary>
        /// Название компании
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// ИНН компании
        /// </summary>
        public string CompanyInn { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        public string PlacementName { get; set; }

        /// <summary>
        /// Профессии
        /// </summary>
        public string AppointmentName { get; set; }

        /// <summary>
        /// Идентификаторы профессий
        /// </summary>
        public ICollection<int> AppointmentIds { get; set; }

        /// <summary>
        /// Идентификаторы групп
        /// </summary>
        public ICollection<int> GroupIds { get; set; }

        /// <summary>
        /// Идентификаторы потоков обучения
        /// </summary>
        public ICollection<Guid> StudyFlowIds { get; set; }

        /// <summary>
        /// Дата начала периода
        /// </summary>
        public DateTime? DateBegin { get; set; }

        /// <summary>
        /// Дата окончания периода
        /// </summary>
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Идентификаторы сотрудников
        /// </summary>
        public ICollection<Guid> EmployeeIds { get; set; }

        /// <summary>
        /// Показывать только сотрудников вне групп
        /// </summary>
        public bool ShowEmployeeWithoutGroup { get; set; }

        /// <summary>
        /// Номер протокола
        /// </summary>
        public string ProtocolNumber { get; set; }

        /// <summary>
        /// Наличие предварительного экзамена
        /// </summary>
        public bool? HasPreliminaryExam { get; set; }

        /// <summary>
        /// Теги профиля
        /// </summary>

        public string ProfileTags { get; set; }

        /// <summary>
        /// Признак ограничения результата запроса
        /// </summary>
        public bool LimitResults { get; set; } = true;

        /// <summary>
        /// Идентификатор профиля предстоящих
        /// </summary>
        public int[] Upcoming { get; set; }

        /// <summary>
        /// Профили-кандидаты на сдачу раньше срока
        /// </summary>
        public int[] EarlyAccessUpcoming { get; set; }

        /// <summary>
        /// Просроченные профили (количество дней)
        /// </summary>
        public int Overdue { get; set; }

        /// <summary>
        /// Дата сдачи ранее сданного профиля
        /// </summary>
        public DateTime? DatePassed { get; set; }
        
        /// <summary>
        /// Только профили с доп.событием периодичность
        /// </summary>
        public bool OnlyProfilesWithPeriodicity { get; set; }

        /// <summary>
        /// Не наследовать косвенные профили (профили для фильтрации по ним)
        /// </summary>
        public bool DoNotInheritIndirectProfiles { get; set; }

        /// <summary>
        /// Только для оповещений по email
        /// </summary>
        public bool OnlyProfilesForEmailNotification { get; set; }

        /// <summary>
        /// Включить профили без сданных экзаменов на момент запроса
        /// </summary>
        public bool IncludeProfilesWithoutAnyPassed { get; set; }

        /// <summary>
        /// Только сотрудники, все профили которых можно сдать на текущий день без доп событий (подходящие под периодический профиль, сданные в прошлом)
        /// </summary>
        public bool OnlyEmployeesWithAllPassedProfiles { get; set; }

        public bool IsCalvanexBriefingIntegrationContext { get; set; }

        /// <summary>
        /// Получить только закрытые профили/доп события (Доступны только для просмотра)
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Исключить записи с пустыми email адресами
        /// </summary>
        public bool ExcludeEntriesWithEmptyEmails { get; set; }

        /// <summary>
        /// Только незапланированные профили (без учета доп. событий)
        /// </summary>
        public bool OnlyUnscheduledProfiles { get; set; }

        /// <summary>
        /// Исключить результаты со статусом "Разрешено выполнять всегда"
        /// </summary>
        public bool ExcludePrepareIsAlwaysAvailable { get; set; }

        /// <summary>
        /// Исключить профили, не сданные сотрудниками
        /// </summary>
        public bool ExcludeFailedProfiles { get; set; }

        /// <summary>
        /// Исключить сотрудников с отключенными оповещениями 
        /// </summary>
        public bool ExcludeEmployeeWithDisabledNotifications { get; set; }

        /// <summary>
        /// Показать пользователей с исчерпанными попытками, вследствие предварительного экзамена
        /// </summary>
        public bool ShowAttemptsExceeded { get; set; }

        /// <summary>
        /// Mask built by ProctoringStatusCastService.CastFromString, which returns None for blank
        /// input.
        /// </summary>
        public ProctoringStatusType ProctoringStatusType { get; set; }

        public ProfileResultFinishType FinishType { get; set; }

        /// <summary>
        /// Фильтр по СНИЛС
        /// </summary>
        public string SnilsValue { get; set; }

        /// <summary>
        /// Присутствовавшие/отсутствовавшие
        /// </summary>
        public bool? IsAbsent { get; set; }

        /// <summary>
        /// Идентификаторы профилей (курсов)
        /// </summary>
        public int[] ProfileIds { get; set; }

        /// <summary>
        /// Сданные/не сданные
        /// </summary>
        public bool? IsPassed { get; set; }

        /// <summary>
        /// Three states: null, true or false, unlike the plain bool flags above.
        /// </summary>
        public bool? WithoutProtocolNumber { get; set; }

        /// <summary>
        /// Three states: null, true or false, like WithoutProtocolNumber.
        /// </summary>
        public bool? WithoutProtocolFile { get; set; }
    }
}
