namespace Calvanex.Notification.Email.Scheduler.I18N {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Email {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Email() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Notification.Email.Scheduler.I18N.Email", typeof(Email).Assembly);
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
        ///   Looks up a localized string similar to Уважаемый(ая), {0}..
        /// </summary>
        public static string Appeal {
            get {
                return ResourceManager.GetString("Appeal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Причина:.
        /// </summary>
        public static string CauseTitle {
            get {
                return ResourceManager.GetString("CauseTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вам необходимо пройти следующий инструктаж по прошедшей дате.
        /// </summary>
        public static string ChangePast {
            get {
                return ResourceManager.GetString("ChangePast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Необходимо своевременно проходить инструктажи.
        /// </summary>
        public static string EpilogueWorker {
            get {
                return ResourceManager.GetString("EpilogueWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Это письмо формируется автоматически..
        /// </summary>
        public static string FooterAutomatically {
            get {
                return ResourceManager.GetString("FooterAutomatically", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to По вопросам системы или о предложениях обращайтесь к разработчикам..
        /// </summary>
        public static string FooterDevelopers {
            get {
                return ResourceManager.GetString("FooterDevelopers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Если вы нашли неточность в данных или у Вас возникли вопросы, то обратитесь к персоналу ответственному за обучение. Посмотреть информацию можно по адресу: {0}.
        /// </summary>
        public static string FooterQuestions {
            get {
                return ResourceManager.GetString("FooterQuestions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ФИО:.
        /// </summary>
        public static string FullNameTitle {
            get {
                return ResourceManager.GetString("FullNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to месяца.
        /// </summary>
        public static string Months {
            get {
                return ResourceManager.GetString("Months", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Наименование:.
        /// </summary>
        public static string NameTitle {
            get {
                return ResourceManager.GetString("NameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вам необходимо пройти следующий инструктаж.
        /// </summary>
        public static string NextBriefing {
            get {
                return ResourceManager.GetString("NextBriefing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата сдачи:.
        /// </summary>
        public static string NextDate {
            get {
                return ResourceManager.GetString("NextDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Дата:.
        /// </summary>
        public static string NextDateTitle {
            get {
                return ResourceManager.GetString("NextDateTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} не прошел {1} по причине: {4}.
        /// </summary>
        public static string OvedueBriefing {
            get {
                return ResourceManager.GetString("OvedueBriefing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вы не прошли следующие инструктажи.
        /// </summary>
        public static string PrologueOverdueWorker {
            get {
                return ResourceManager.GetString("PrologueOverdueWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} сотрудник(а/ов) не прошли следующие инструктажи.
        /// </summary>
        public static string PrologueSupervisor {
            get {
                return ResourceManager.GetString("PrologueSupervisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ваше следующее обучение.
        /// </summary>
        public static string PrologueWorker {
            get {
                return ResourceManager.GetString("PrologueWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Вам необходимо пройти следующие инструктажи:.
        /// </summary>
        public static string SubTitleOverdueWorker {
            get {
                return ResourceManager.GetString("SubTitleOverdueWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} сотрудник(а/ов) не прошли инструктажи.
        /// </summary>
        public static string SubTitleSupervisor {
            get {
                return ResourceManager.GetString("SubTitleSupervisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Список инструктажей, которые необходимо пройти по прошедшей дате:.
        /// </summary>
        public static string SubTitleWorker {
            get {
                return ResourceManager.GetString("SubTitleWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Оповещение об инструктажах.
        /// </summary>
        public static string TitleOverdueWorker {
            get {
                return ResourceManager.GetString("TitleOverdueWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Отчет по инструктажам.
        /// </summary>
        public static string TitleSupervisor {
            get {
                return ResourceManager.GetString("TitleSupervisor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Оповещение об инструктажах.
        /// </summary>
        public static string TitleWorker {
            get {
                return ResourceManager.GetString("TitleWorker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тип:.
        /// </summary>
        public static string TypeTitle {
            get {
                return ResourceManager.GetString("TypeTitle", resourceCulture);
            }
        }
    }
}
