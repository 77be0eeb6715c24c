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
    public class Error {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Error() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Error", typeof(Error).Assembly);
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
        ///   Ищет локализованную строку, похожую на Вероятно, у вас нет прав доступа к запрошенному объекту или URL или нет авторизации..
        /// </summary>
        public static string Error403Message {
            get {
                return ResourceManager.GetString("Error403Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможно, вы ссылаетесь на несуществующий объект или URL, или у вас нет прав доступа к нему..
        /// </summary>
        public static string Error404Message {
            get {
                return ResourceManager.GetString("Error404Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В системе возникла непредвиденная ошибка, которая привела к сбою во время обработки вашего запроса. Проблема должна была быть записана в журнал регистрации событий Windows для дальнейшего анализа. Если проблема не будет исправлена в течении 24 часов, просим вас отправить сообщение об ошибке.
        ///
        ///В письме укажите URL-адрес, действие, которое было выполняется при возникновении ошибки, если вы помните его.. [остальной текст строки не показан]&quot;.
        /// </summary>
        public static string Error500Message {
            get {
                return ResourceManager.GetString("Error500Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла проблема в приложении.
        /// </summary>
        public static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перейти.
        /// </summary>
        public static string Goto {
            get {
                return ResourceManager.GetString("Goto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не получается проверить наличие подключения к Сети. Обеспечьте доступ вашего компьютера к Интернету..
        /// </summary>
        public static string InternetConnectionRequired {
            get {
                return ResourceManager.GetString("InternetConnectionRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет куки.
        /// </summary>
        public static string NoCookie {
            get {
                return ResourceManager.GetString("NoCookie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на У вас отключены Активные сценарии (JavaScripts) в браузере, что не дает системе работать в полную силу. Чтобы включить их, найдите эту опцию в настройках браузера ( в Internet Explorer, например, она находится в разделе &quot;Сервис/Свойства обозревателя/Интернет/Другой/Пункт Выполнять сценарии активных элементов..
        /// </summary>
        public static string NoScript {
            get {
                return ResourceManager.GetString("NoScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Страница с данным объектом недоступна на текущем узле.
        /// </summary>
        public static string NotAvailableOnCurrentNode {
            get {
                return ResourceManager.GetString("NotAvailableOnCurrentNode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на …на страницу активации..
        /// </summary>
        public static string OnActivationPage {
            get {
                return ResourceManager.GetString("OnActivationPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на …на главную страницу..
        /// </summary>
        public static string OnMainPage {
            get {
                return ResourceManager.GetString("OnMainPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на …на предыдущую страницу..
        /// </summary>
        public static string OnPreviousPage {
            get {
                return ResourceManager.GetString("OnPreviousPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы можете сообщить об этой ошибке..
        /// </summary>
        public static string ReportAboutError {
            get {
                return ResourceManager.GetString("ReportAboutError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщить об ошибке разработчику.
        /// </summary>
        public static string ReportToDeveloper {
            get {
                return ResourceManager.GetString("ReportToDeveloper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для доступа необходимо включить службу {0}.
        /// </summary>
        public static string RequiredGroup {
            get {
                return ResourceManager.GetString("RequiredGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вернуться.
        /// </summary>
        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В системе возникла непредвиденная ошибка, которая привела к сбою во время обработки вашего запроса. Проблема должна была быть записана в журнал регистрации событий Windows для дальнейшего анализа. Если проблема не будет исправлена в течении 24 часов, просим вас отправить письмо в службу технической поддержки.
        ///
        ///В письме укажите URL-адрес, действие, которое было выполняется при возникновении ошибки, если вы помните его.. [остальной текст строки не показан]&quot;.
        /// </summary>
        public static string UnhandledErrorSeeLogs {
            get {
                return ResourceManager.GetString("UnhandledErrorSeeLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фатальная ошибка! [{0}] {1} {2}\r\n{3}.
        /// </summary>
        public static string UnknownError {
            get {
                return ResourceManager.GetString("UnknownError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы можете: .
        /// </summary>
        public static string YouCan {
            get {
                return ResourceManager.GetString("YouCan", resourceCulture);
            }
        }
    }
}
