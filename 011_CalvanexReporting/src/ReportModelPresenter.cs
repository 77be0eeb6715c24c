/*
 * Renders a report model's public properties as rows of an HTML form table, one row for each
 * property marked with DisplayTypeAttribute. Render resets the row counters and walks the
 * properties. RenderField picks the label and input markup for each display type, and drop-down
 * and checkbox-list options are loaded from the repository. The row-position counters live on the
 * instance, so calls to Render on one instance share them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting
{
    public class ReportModelPresenter<TModel> : IReportPresenter
    {
        /// <summary>
        /// Resolved once per closed generic type, so GetElementsOf can be invoked for a type known
        /// only at run time.
        /// </summary>
        private static MethodInfo _getElementsOfMethod;
        private int _cnt;
        private int _total;

        static ReportModelPresenter()
        {
            _getElementsOfMethod =
                typeof (ReportModelPresenter<TModel>).GetMethod("GetElementsOf", BindingFlags.Static | BindingFlags.NonPublic);
        }

        protected virtual string GetDisplayName(PropertyInfo property)
        {
            var name = property.Name;
            // DisplayName attributes are also looked up on inherited declarations; without one,
            // the property name is used as is.
            var dnAttr = property.GetCustomAttributes(typeof (DisplayNameAttribute), true).OfType<DisplayNameAttribute>()
                .FirstOrDefault();
            if (dnAttr != null)
                name = dnAttr.DisplayName;
            return name;
        }

        /// <summary>
        /// Serves as both element id and form field name, so posted values bind back to the
        /// property of the same name.
        /// </summary>
        protected virtual string GetId(PropertyInfo property)
        {
            return property.Name;
        }

        protected virtual void RenderLabel(TextWriter writer,PropertyInfo property)
        {
            var id = GetId(property);
            var name = GetDisplayName(property);

            writer.Write("<label for=\"{0}\">{1}</label>", id, name);
        }

        protected virtual void RenderTextBox(TextWriter writer, PropertyInfo property)
        {
            var id = GetId(property);

            writer.Write("<input id=\"{0}\" name=\"{0}\" type=\"text\"/>", id);
        }

        private static IEnumerable<T> GetElementsOf<T>() where T : class, IEntity<int>
        {
            // Items are sorted with their default comparer, so enumeration throws when there are
            // at least two items and T is not comparable.
            return Repository.Of<T>().AsEnumerable().OrderBy(o => o);
        }

        private static IEnumerable<IEntity<int>> GetEnumerableOfType(Type t)
        {
            // The property type must be a class implementing IEntity<int>, or MakeGenericMethod
            // throws on the constraint.
            return
                (IEnumerable<IEntity<int>>)_getElementsOfMethod.MakeGenericMethod(new[] { t }).Invoke(null, new object[0]);
        }

        protected virtual void RenderDropDownList(TextWriter writer, PropertyInfo property)
        {
            var id = GetId(property);
            
            // The options are the repository entities of the property's own type, each one valued
            // by its Id and labelled with its ToString text.
            var enumerable = GetEnumerableOfType(property.PropertyType);

            writer.Write("<select id=\"{0}\" name=\"{0}\">", id);
            foreach (var item in enumerable)
                writer.Write("<option value=\"{0}\">{1}</option>", item.Id, HttpUtility.HtmlEncode(Convert.ToString(item)));
            writer.Write("</select>");

            writer.Write("<script type=\"text/javascript\">");
            writer.Write("$(function () {");
            // Turns the select into a combobox when the page loads, so a jQuery combobox widget
            // must be present on the page.
            writer.Write("$('#{0}').combobox()", GetId(property));
            writer.Write("})");
            writer.Write("</script>");
        }

        protected virtual void RenderCheckBoxList(TextWriter writer, PropertyInfo property)
        {
            // Only generic types get a list, and the first generic argument is taken as the item
            // type.
            if (!property.PropertyType.IsGenericType)
                return;
            var itemType = property.PropertyType.GetGenericArguments().FirstOrDefault();
            if (itemType == null)
                return;

            var id = GetId(property);

            var repository = Repository.Of(itemType);

            // The item type must expose a public instance Id, which supplies each checkbox value
            // below.
            var idProperty = itemType.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

            writer.Write("<table class=\"form-table\" id=\"{0}\">",id);

            var list = repository.GetAll().ToList();
            var first = list.FirstOrDefault();
            var last = list.LastOrDefault();

            foreach(var v in list)
            {
                var cls = "";
                // Edge rows are found by reference for styling. A single item gets both classes,
                // and an empty list writes an empty table.
                if (v == first && v == last)
                    cls = "class=\"first last\"";
                else if (v == first)
                    cls = "class=\"first\"";
                else if (v == last)
                    cls = "class=\"last\"";

                // Every box shares the property name as its field name, so the checked values post
                // as a list. Each element id is that name plus the item Id; for example, property
                // Items and Id 5 give "Items5".
                writer.Write(
                    "<tr {3}><td style=\"width: 1px\" class=\"checkbox\"><input type=\"checkbox\" id=\"{0}{1}\" name=\"{0}\" value=\"{1}\" /></td><td><label for=\"{0}{1}\">{2}</label></td></tr>",
                    id, idProperty.GetValue(v, null), HttpUtility.HtmlEncode(Convert.ToString(v)), cls);
            }

            writer.Write("</table>");
        }

        protected virtual void RenderCheckBox(TextWriter writer, PropertyInfo property)
        {
            var id = GetId(property);
            // The hidden false input after the checkbox means an unchecked box still posts a
            // value, while a checked box posts true first.
            writer.Write("<input id=\"{0}\" name=\"{0}\" type=\"checkbox\" value=\"true\"/>", id);
            writer.Write("<input name=\"{0}\" type=\"hidden\" value=\"false\"/>", id);
        }

        protected virtual void RenderField(TextWriter writer, PropertyInfo property)
        {
            var displayAttr = (DisplayTypeAttribute)property.GetCustomAttributes(typeof(DisplayTypeAttribute), false).FirstOrDefault();
            if (displayAttr == null)
                return;

            // _total counts every public property, marked or not, and _cnt rises only for marked
            // ones. With 3 properties all marked, the rows get first, no class, and last (3>=3).
            // If one of the 3 is unmarked, no row ever gets last.
            var cls = "";
            if (_total == 1)
                cls = "class=\"first last\"";
            else if (_cnt++ == 0)
                cls = "class=\"first\"";
            else if (_cnt>=_total)
                cls = "class=\"last\"";

            // Display types without a case here write nothing, not even the row.
            switch (displayAttr.DisplayType)
            {
                case ReportParamDisplayType.CheckboxList:
                    writer.Write("<tr {0}><th style=\"white-space:normal; width: 300px; vertical-align: top;\">", cls);
                    RenderLabel(writer, property);
                    writer.Write("</th><td>");
                    RenderCheckBoxList(writer, property);
                    writer.Write("</td></tr>");
                    break;
                case ReportParamDisplayType.TextBox:
                    writer.Write("<tr {0}><th style=\"white-space:normal; width: 300px;\">", cls);
                    RenderLabel(writer, property);
                    writer.Write("</th><td>");
                    RenderTextBox(writer, property);
                    writer.Write("</td></tr>");
                    // Only an exact DateTime gets the datepicker, not DateTime?. The doubled
                    // braces are format escapes that produce literal braces.
                    if(property.PropertyType==typeof(DateTime))
                    {
                        writer.Write("<script type=\"text/javascript\">");
                        writer.Write("$(function () {");
                        writer.Write("$('#{0}').datepicker({{ changeMonth: true, changeYear: true }})", GetId(property));
                        writer.Write("})");
                        writer.Write("</script>");

                    }
                    break;
                case ReportParamDisplayType.DropDownList:
                    writer.Write("<tr {0}><th style=\"white-space:normal; width: 300px;\">", cls);
                    RenderLabel(writer, property);
                    writer.Write("</th><td>");
                    RenderDropDownList(writer, property);
                    writer.Write("</td></tr>");
                    break;
            }
        }

        #region Implementation of IReportPresenter

        public void Render<T>(HtmlHelper<T> html)
        {
            // Markup is written straight to the view's output writer rather than returned as a
            // string.
            var writer = html.ViewContext.Writer;

            var modelType = typeof(TModel);
            var properties = modelType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy);

            _cnt = 0;
            _total = properties.Length;
            
            writer.Write("<table class=\"form-table\">");
            foreach (var p in properties)
            {
                RenderField(writer,p);
            }
            writer.Write("</table>");
        }

        #endregion
    }
}
