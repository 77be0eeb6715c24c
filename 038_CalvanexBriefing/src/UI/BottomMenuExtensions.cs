/*
 * Helpers that write markup straight to the current view's output writer instead of returning it,
 * so a view can call them as statements. The hidden-field wrappers pass their arguments to the
 * standard MVC Hidden and HiddenFor helpers and write the result. The form and menu helpers open
 * an element, run a caller-supplied delegate that writes its own content to the same writer, then
 * close the element, so the delegate's output lands inside it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Calvanex.Briefing.UI
{
    public static class BottomMenuExtensions
    {
        public static void RenderHidden(this HtmlHelper html, string name, object value, object attributes)
        {
            // The helper's result is written at the writer's current position; nothing is returned
            // to the view.
            html.ViewContext.Writer.Write(html.Hidden(name, value, attributes));
        }

        public static void RenderHidden(this HtmlHelper html, string name, object value)
        {
            html.ViewContext.Writer.Write(html.Hidden(name, value));
        }

        public static void RenderHiddenFor<TModel, TValue>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TValue>> expression)
        {
            html.ViewContext.Writer.Write(html.HiddenFor(expression));
        }

        public static void RenderHiddenFor<TModel, TValue>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TValue>> expression, object htmlAttributes)
        {
            html.ViewContext.Writer.Write(html.HiddenFor(expression, htmlAttributes));
        }

        public static void RenderHiddenFor<TModel, TValue>(this HtmlHelper<TModel> html,
            Expression<Func<TModel, TValue>> expression, IDictionary<string, object> htmlAttributes)
        {
            html.ViewContext.Writer.Write(html.HiddenFor(expression, htmlAttributes));
        }

        public static void MenuForm(this HtmlHelper html, string actionName, string controllerName,
            object routeValues, Action innerBlock)
        {
            // BeginForm writes the opening form tag at once and disposing it writes the closing
            // tag, so innerBlock must write to this same view writer for its content to end up
            // inside the form; the inline display keeps the form from starting a new line.
            using (html.BeginForm(actionName, controllerName, routeValues, FormMethod.Post,
                new { style = "display: inline;" }))
            {
                innerBlock();
            }  
        }

        public static void MenuForm(this HtmlHelper html, string actionName, string controllerName, Action innerBlock)
        {
            // Same as the overload above, but without route values.
            using (html.BeginForm(actionName, controllerName, FormMethod.Post, new { style = "display: inline;" }))
            {
                innerBlock();
            }
        }

        /// <summary>
        /// Кнопки внизу страницы
        /// </summary>
        /// <typeparam name="TModel">Тип данных</typeparam>
        /// <param name="helper">Объект</param>
        /// <param name="renderButtons">Метод для отображения кнопок</param>
        public static void BottomMenu<TModel>(this HtmlHelper<TModel> helper, System.Action<HtmlHelper<TModel>> renderButtons)
        {
            TextWriter writer = helper.ViewContext.Writer;

            // The fixed id means that rendering two bottom menus on one page would produce
            // duplicate ids.
            writer.Write("<div id=\"bottom-menu\">");
            // A null delegate is allowed and produces an empty bottom-menu div.
            if (renderButtons != null) 
            { 
                renderButtons(helper); 
            }
            writer.Write("</div>");

        }
    }
}
