/*
 * Renders an HTML form table with one input row for each variable declared in the ORL
 * interpreter's model, picking the control from the variable's type. Render walks the variables in
 * order and sets the shared `_rowClass` field before each row, and every row renderer reads it.
 * Each row posts a hidden `Values[n].Key` holding the variable name, plus one or more
 * `Values[n].Value` inputs with the same index, so the form submits a list of key/value pairs.
 * Entity choices are loaded through a reflection-built generic call that sorts them in memory
 * before they are written as options or checkboxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Reflection;
using System.IO;
using System.Web.Mvc;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Orl.Expressions;
using Calvanex.UI.LearningCenter.Helpers;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;

namespace Calvanex.Reporting
{
    public class OrlModelPresenter : IReportPresenter
    {
        /// <summary>
        /// Open generic method found once by name in the static constructor and closed per element
        /// type in ToOrderedEnumerable. The name string must match the private method, or GetMethod
        /// returns null.
        /// </summary>
        private static MethodInfo _toOrderedMethod;
        /// <summary>
        /// Инициализирует переменную класса
        /// </summary>
        static OrlModelPresenter()
        {
            _toOrderedMethod = typeof(OrlModelPresenter).GetMethod("ToOrderedEnumerableInternal", BindingFlags.NonPublic | BindingFlags.Static);
        }

        private OrlInterpreter _interpreter;
        /// <summary>
        /// CSS class of the row being written ("first", "last", "first last" or null). Render sets
        /// it before calling any row renderer.
        /// </summary>
        private string _rowClass;
        /// <summary>
        /// Taken from the executing module's database and may be null, which Render checks before
        /// opening a read unit of work.
        /// </summary>
        private IUnitOfWorkFactory _unitOfWork;

        public OrlModelPresenter(OrlInterpreter interpreter)
        {
            _interpreter = interpreter;
            _unitOfWork = PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        /// <summary>
        /// Takes the HtmlHelper rather than only the writer because the course tree is emitted by
        /// the Catalogue helper extension.
        /// </summary>
        protected void RenderMaterial<TModel>(HtmlHelper<TModel> html, IVariableDeclaration variable, int count)
        {
            TextWriter writer = html.ViewContext.Writer;
            writer.Write("<tr class=\"{0}\"><th style=\"white-space:normal; vertical-align: top; width: 300px;\">", _rowClass);
            RenderLabel(writer, variable, count);
            writer.Write("</th><td class=\"checkbox\">");
            RenderHidden(writer, variable, count);
            // The count is 1-based and the form index is 0-based, so the third variable (count 3)
            // posts as Values[2].
            string name = string.Format("Values[{0}].Value", count - 1);
            // A hidden input is always posted, so this key has a value of 0 even when no course
            // checkbox in the tree is ticked.
            writer.Write("<input name=\"{0}\" type=\"hidden\" value=\"0\" />", name);
            html.Catalogue(new CatalogueOptions
            {
                Id = string.Format("report-field-{0}", count - 1),
                TreeData = Repository.Of<Course>().Where(m => m.IsActive).TreeViewModel(true),
                InitialExpanded = false,
                ShowCheckBoxes = true,
                CheckBoxesName = name
            });
            writer.Write("</td></tr>");
        }

        protected virtual void RenderHidden(TextWriter writer, IVariableDeclaration variable, int count)
        {
            writer.Write("<input type=\"hidden\" name=\"Values[{0}].Key\" value=\"{1}\">", count - 1, System.Web.HttpUtility.HtmlAttributeEncode(variable.Name));
        }

        protected virtual void RenderTextBox(TextWriter writer, IVariableDeclaration variable, int count)
        {
            // The default value is compiled for display and HTML-encoded. When there is none,
            // string.Format writes a null argument as an empty string, so the value attribute is
            // empty.
            writer.Write("<input type=\"text\" id=\"report-field-{0}\" name=\"Values[{0}].Value\" value=\"{1}\" />",
                         count - 1, variable.DefaultValue != null ? System.Web.HttpUtility.HtmlEncode(variable.DefaultValue.CompileDisplay()) : null);
        }

        protected virtual void RenderLabel(TextWriter writer, IVariableDeclaration variable, int count)
        {
            writer.Write("<label for=\"report-field-{0}\">{1}</label>", count - 1, variable.Caption.Compile(null));
        }

        protected void RenderPrimitive(TextWriter writer, IVariableDeclaration variable, int count)
        {
            writer.Write("<tr class=\"{0}\"><th style=\"white-space:normal; width: 300px;\">", _rowClass);
            RenderLabel(writer, variable, count);
            writer.Write("</th><td>");
            RenderHidden(writer, variable, count);
            RenderTextBox(writer, variable, count);
            writer.Write("</td></tr>");
        }

        protected void RenderDateTime(TextWriter writer, IVariableDeclaration variable, int count)
        {
            writer.Write("<tr class=\"{0}\"><th style=\"white-space:normal; width: 300px;\">", _rowClass);
            RenderLabel(writer, variable, count);
            writer.Write("</th><td>");
            RenderHidden(writer, variable, count);
            RenderTextBox(writer, variable, count);
            // The script targets the id that RenderTextBox just gave the input. The doubled braces
            // are format escapes for a literal JavaScript object.
            writer.Write("<script type=\"text/javascript\">");
            writer.Write("$(function () {");
            writer.Write("$('#report-field-{0}').datepicker({{ changeMonth: true, changeYear: true }})", count - 1);
            writer.Write("})");
            writer.Write("</script>");
            writer.Write("</td></tr>");
        }

        /// <summary>
        /// Orders in memory after AsEnumerable. Types comparable to themselves use their natural
        /// order, named entities use NamedEntityComparer, and any other type keeps the query's
        /// order.
        /// </summary>
        private static IEnumerable<T> ToOrderedEnumerableInternal<T>(IQueryable<T> source)
            where T : class, IEntity<int>
        {
            if (typeof(IComparable<T>).IsAssignableFrom(typeof(T)))
                return source.AsEnumerable().OrderBy(o => o);
            if (typeof(INamedEntity).IsAssignableFrom(typeof(T)))
                return source.AsEnumerable().OrderBy(o => o, new NamedEntityComparer<T>());
            return source.AsEnumerable();
        }

        private static IEnumerable<IEntity<int>> ToOrderedEnumerable(IQueryable source)
        {
            // Closes the generic method over the runtime element type. The constraint T : class,
            // IEntity<int> means MakeGenericMethod throws ArgumentException for an element type
            // that does not meet it.
            return (IEnumerable<IEntity<int>>)_toOrderedMethod.MakeGenericMethod(source.ElementType).Invoke(null, new object[] { source });
        }

        protected virtual void RenderDropDown(TextWriter writer, IVariableDeclaration variable, int count)
        {
            IQueryable queryable = Repository.Of(variable.Type);
            // Permanent entities are limited to active ones through a Dynamic LINQ predicate
            // string.
            if (typeof(IPermanent).IsAssignableFrom(variable.Type))
                queryable = queryable.Where("IsActive");
            IEnumerable<IEntity<int>> items = ToOrderedEnumerable(queryable);
            writer.Write("<select id=\"report-field-{0}\" name=\"Values[{0}].Value\">", count - 1);
            foreach (IEntity<int> item in items)
                writer.Write("<option value=\"{0}\">{1}</option>", item.Id, System.Web.HttpUtility.HtmlEncode(Convert.ToString(item)));
            writer.Write("</select>");
            writer.Write("<script type=\"text/javascript\">");
            writer.Write("$(function () {");
            writer.Write("$('#report-field-{0}').combobox()", count - 1);
            writer.Write("})");
            writer.Write("</script>");
        }

        protected virtual void RenderCheckBoxList(TextWriter writer, IVariableDeclaration variable, Type type, int count)
        {
            IQueryable queryable = Repository.Of(type);
            if (typeof(IPermanent).IsAssignableFrom(type))
                queryable = queryable.Where("IsActive");
            var items = ToOrderedEnumerable(queryable).ToList();
            int index = 0;
            writer.Write("<table class=\"form-table\" id=\"report-field-{0}\">", count - 1);
            foreach (IEntity<int> item in items)
            {
                string style = "";
                // Three items get the styles "first", "", "last". A single item gets "first last",
                // and in that case index is never incremented.
                if (items.Count == 1)
                    style = "first last";
                else if ((++index) == 1)
                    style = "first";
                else if (index >= items.Count)
                    style = "last";
                // Every checkbox shares the name Values[n].Value, so each ticked entity Id posts
                // under the same key.
                writer.Write("<tr class=\"{2}\"><td style=\"width: 1px\" class=\"checkbox\"><input type=\"checkbox\" id=\"report-field-{0}\" name=\"Values[{0}].Value\" value=\"{1}\" /></td><td><label for=\"report-field-{0}\">{3}</label></td></tr>", count - 1, item.Id, style, System.Web.HttpUtility.HtmlEncode(Convert.ToString(item)));
            }
            writer.Write("</table>");
        }

        protected void RenderEntitySingle(TextWriter writer, IVariableDeclaration variable, int count)
        {
            writer.Write("<tr class=\"{0}\"><th style=\"white-space:normal; width: 300px;\">", _rowClass);
            RenderLabel(writer, variable, count);
            writer.Write("</th><td>");
            RenderHidden(writer, variable, count);
            RenderDropDown(writer, variable, count);
            writer.Write("</td></tr>");
        }

        protected void RenderEntityMultiple(TextWriter writer, IVariableDeclaration variable, Type type, int count)
        {
            writer.Write("<tr class=\"{0}\"><th style=\"white-space:normal; width: 300px; vertical-align: top;\">", _rowClass);
            RenderLabel(writer, variable, count);
            writer.Write("</th><td>");
            RenderHidden(writer, variable, count);
            RenderCheckBoxList(writer, variable, type, count);
            writer.Write("</td></tr>");
        }

        /// <summary>
        /// Отображает модель в html-документ
        /// </summary>
        public void Render<TModel>(HtmlHelper<TModel> html)
        {
            TextWriter writer = html.ViewContext.Writer;
            int totalCount = _interpreter._dom.Variables.Count;
            int count = 0;
            writer.Write("<table class=\"form-table\">");
            // A read unit of work spans all rendering and is disposed in the finally block, even
            // if a renderer throws.
            IUnitOfWork unitOfWork = null;
            if (_unitOfWork != null)
                unitOfWork = _unitOfWork.CreateRead();
            try
            {
                foreach (var variable in _interpreter._dom.Variables)
                {
                    count++;
                    // Uses the same first/last rule as RenderCheckBoxList, except that middle rows
                    // get null.
                    if (totalCount == 1)
                        _rowClass = "first last";
                    else if (count == 1)
                        _rowClass = "first";
                    else if (count >= totalCount)
                        _rowClass = "last";
                    else
                        _rowClass = null;
                    // Courses and course collections are tested before the general IEntity check,
                    // so they get the tree catalogue instead of a drop-down. A variable matching
                    // no branch writes no row but still advances count.
                    if (typeof(Course).Equals(variable.Type) || typeof(ICollection<Course>).Equals(variable.Type))
                        RenderMaterial(html, variable, count);
                    else if (typeof(int).Equals(variable.Type) || typeof(double).Equals(variable.Type) || typeof(string).Equals(variable.Type))
                        RenderPrimitive(writer, variable, count);
                    else if (typeof(DateTime).Equals(variable.Type))
                        RenderDateTime(writer, variable, count);
                    else if (typeof(IEntity).IsAssignableFrom(variable.Type))
                        RenderEntitySingle(writer, variable, count);
                    else if (variable.Type.IsGenericType)
                    {
                        Type genericType = variable.Type.GetGenericTypeDefinition();
                        // SingleOrDefault takes the single type argument and throws for generic
                        // types with more than one.
                        Type parameter = variable.Type.GetGenericArguments().SingleOrDefault();
                        if (typeof(ICollection<>).IsAssignableFrom(genericType) && typeof(IEntity).IsAssignableFrom(parameter))
                        {
                            RenderEntityMultiple(writer, variable, parameter, count);
                        }
                    }
                }
            }
            finally
            {
                if (unitOfWork != null)
                    unitOfWork.Dispose();
            }
            writer.Write("</table>");
        }
    }
}
