namespace Calvanex.I18N.Calvanex {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Exam {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Exam() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Exam", typeof(Exam).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        ///   Ищет локализованную строку, похожую на Все экзамены.
        /// </summary>
        public static string AllExams {
            get {
                return ResourceManager.GetString("AllExams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет неизученных учебных материалов по выбранному курсу или учебный процесс не завершен. Проверьте посещаемость обучения на сдачу экзамена..
        /// </summary>
        public static string AllMaterialsPassed {
            get {
                return ResourceManager.GetString("AllMaterialsPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ответить.
        /// </summary>
        public static string AnswerButton {
            get {
                return ResourceManager.GetString("AnswerButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Варианты ответов.
        /// </summary>
        public static string Answers {
            get {
                return ResourceManager.GetString("Answers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следует выбрать ответ.
        /// </summary>
        public static string AnswerShouldBeChoosen {
            get {
                return ResourceManager.GetString("AnswerShouldBeChoosen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало дата и время.
        /// </summary>
        public static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Попытка доступна для сдачи с..
        /// </summary>
        public static string AttemptAvailableFromMessage {
            get {
                return ResourceManager.GetString("AttemptAvailableFromMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверьте активацию курса или периода..
        /// </summary>
        public static string CheckMaterialActivation {
            get {
                return ResourceManager.GetString("CheckMaterialActivation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать.
        /// </summary>
        public static string Choose {
            get {
                return ResourceManager.GetString("Choose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть экран прохождения экзамена.
        /// </summary>
        public static string CloseWindow {
            get {
                return ResourceManager.GetString("CloseWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие окна.
        /// </summary>
        public static string CloseWindowTitle {
            get {
                return ResourceManager.GetString("CloseWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Мое предприятие&gt;.
        /// </summary>
        public static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код.
        /// </summary>
        public static string CourseCode {
            get {
                return ResourceManager.GetString("CourseCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация о курсе.
        /// </summary>
        public static string CourseInfo {
            get {
                return ResourceManager.GetString("CourseInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Курс.
        /// </summary>
        public static string CourseName {
            get {
                return ResourceManager.GetString("CourseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать курс..
        /// </summary>
        public static string CourseSearchTooltip {
            get {
                return ResourceManager.GetString("CourseSearchTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ФИО.
        /// </summary>
        public static string EmployeeFIO {
            get {
                return ResourceManager.GetString("EmployeeFIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        public static string EmployeeInfo {
            get {
                return ResourceManager.GetString("EmployeeInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество ошибок.
        /// </summary>
        public static string ErrorsCount {
            get {
                return ResourceManager.GetString("ErrorsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Раздел в котором проводится экзамен.
        /// </summary>
        public static string ExamArea {
            get {
                return ResourceManager.GetString("ExamArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация об экзамене.
        /// </summary>
        public static string ExamInfo {
            get {
                return ResourceManager.GetString("ExamInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать экзамен..
        /// </summary>
        public static string ExamLmsObjectiveDescription {
            get {
                return ResourceManager.GetString("ExamLmsObjectiveDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат.
        /// </summary>
        public static string ExamResult {
            get {
                return ResourceManager.GetString("ExamResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начать экзамен.
        /// </summary>
        public static string ExamTextButton {
            get {
                return ResourceManager.GetString("ExamTextButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестирование.
        /// </summary>
        public static string ExamTitle {
            get {
                return ResourceManager.GetString("ExamTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Тест на материале курса&gt;.
        /// </summary>
        public static string ExpressTestOnCourse {
            get {
                return ResourceManager.GetString("ExpressTestOnCourse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &lt;Тест к учебной теме&gt;.
        /// </summary>
        public static string ExpressTestOnTopic {
            get {
                return ResourceManager.GetString("ExpressTestOnTopic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить экзамен.
        /// </summary>
        public static string FinishExam {
            get {
                return ResourceManager.GetString("FinishExam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Осталось времени на сдачу экзамена до завершения: 5 минут.
        /// </summary>
        public static string FiveMitesLeftUntilExamEnd {
            get {
                return ResourceManager.GetString("FiveMitesLeftUntilExamEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скрыть тепловую карту.
        /// </summary>
        public static string HideHeatmap {
            get {
                return ResourceManager.GetString("HideHeatmap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На курсе есть неизученные учебные материалы. Для допуска к экзамену по данному курсу профиля необходимо пройти все учебные материалы. Если профиль не фиксирован, выберете другой курс или учебный процесс не завершен. Проверьте посещаемость обучения на сдачу экзамена..
        /// </summary>
        public static string IncompleteCoursesProfile {
            get {
                return ResourceManager.GetString("IncompleteCoursesProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код активации материала учебного курса.
        /// </summary>
        public static string MaterialActivationCode {
            get {
                return ResourceManager.GetString("MaterialActivationCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ввести код активации материала.
        /// </summary>
        public static string MaterialActivationDialogTitle {
            get {
                return ResourceManager.GetString("MaterialActivationDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лимит ошибок.
        /// </summary>
        public static string MaxErrorsCount {
            get {
                return ResourceManager.GetString("MaxErrorsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вашей категории должности нет профилей обучения и экзамен проводится без учета профиля..
        /// </summary>
        public static string MissingProfile {
            get {
                return ResourceManager.GetString("MissingProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Режим.
        /// </summary>
        public static string ModeSelect {
            get {
                return ResourceManager.GetString("ModeSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вход на экзамен. Пройдите обучающий материал {0}, затем повторно запустите экзамен..
        /// </summary>
        public static string NeedPassedPreparationAdditionalEventMessage {
            get {
                return ResourceManager.GetString("NeedPassedPreparationAdditionalEventMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Следующий с.
        /// </summary>
        public static string NextExam {
            get {
                return ResourceManager.GetString("NextExam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вашей категории должности в этом профиле нет обязательных курсов. Экзамен не будет в нем учитываться..
        /// </summary>
        public static string NoCoursesInProfile {
            get {
                return ResourceManager.GetString("NoCoursesInProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вашей категории должности нет профиля курсов. Для доступа к обучению и экзамену используйте Справочник курсов или свяжитесь с профильным специалистом и попросите его добавить нужные курсы..
        /// </summary>
        public static string NoCoursesInProfileUsePrepareOrAskTeacher {
            get {
                return ResourceManager.GetString("NoCoursesInProfileUsePrepareOrAskTeacher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Работоспособность сервера не подтверждена! Проверьте работоспособность сервера. Если ошибка сохранится, обратитесь к своему тьютору..
        /// </summary>
        public static string NoServerConnection {
            get {
                return ResourceManager.GetString("NoServerConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не сдан.
        /// </summary>
        public static string NotPassed {
            get {
                return ResourceManager.GetString("NotPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не сдан.
        /// </summary>
        public static string NotPassedProfile {
            get {
                return ResourceManager.GetString("NotPassedProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите остановить тестирование?.
        /// </summary>
        public static string OnStopExamMessage {
            get {
                return ResourceManager.GetString("OnStopExamMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сдано.
        /// </summary>
        public static string Passed {
            get {
                return ResourceManager.GetString("Passed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сдано.
        /// </summary>
        public static string PassedProfile {
            get {
                return ResourceManager.GetString("PassedProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать промежуточный контрольный экзамен..
        /// </summary>
        public static string PreliminaryExamLmsObjectiveDescription {
            get {
                return ResourceManager.GetString("PreliminaryExamLmsObjectiveDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество ошибок в предварительном контрольном экзамене превышает установленный лимит – {0}. Данный результат не является значением в абсолютном исчислении, за это отвечает 1 или 2 контроллер по каждому разделу тестирования на уровне филиала..
        /// </summary>
        public static string PreliminaryNotPassed {
            get {
                return ResourceManager.GetString("PreliminaryNotPassed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовиться к экзамену.
        /// </summary>
        public static string PrepareTitle {
            get {
                return ResourceManager.GetString("PrepareTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить.
        /// </summary>
        public static string ProceedButton {
            get {
                return ResourceManager.GetString("ProceedButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать профиль обучения..
        /// </summary>
        public static string ProfileSearchTooltip {
            get {
                return ResourceManager.GetString("ProfileSearchTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во вопросов.
        /// </summary>
        public static string Questions {
            get {
                return ResourceManager.GetString("Questions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат экзамена получен, но отправить его на сервер не получается. Проверьте работоспособность сервера. Если ошибка сохранится, обратитесь к системному администратору..
        /// </summary>
        public static string ResultReceived {
            get {
                return ResourceManager.GetString("ResultReceived", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершена.
        /// </summary>
        public static string ResultTitle {
            get {
                return ResourceManager.GetString("ResultTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать курс.
        /// </summary>
        public static string SelectCourse {
            get {
                return ResourceManager.GetString("SelectCourse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать тепловую карту.
        /// </summary>
        public static string ShowHeatmap {
            get {
                return ResourceManager.GetString("ShowHeatmap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать результат.
        /// </summary>
        public static string ShowResult {
            get {
                return ResourceManager.GetString("ShowResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начало дата и время.
        /// </summary>
        public static string StartDate {
            get {
                return ResourceManager.GetString("StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начать экзамен.
        /// </summary>
        public static string StartExam {
            get {
                return ResourceManager.GetString("StartExam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Завершить попытку сдачи экзамена.
        /// </summary>
        public static string StopButton {
            get {
                return ResourceManager.GetString("StopButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нажмите кнопку {0}, чтобы остановить тестирование.
        /// </summary>
        public static string StopMessage1 {
            get {
                return ResourceManager.GetString("StopMessage1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на После остановки тестирования вы не сможете вернуться на тестирование..
        /// </summary>
        public static string StopMessage2 {
            get {
                return ResourceManager.GetString("StopMessage2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Демо экзамен.
        /// </summary>
        public static string TestExamAreaName {
            get {
                return ResourceManager.GetString("TestExamAreaName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ответ на этот вопрос уже дан.
        /// </summary>
        public static string TheAnswerToThisQuestionHasAlreadyBeenGiven {
            get {
                return ResourceManager.GetString("TheAnswerToThisQuestionHasAlreadyBeenGiven", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перейти к экзамену.
        /// </summary>
        public static string Ticket {
            get {
                return ResourceManager.GetString("Ticket", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экзаменационный вопрос.
        /// </summary>
        public static string TicketNumber {
            get {
                return ResourceManager.GetString("TicketNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вопрос №{0} / {1}.
        /// </summary>
        public static string TicketNumberSymbol {
            get {
                return ResourceManager.GetString("TicketNumberSymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время тестирования истекло.
        /// </summary>
        public static string TimeEndMessage {
            get {
                return ResourceManager.GetString("TimeEndMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время отводимое на ответ.
        /// </summary>
        public static string TimeOfAnswer {
            get {
                return ResourceManager.GetString("TimeOfAnswer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Затрачено времени.
        /// </summary>
        public static string TimeSpent {
            get {
                return ResourceManager.GetString("TimeSpent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего ошибок.
        /// </summary>
        public static string TotalErrors {
            get {
                return ResourceManager.GetString("TotalErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Код активации материала не верный. Запрос отправлен {0} раза из {1}. После исчерпания более отправлять сообщения невозможно..
        /// </summary>
        public static string WrongMaterialCode {
            get {
                return ResourceManager.GetString("WrongMaterialCode", resourceCulture);
            }
        }
    }
}
