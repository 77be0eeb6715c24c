namespace Calvanex.Integration.I18N {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CalvanexIntegration {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CalvanexIntegration() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.Integration.I18N.CalvanexIntegration", typeof(CalvanexIntegration).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверьте подключение в настройках. Код ошибки: {0} {1}.
        /// </summary>
        internal static string ErrorCalvanexConnectionIssue {
            get {
                return ResourceManager.GetString("ErrorCalvanexConnectionIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интеграция с Центра обучения не активирована.
        /// </summary>
        internal static string ErrorCalvanexIntegrationIsDisabled {
            get {
                return ResourceManager.GetString("ErrorCalvanexIntegrationIsDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервис интеграции выдает некорректный результат.
        /// </summary>
        internal static string ErrorCalvanexIntergrationServiceIncorrectBehavior {
            get {
                return ResourceManager.GetString("ErrorCalvanexIntergrationServiceIncorrectBehavior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Профиль обучения с внешним идентификатором {0}, для работника с идентификатором {1} и профессией {2} не найден. При сдаче экзамена в системе компетентности выставлен статус &quot;Сдал&quot; и считается, что работник прошёл обучение..
        /// </summary>
        internal static string ErrorWorkerHasNotBeenAssignedExamProfileOnProfession {
            get {
                return ResourceManager.GetString("ErrorWorkerHasNotBeenAssignedExamProfileOnProfession", resourceCulture);
            }
        }
    }
}
