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
    public class ExamSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExamSettings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.ExamSettings", typeof(ExamSettings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Добавить новую группу параметров.
        /// </summary>
        public static string AddNewExamSettings {
            get {
                return ResourceManager.GetString("AddNewExamSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно удалить группу параметров т.к. на нее существует ссылки..
        /// </summary>
        public static string CannotDeleteGroupExist {
            get {
                return ResourceManager.GetString("CannotDeleteGroupExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите группу параметров для редактирования.
        /// </summary>
        public static string ChooseExamSettings {
            get {
                return ResourceManager.GetString("ChooseExamSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить группу параметров.
        /// </summary>
        public static string DeleteExamSettings {
            get {
                return ResourceManager.GetString("DeleteExamSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры доступа к экзамену.
        /// </summary>
        public static string ExamAccessSettings {
            get {
                return ResourceManager.GetString("ExamAccessSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ответственный за проведения экзамена..
        /// </summary>
        public static string ExamResponsable {
            get {
                return ResourceManager.GetString("ExamResponsable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Имя не уникально. Данное имя используется другой группой параметров..
        /// </summary>
        public static string ExamSettingNameNotUnique {
            get {
                return ResourceManager.GetString("ExamSettingNameNotUnique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа параметров успешно удалена..
        /// </summary>
        public static string ExamSettingsDeletedSuccessfuly {
            get {
                return ResourceManager.GetString("ExamSettingsDeletedSuccessfuly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранная группа параметров не найдена в базе данных. Возможно выбранная вами группа была удалена другим пользователем..
        /// </summary>
        public static string ExamSettingsDontExist {
            get {
                return ResourceManager.GetString("ExamSettingsDontExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры экзаменационных сессий.
        /// </summary>
        public static string ExamSettingsHeader {
            get {
                return ResourceManager.GetString("ExamSettingsHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбранная группа параметров.
        /// </summary>
        public static string ExamSettingsSelection {
            get {
                return ResourceManager.GetString("ExamSettingsSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ограниченное время дополнительное..
        /// </summary>
        public static string ExamTimeRestrictionMode {
            get {
                return ResourceManager.GetString("ExamTimeRestrictionMode", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на Переименовать группу параметров.
        /// </summary>
        public static string RenameExamSettings {
            get {
                return ResourceManager.GetString("RenameExamSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение завершилось с ошибкой. Для получения дополнительной информации об ошибках ознакомьтесь с журналом регистрации..
        /// </summary>
        public static string SaveFailedMessage {
            get {
                return ResourceManager.GetString("SaveFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение выполнено успешно..
        /// </summary>
        public static string SaveMessage {
            get {
                return ResourceManager.GetString("SaveMessage", resourceCulture);
            }
        }
    }
}
