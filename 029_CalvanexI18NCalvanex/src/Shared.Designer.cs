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
    public class Shared {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Shared() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calvanex.I18N.Calvanex.Shared", typeof(Shared).Assembly);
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
        ///   Ищет локализованную строку, похожую на Доступен.
        /// </summary>
        public static string Avalible {
            get {
                return ResourceManager.GetString("Avalible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string CancelBtn {
            get {
                return ResourceManager.GetString("CancelBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать.
        /// </summary>
        public static string ChooseBtn {
            get {
                return ResourceManager.GetString("ChooseBtn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сервер по API недоступен, пожалуйста, обратитесь к администратору приложения  или повторите попытку позже.
        /// </summary>
        public static string HostUnavailableError {
            get {
                return ResourceManager.GetString("HostUnavailableError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанны неверные данные для запроса!.
        /// </summary>
        public static string InvalidRequestDataError {
            get {
                return ResourceManager.GetString("InvalidRequestDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на jQuery(function($) {
        ///$.extend($.ui.dialog.prototype.options, {
        ///    position: 'center center'
        ///});
        ///$.extend($.datepicker, {
        ///    regional: {
        ///        closeText: &quot;Закрыть&quot;,
        ///        prevText: &quot;&amp;#x3C;Пред&quot;,
        ///        nextText: &quot;След&amp;#x3E;&quot;,
        ///        currentText: &quot;Сегодня&quot;,
        ///        monthNames: [&quot;Январь&quot;, &quot;Февраль&quot;, &quot;Март&quot;, &quot;Апрель&quot;, &quot;Май&quot;, &quot;Июнь&quot;, &quot;Июль&quot;, &quot;Август&quot;, &quot;Сентябрь&quot;, &quot;Октябрь&quot;, &quot;Ноябрь&quot;, &quot;Декабрь&quot;],
        ///        monthNamesShort: [&quot;Янв&quot;, &quot;Фев&quot;, &quot;Мар&quot;, &quot;Апр&quot;, &quot;Май&quot;, &quot;Июн&quot;, &quot;Июл&quot;, &quot;Авг&quot;, &quot;Сен&quot;, &quot;Окт&quot;, &quot;Ноя&quot;, &quot;Дек&quot;],
        ///  [остаток строки был обрезан]&quot;;.
        /// </summary>
        public static string JQueryUILocalizationScript {
            get {
                return ResourceManager.GetString("JQueryUILocalizationScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на $(function () {
        ///    $.extend($.validator.messages, {
        ///        required: &quot;Это поле обязательно для заполнения.&quot;,
        ///        remote: &quot;Пожалуйста, введите правильное значение.&quot;,
        ///        email: &quot;Пожалуйста, введите корректый адрес электронной почты.&quot;,
        ///        url: &quot;Пожалуйста, введите корректный URL.&quot;,
        ///        date: &quot;Пожалуйста, введите корректную дату.&quot;,
        ///        dateISO: &quot;Пожалуйста, введите корректную дату в формате ISO.&quot;,
        ///        number: &quot;Пожалуйста, введите корректное число.&quot;,
        ///        digits: &quot;Пожалуйста, вводите только цифры.&quot;,
        ///        creditcard: &quot;Пожалуйста, введите правильный номер кредитной карты.&quot;,
        ///  [остаток строки был обрезан]&quot;;.
        /// </summary>
        public static string JQueryValidateLocalizationScript {
            get {
                return ResourceManager.GetString("JQueryValidateLocalizationScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не доступен.
        /// </summary>
        public static string Locked {
            get {
                return ResourceManager.GetString("Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Недоступен.
        /// </summary>
        public static string NotAvalible {
            get {
                return ResourceManager.GetString("NotAvalible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не заполнено.
        /// </summary>
        public static string NotFilled {
            get {
                return ResourceManager.GetString("NotFilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Олимп:Обучение.
        /// </summary>
        public static string Calvanex {
            get {
                return ResourceManager.GetString("Calvanex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перенаправление на указанный URL ({0}) невозможно по соображениям безопасности..
        /// </summary>
        public static string OpenRedirectPrevented {
            get {
                return ResourceManager.GetString("OpenRedirectPrevented", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показать все.
        /// </summary>
        public static string TableShowAll {
            get {
                return ResourceManager.GetString("TableShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Олимп.
        /// </summary>
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестный Id асинхронной операции..
        /// </summary>
        public static string UnknownAsyncOperationId {
            get {
                return ResourceManager.GetString("UnknownAsyncOperationId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неизвестная область применения.
        /// </summary>
        public static string UnknownScopeError {
            get {
                return ResourceManager.GetString("UnknownScopeError", resourceCulture);
            }
        }
    }
}
