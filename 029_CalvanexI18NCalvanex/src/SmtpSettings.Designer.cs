namespace Calvanex.I18N.Calvanex {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SmtpSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SmtpSettings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.SmtpSettings", typeof(SmtpSettings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление настроек SMTP.
        /// </summary>
        public static string AddSmtpSettings {
            get {
                return ResourceManager.GetString("AddSmtpSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Базовое DN для поиска.
        /// </summary>
        public static string BaseDN {
            get {
                return ResourceManager.GetString("BaseDN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на DC=example,DC=com.
        /// </summary>
        public static string BaseDNPlaceholder {
            get {
                return ResourceManager.GetString("BaseDNPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Основные настройки.
        /// </summary>
        public static string BaseSettings {
            get {
                return ResourceManager.GetString("BaseSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите настройки SMTP.
        /// </summary>
        public static string ChooseSmtpSettings {
            get {
                return ResourceManager.GetString("ChooseSmtpSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Компания.
        /// </summary>
        public static string CompanyField {
            get {
                return ResourceManager.GetString("CompanyField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить текущие настройки SMTP?.
        /// </summary>
        public static string DeleteConfirm {
            get {
                return ResourceManager.GetString("DeleteConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление настроек SMTP.
        /// </summary>
        public static string DeleteSmtpSettings {
            get {
                return ResourceManager.GetString("DeleteSmtpSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отключить автоматическую отправку.
        /// </summary>
        public static string DisableAutomaticSending {
            get {
                return ResourceManager.GetString("DisableAutomaticSending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Появится в ближайшее время.
        /// </summary>
        public static string EarlyAccessUpcoming {
            get {
                return ResourceManager.GetString("EarlyAccessUpcoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование SMTP настроек.
        /// </summary>
        public static string EditSmtpSettings {
            get {
                return ResourceManager.GetString("EditSmtpSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Почтовый адрес.
        /// </summary>
        public static string EmailField {
            get {
                return ResourceManager.GetString("EmailField", resourceCulture);
            }
        }
        
        public static string EmailPlaceholder {
            get {
                return ResourceManager.GetString("EmailPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;p dir=&quot;ltr&quot;&gt;Добрый день, {0}.&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;Ваше задание &quot;{1}&quot; не выполнено. Пройдите обучение до {2}&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;123&lt;/p&gt;.
        /// </summary>
        public static string EmployeeEmailNotificationExamsListDefault {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationExamsListDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление в случае отсутствия у учащегося квалификации при отсутствии навыка.
        /// </summary>
        public static string EmployeeEmailNotificationExamsListTitle {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationExamsListTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;p dir=&quot;ltr&quot;&gt;Добрый день, {0}.&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;Квалификация &quot;{1}&quot; действительна до {2}&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;123&lt;/p&gt;.
        /// </summary>
        public static string EmployeeEmailNotificationPassProfileExamDefault {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationPassProfileExamDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление в случае отсутствия у учащегося квалификации.
        /// </summary>
        public static string EmployeeEmailNotificationPassProfileExamTitle {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationPassProfileExamTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;p dir=&quot;ltr&quot;&gt;Добрый день, {0}.&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;123&lt;/p&gt;.
        /// </summary>
        public static string EmployeeEmailNotificationSalutationDefault {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationSalutationDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст письма уведомления для SMTP.
        /// </summary>
        public static string EmployeeEmailNotificationSalutationTitle {
            get {
                return ResourceManager.GetString("EmployeeEmailNotificationSalutationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление соискателю.
        /// </summary>
        public static string EmployeeNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("EmployeeNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тема письма, которое получит соискатель.
        /// </summary>
        public static string EmployeeNotificationSubjectTitle {
            get {
                return ResourceManager.GetString("EmployeeNotificationSubjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при выполнении резервного копирования.
        /// </summary>
        public static string FailedBackupNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("FailedBackupNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на None.
        /// </summary>
        public static string FailedRunNotifyJobFormat {
            get {
                return ResourceManager.GetString("FailedRunNotifyJobFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Соответствия полей.
        /// </summary>
        public static string FieldsCorrespondence {
            get {
                return ResourceManager.GetString("FieldsCorrespondence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки фильтров.
        /// </summary>
        public static string FilterSettings {
            get {
                return ResourceManager.GetString("FilterSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на для всех узлов.
        /// </summary>
        public static string ForAllNodes {
            get {
                return ResourceManager.GetString("ForAllNodes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ФИО.
        /// </summary>
        public static string FullNameField {
            get {
                return ResourceManager.GetString("FullNameField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа ДН.
        /// </summary>
        public static string GroupDN {
            get {
                return ResourceManager.GetString("GroupDN", resourceCulture);
            }
        }
        
        public static string GroupDNPlaceholder {
            get {
                return ResourceManager.GetString("GroupDNPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импортировать только активных пользователей из LDAP.
        /// </summary>
        public static string ImportOnlyActiveUsers {
            get {
                return ResourceManager.GetString("ImportOnlyActiveUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включать логин и пароль в уведомления.
        /// </summary>
        public static string IncludeLoginAndPasswordIntoNotifications {
            get {
                return ResourceManager.GetString("IncludeLoginAndPasswordIntoNotifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес электронной почты введён неверно.
        /// </summary>
        public static string InvalidEmailAddress {
            get {
                return ResourceManager.GetString("InvalidEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некорректный адрес отправителя.
        /// </summary>
        public static string InvalidSenderEmailAddress {
            get {
                return ResourceManager.GetString("InvalidSenderEmailAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущая настройка.
        /// </summary>
        public static string IsCurrent {
            get {
                return ResourceManager.GetString("IsCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Включено.
        /// </summary>
        public static string IsEnabled {
            get {
                return ResourceManager.GetString("IsEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расширенные настройки.
        /// </summary>
        public static string IsPublic {
            get {
                return ResourceManager.GetString("IsPublic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ru-RU.
        /// </summary>
        public static string LocaleField {
            get {
                return ResourceManager.GetString("LocaleField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логин.
        /// </summary>
        public static string LoginField {
            get {
                return ResourceManager.GetString("LoginField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на someone.
        /// </summary>
        public static string LoginPlaceholder {
            get {
                return ResourceManager.GetString("LoginPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текущая схема отсутствует..
        /// </summary>
        public static string NoSchemaIsCurrent {
            get {
                return ResourceManager.GetString("NoSchemaIsCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст уведомлений.
        /// </summary>
        public static string NotificationTextSettings {
            get {
                return ResourceManager.GetString("NotificationTextSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Числовой код.
        /// </summary>
        public static string NumberField {
            get {
                return ResourceManager.GetString("NumberField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на просроченные.
        /// </summary>
        public static string Overdue {
            get {
                return ResourceManager.GetString("Overdue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длительность просроченных задания для проверки, не более 365 дней.
        /// </summary>
        public static string OverdueTooLarge {
            get {
                return ResourceManager.GetString("OverdueTooLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профессия.
        /// </summary>
        public static string ProfessionField {
            get {
                return ResourceManager.GetString("ProfessionField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При отправке сообщения произошла ошибка.Проверьте корректность указанных настроек.Данные для этих настроек будут отправлены системным администратору..
        /// </summary>
        public static string PushTestNotificationError {
            get {
                return ResourceManager.GetString("PushTestNotificationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема больше не используется.
        ///Её можно удалить из настроек..
        /// </summary>
        public static string RemoveSchemaSuccessfully {
            get {
                return ResourceManager.GetString("RemoveSchemaSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки SMTP не используются.
        ///Они будут автоматически удалены через 2 недели..
        /// </summary>
        public static string RemoveSmtpSettingsSuccessfully {
            get {
                return ResourceManager.GetString("RemoveSmtpSettingsSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запустить обработку оповещений.
        /// </summary>
        public static string RunNotifyJob {
            get {
                return ResourceManager.GetString("RunNotifyJob", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запустить обработку оповещений на этом узле.
        /// </summary>
        public static string RunNotifyJobOnThisNode {
            get {
                return ResourceManager.GetString("RunNotifyJobOnThisNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запуск успешно произведён.
        /// </summary>
        public static string RunNotifyJobSucceessfuly {
            get {
                return ResourceManager.GetString("RunNotifyJobSucceessfuly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ваши настройки сохранены.
        /// </summary>
        public static string SaveSuccess {
            get {
                return ResourceManager.GetString("SaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки успешно сохранены.
        /// </summary>
        public static string SaveSuccessSenderEmail {
            get {
                return ResourceManager.GetString("SaveSuccessSenderEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Схема уже используется на узле {0}..
        /// </summary>
        public static string SchemaIsUsedOnOtherNode {
            get {
                return ResourceManager.GetString("SchemaIsUsedOnOtherNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить.
        /// </summary>
        public static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Почтовый адрес отправителя.
        /// </summary>
        public static string SenderEmail {
            get {
                return ResourceManager.GetString("SenderEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Почтовый адрес отправителя введён неверно.
        /// </summary>
        public static string SenderEmailIncorrectFormat {
            get {
                return ResourceManager.GetString("SenderEmailIncorrectFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на E-mail отправителя.
        /// </summary>
        public static string SenderEmailTitle {
            get {
                return ResourceManager.GetString("SenderEmailTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки отправки.
        /// </summary>
        public static string SendingOptions {
            get {
                return ResourceManager.GetString("SendingOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указано неверное значение.
        /// </summary>
        public static string SendingOptionsValueIsInvalid {
            get {
                return ResourceManager.GetString("SendingOptionsValueIsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить сообщение.
        /// </summary>
        public static string SendTestMessage {
            get {
                return ResourceManager.GetString("SendTestMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер.
        /// </summary>
        public static string ServerName {
            get {
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Порт.
        /// </summary>
        public static string ServerPort {
            get {
                return ResourceManager.GetString("ServerPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение порта должно быть в пределах от 0 до 65535.
        /// </summary>
        public static string ServerPortTooLarge {
            get {
                return ResourceManager.GetString("ServerPortTooLarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки сервиса.
        /// </summary>
        public static string ServiceSettings {
            get {
                return ResourceManager.GetString("ServiceSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя должно быть уникальным..
        /// </summary>
        public static string SmtpSettingNameUnique {
            get {
                return ResourceManager.GetString("SmtpSettingNameUnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки SMTP.
        /// </summary>
        public static string SmtpSettingses {
            get {
                return ResourceManager.GetString("SmtpSettingses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите SMTP настройки для редактирования.
        /// </summary>
        public static string SmtpSettingsNotSelectedError {
            get {
                return ResourceManager.GetString("SmtpSettingsNotSelectedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки SMTP.
        /// </summary>
        public static string SmtpSettingsTitle {
            get {
                return ResourceManager.GetString("SmtpSettingsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление соискателю о взаимодействии с учебной цепочкой.
        /// </summary>
        public static string StudyFlowEmployeeNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("StudyFlowEmployeeNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тема письма соискателю об элементе учебной цепочки.
        /// </summary>
        public static string StudyFlowEmployeeNotificationSubjectTitle {
            get {
                return ResourceManager.GetString("StudyFlowEmployeeNotificationSubjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление о взаимодействии с учебной цепочкой.
        /// </summary>
        public static string StudyFlowSupervisorNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("StudyFlowSupervisorNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тема письма о элементе учебной цепочки руководителю.
        /// </summary>
        public static string StudyFlowSupervisorNotificationSubjectTitle {
            get {
                return ResourceManager.GetString("StudyFlowSupervisorNotificationSubjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Резервное копирование успешно выполнено.
        /// </summary>
        public static string SuccessBackupNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("SuccessBackupNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Уведомление руководителю.
        /// </summary>
        public static string SupervisorNotificationSubjectDefault {
            get {
                return ResourceManager.GetString("SupervisorNotificationSubjectDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тема письма уведомления руководителю.
        /// </summary>
        public static string SupervisorNotificationSubjectTitle {
            get {
                return ResourceManager.GetString("SupervisorNotificationSubjectTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;p dir=&quot;ltr&quot;&gt;Добрый день, {0}.&lt;/p&gt;
        ///
        ///&lt;p dir=&quot;ltr&quot;&gt;123&lt;/p&gt;.
        /// </summary>
        public static string SupervisorsEmailNotificationSalutationDefault {
            get {
                return ResourceManager.GetString("SupervisorsEmailNotificationSalutationDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Текст письма уведомления о выполнении заданий для SMTP.
        /// </summary>
        public static string SupervisorsEmailNotificationSalutationTitle {
            get {
                return ResourceManager.GetString("SupervisorsEmailNotificationSalutationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При попытке отправить письмо с помощью введеных параметров произошла ошибка:  {0}.
        /// </summary>
        public static string TestEmailCommonError {
            get {
                return ResourceManager.GetString("TestEmailCommonError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение будет отправлено по указанному почтовому адресу.
        /// </summary>
        public static string TestEmailField {
            get {
                return ResourceManager.GetString("TestEmailField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указан некорректный почтовый адрес получателя.
        /// </summary>
        public static string TestEmailValidationError {
            get {
                return ResourceManager.GetString("TestEmailValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная ошибка: {0}.
        /// </summary>
        public static string TestMessageUnknownError {
            get {
                return ResourceManager.GetString("TestMessageUnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестовое сообщение успешно отправлено получателю.
        /// </summary>
        public static string TestMessageWasSent {
            get {
                return ResourceManager.GetString("TestMessageWasSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Транспорт.
        /// </summary>
        public static string Transport {
            get {
                return ResourceManager.GetString("Transport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предстоящие.
        /// </summary>
        public static string Upcoming {
            get {
                return ResourceManager.GetString("Upcoming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Безопасное соединение.
        /// </summary>
        public static string UseSsl {
            get {
                return ResourceManager.GetString("UseSsl", resourceCulture);
            }
        }
    }
}
