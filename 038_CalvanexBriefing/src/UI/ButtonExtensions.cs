extern alias webpages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Mvc;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    /// <summary>
    /// Расширения для отображения ссылков и кнопок.
    /// </summary>
    public static class ButtonExtensions
    {
        private const string HtmlTagPattern = @"<.*?>";
        private const Int32 MaxButtonTextSize = 197;

        #region BriefingButton

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text)
        {
            BriefingButton(htmlHelper, text, null);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="attributes">HTML-атрибуты.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, IDictionary<String, Object> attributes)
        {
            BriefingButton(htmlHelper, text, null, ButtonStyle.Default, attributes);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="href">Адрес назначения.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String href, IDictionary<String, Object> attributes)
        {
            BriefingButton(htmlHelper, text, href, ButtonStyle.Default, attributes);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        /// <param name="additionalParams">Доп параметры кнопки.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text,
                                          IDictionary<String, Object> attributes,
                                          IDictionary<string, object> additionalParams)
        {
            BriefingButton(htmlHelper, text, null, ButtonStyle.Default, attributes, additionalParams);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="href">Адрес назначения.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        /// <param name="additionalParams">Доп параметры кнопки.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String href,
                                          IDictionary<String, Object> attributes,
                                          IDictionary<string, object> additionalParams)
        {
            BriefingButton(htmlHelper, text, href, ButtonStyle.Default, attributes, additionalParams);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, Object attributes)
        {
            BriefingButton(htmlHelper, text, null, ButtonStyle.Default, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="href">Адрес назначения.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String href, Object attributes)
        {
            BriefingButton(htmlHelper, text, href, ButtonStyle.Default, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="name">Идентификатор кнопки.</param>
        /// <param name="value">Значение.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String name, Object value, ButtonStyle style,
                                          IDictionary<String, Object> attributes)
        {
            attributes = attributes != null ? new Dictionary<String, object>(attributes) : new Dictionary<String, object>();
            if (!String.IsNullOrWhiteSpace(name))
            {
                attributes["name"] = name;
            }
            if (value != null)
            {
                attributes["value"] = value;
            }
            BriefingButton(htmlHelper, text, null, style, attributes);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, ButtonStyle style, Object attributes)
        {
            BriefingButton(htmlHelper, text, style, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">HTML-атрибуты.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, ButtonStyle style, IDictionary<String, Object> attributes)
        {
            BriefingButton(htmlHelper, text, null, style, attributes);
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="href">Адрес назначения.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String href, ButtonStyle style, Object attributes)
        {
            BriefingButton(htmlHelper, text, href, style, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="href">Адрес назначения.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        /// <param name="additionalParams">Доп параметры.</param>
        public static void BriefingButton(this HtmlHelper htmlHelper, String text, String href, ButtonStyle style,
                                          IDictionary<String, Object> attributes, IDictionary<String, Object> additionalParams = null)
        {
            TextWriter writer = htmlHelper.ViewContext.Writer;

            var tag = new TagBuilder(String.IsNullOrEmpty(href) ? "button" : "a");
            tag.MergeAttributes(attributes);
            if (!String.IsNullOrEmpty(href))
            {
                tag.MergeAttribute("href", href, true);
            }

            var cssClass = "briefing-button";
            if ((style & ButtonStyle.Disabled) == ButtonStyle.Disabled)
            {
                cssClass += " briefing-button-disabled";
            }
            Object value;
            if (attributes != null && attributes.TryGetValue("class", out value))
            {
                value = String.Join(" ", cssClass, value);
            }
            else
            {
                value = cssClass;
            }
            tag.MergeAttribute("class", (String)value, true);

            var btnText = text;
            var withoutTagText = Regex.Replace(text, HtmlTagPattern, String.Empty);
            if (withoutTagText.Length > MaxButtonTextSize)
            {
                var matches = Regex.Matches(btnText, HtmlTagPattern);
                var lostTags = String.Empty;
                if (matches != null && matches.Count > 0)
                {
                    lostTags = btnText.Substring(matches[0].Index);
                }
                text = withoutTagText.Substring(0, Math.Max(0, MaxButtonTextSize - lostTags.Length)) + "..." + lostTags;
            }

            writer.Write(tag.ToString(TagRenderMode.StartTag));

            writer.Write("<div class=\"briefing-button-main\">");
            // Если мы имеем кружочек с описание обернутый в дополнительные div-ы
            // то добавляем дополнительный css класс для подходящего css форматирования
            if (additionalParams.WithCircleText())
            {
                writer.Write("<div class=\"briefing-button-wrapper with-circle-info\">");
            }
            else
            {
                writer.Write("<div class=\"briefing-button-wrapper\">");
            }
            var qrString = String.Empty;
            if (additionalParams.WithQrCode())
            {
                var briefingCode = additionalParams.GetBrifiengCodeValue();
                if (!String.IsNullOrWhiteSpace(briefingCode))
                {
                    if (BriefingAccessService.IsBriefingCommercial(briefingCode))
                    {
                        qrString = "<div class=\"qrcode-container\"><div class=\"qrcode-icon-disabled\"></div></div>";
                    }
                    else
                    {
                        var briefingId = additionalParams.GetBrifiengIdValue();

                        qrString = String.Format("<div class=\"qrcode-container\"><div class=\"qrcode-icon\" data-briefing-id=\"{0}\"></div></div>", briefingId);
                    }
                }
            }

            if (btnText.Length != text.Length)
            {
                writer.Write("<div class=\"briefing-button-text\" title=\"{0}\">{1}</div>{2}", withoutTagText, text, qrString);
            }
            else
            {
                writer.Write("<div class=\"briefing-button-text\">{0}</div>{1}", text, qrString);
            }

            // Добавление кружочка с дополнительным описанием к кнопке
            if (additionalParams.WithCircleText())
            {
                var circleText = additionalParams.GetCircleText();
                var circleColor = additionalParams.GetCircleColor();
                writer.Write("<div class=\"briefing-button-circle-info\">");
                writer.Write("<div class=\"step\">");
                writer.Write(String.Format("<div class=\"step-bullet\" style=\"background: {0};\">", circleColor));
                writer.Write(String.Format("{0}", circleText));
                writer.Write("</div>");
                writer.Write("</div>");
                writer.Write("</div>");
            }

            writer.Write("</div>");
            writer.Write("</div>");

            writer.Write(tag.ToString(TagRenderMode.EndTag));
        }

        /// <summary>
        /// Отображать ли QRCode в кнопке
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static bool WithQrCode(this IDictionary<string, object> @params)
        {
            const string key = "withQrCode";
            return @params != null && @params.ContainsKey(key) &&
                @params[key] is bool && (bool)@params[key];
        }

        /// <summary>
        /// Отображать ли круг с текстом и цветом
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static bool WithCircleText(this IDictionary<string, object> @params)
        {
            const string key = "textInCircle";
            return @params != null && @params.ContainsKey(key) &&
                @params[key] is bool && (bool)@params[key];
        }

        /// <summary>
        /// Получение id брифинга
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static int GetBrifiengIdValue(this IDictionary<string, object> @params)
        {
            const string key = "briefingId";
            if (@params != null && @params.ContainsKey(key) && @params[key] is int)
            {
                return (int)@params[key];
            }

            return 0;
        }

        /// <summary>
        /// Получение кода брифинга
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static string GetBrifiengCodeValue(this IDictionary<string, object> @params)
        {
            const string key = "briefingCode";
            if (@params != null && @params.ContainsKey(key) && @params[key] is string)
            {
                return (string)@params[key];
            }

            return String.Empty;
        }

        /// <summary>
        /// Получить значение с текстом в круге
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static string GetCircleText(this IDictionary<string, object> @params)
        {
            const string key = "circleText";
            if (@params != null && @params.ContainsKey(key) && @params[key] is string)
            {
                return (string)@params[key];
            }

            return "";
        }

        /// <summary>
        /// Получить значение с цветом круга
        /// </summary>
        /// <param name="params">огромный список параметров</param>
        /// <returns></returns>
        private static string GetCircleColor(this IDictionary<string, object> @params)
        {
            const string key = "circleColor";
            if (@params != null && @params.ContainsKey(key) && @params[key] is string)
            {
                return (string)@params[key];
            }

            return String.Empty;
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text)
        {
            BriefingButton(htmlHelper, text, new Dictionary<String, Object> { { "type", "submit" } });
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="attributes">HTML-атрибуты.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, Object attributes)
        {
            BriefingSubmit(htmlHelper, text, ButtonStyle.Default, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="attributes">HTML-атрибуты.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, IDictionary<String, Object> attributes)
        {
            BriefingSubmit(htmlHelper, text, ButtonStyle.Default, attributes);
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, ButtonStyle style, IDictionary<String, Object> attributes)
        {
            BriefingSubmit(htmlHelper, text, null, null, style, attributes);
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, ButtonStyle style, Object attributes)
        {
            BriefingSubmit(htmlHelper, text, null, null, style, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="name">Идентификатор кнопки.</param>
        /// <param name="value">Значение.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, String name, Object value)
        {
            BriefingSubmit(htmlHelper, text, name, value, ButtonStyle.Default, (IDictionary<String, Object>)null);
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="name">Идентификатор кнопки.</param>
        /// <param name="value">Значение.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, String name, Object value, ButtonStyle style, Object attributes)
        {
            BriefingSubmit(htmlHelper, text, name, value, style, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        /// <summary>
        /// Добавляет кнопку отправки формы.
        /// </summary>
        /// <param name="htmlHelper">Объект.</param>
        /// <param name="text">Текст кнопки.</param>
        /// <param name="name">Идентификатор кнопки.</param>
        /// <param name="value">Значение.</param>
        /// <param name="style">Стиль кнопки.</param>
        /// <param name="attributes">Значения атрибутов в качестве анонимного объекта.</param>
        public static void BriefingSubmit(this HtmlHelper htmlHelper, String text, String name, Object value, ButtonStyle style, IDictionary<String, Object> attributes)
        {
            attributes = attributes ?? new Dictionary<String, object>();
            if (!attributes.ContainsKey("type"))
            {
                attributes.Add("type", "submit");
            }
            BriefingButton(htmlHelper, text, name, value, style, attributes);
        }

        #endregion
    }
}
