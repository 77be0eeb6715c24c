/*
 * HTML helpers for enum-typed model properties. Display names come from each enum field's
 * DisplayAttribute, localised through its resource type when one is set, and otherwise the field
 * name is used. DropDownListFor posts the member name as each option value. RadioButtonListFor
 * builds its own markup that posts the integer value, taking the input name from the lambda's text
 * through GetInputName.
 */
extern alias webpages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Core.Mvc
{
	public static class HtmlExtensions
	{
		private static Dictionary<string, string> GetDisplayNames<TEnum>()
		{
			Type enumeration = typeof(TEnum);

			if (!enumeration.IsEnum)
				throw new ArgumentException("Type must be Enum", "TEnum");

			// GetFields also returns the instance field that holds the underlying value; filtering
			// on the enum's own type keeps only the named members.
			return enumeration.GetFields().
				Where(f => f.FieldType.Equals(enumeration)).
				ToDictionary(k => k.Name, v => EnumValueName(enumeration, v));
		}

		private static string EnumValueName(Type enumType, FieldInfo member)
		{
			DisplayAttribute attr = member.GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false).OfType<DisplayAttribute>().SingleOrDefault();
				if (attr == null)
					return member.Name;
				// With a resource type set, the localised name is returned as is. Otherwise a
				// DisplayAttribute without a Name falls back to the field name.
				if (attr.ResourceType != null)
					return attr.GetName();
				return attr.GetName() ?? member.Name;
		}

		public static string EnumValueDisplayName<TEnum>(TEnum value)
		{
			string name = Enum.GetName(typeof(TEnum), value);
			// Enum.GetName returns null for a value that matches no single member, such as a
			// combination of flags, and then this method returns null too.
			if (name == null)
				return null;
			FieldInfo member = typeof(TEnum).GetField(name);
			return EnumValueName(typeof(TEnum), member);
		}

		public static string EnumValueDisplayName(object value)
		{
			Type enumeration = value.GetType();
			string name = Enum.GetName(enumeration, value);
			if (name == null)
				return null;
			FieldInfo member = enumeration.GetField(name);
			return EnumValueName(enumeration, member);
		}

		public static MvcHtmlString EnumValueDisplayName<TModel, TEnum>(this HtmlHelper<TModel> html, TEnum value)
		{
			return new MvcHtmlString(EnumValueDisplayName(value));
		}

		public static MvcHtmlString DropDownListFor<TModel, TEnum>(this HtmlHelper<TModel> html,
		Expression<Func<TModel, TEnum>> expression)
		{
			return DropDownListFor(html, expression, new Dictionary<string, object>(0));
		}

		public static MvcHtmlString DropDownListFor<TModel, TEnum>(this HtmlHelper<TModel> html,
		Expression<Func<TModel, TEnum>> expression, IDictionary<string, object> htmlAttributes)
		{
			Dictionary<string, string> enumValues = GetDisplayNames<TEnum>();

			// The dictionary binds as key/value pairs: option values are member names and option
			// texts are display names.
			SelectList list = new SelectList((IEnumerable)enumValues, "Key", "Value");

			return html.DropDownListFor(expression, list, htmlAttributes);
		}

		public static string RadioButtonListFor<TModel, TEnum>(this HtmlHelper<TModel> html,
			Expression<Func<TModel, TEnum>> expression)
		{
			return RadioButtonListFor(html, expression, null);
		}

		public static string RadioButtonListFor<TModel, TEnum>(this HtmlHelper<TModel> html,
			Expression<Func<TModel, TEnum>> expression, IDictionary<string, object> htmlAttributes)
		{
			Type enumeration = typeof(TEnum);
			if (!enumeration.IsEnum)
				throw new ArgumentException("Type must be Enum", "TEnum");

			var func = expression.Compile();
			// The compiled lambda reads the current value from ViewData.Model. The matching radio
			// button is then marked checked by comparing member names.
			var enumValue = func.Invoke(html.ViewData.Model);



			string inputName = GetInputName<TModel, TEnum>(expression);
			TagBuilder outerDiv = new TagBuilder("div");
			outerDiv.MergeAttribute("id", inputName);
			outerDiv.MergeAttribute("class", "radio-group");

			foreach (object enumVal in Enum.GetValues(enumeration))
			{
				FieldInfo member = typeof(TEnum).GetField(enumVal.ToString());
				string id = inputName;

				// Each option's value is the member cast to int, so the form posts numbers such as
				// "2", not names.
				string tag = RadioButton(id, new SelectListItem { Selected = enumVal.ToString() == enumValue.ToString(), Text = EnumValueName(enumeration,member), Value = ((int)enumVal).ToString() },
					htmlAttributes);
				outerDiv.InnerHtml += tag;
			}
			return outerDiv.ToString();
		}

		static string RadioButton(string name, SelectListItem listItem, IDictionary<string, object> htmlAttributes)
		{
			StringBuilder id = new StringBuilder();
			// The input id joins the group name and the value: name "Status" and value "2" give
			// "Status_2", which the label's for attribute also uses.
			id.Append(name).Append("_").Append(listItem.Value);

			TagBuilder outerDiv = new TagBuilder("div");
			outerDiv.MergeAttribute("class", "radio");

			TagBuilder inputTag = new TagBuilder("input");
			if (listItem.Selected)
				inputTag.MergeAttribute("checked", "checked");

			inputTag.MergeAttribute("type", "radio");
			inputTag.MergeAttribute("value", listItem.Value);
			inputTag.MergeAttribute("id", id.ToString());
			inputTag.MergeAttribute("name", name);
			// MergeAttributes does not replace attributes already set, so type, value, id and name
			// above take precedence over htmlAttributes. The same attributes are also copied onto
			// the label.
			inputTag.MergeAttributes(htmlAttributes);

			StringBuilder sb = new StringBuilder();
			sb.Append(inputTag.ToString(TagRenderMode.SelfClosing));
			sb.Append(RadioButtonLabel(id.ToString(), listItem.Text, htmlAttributes));

			outerDiv.InnerHtml += sb;

			return outerDiv.ToString();
		}



		static string RadioButtonLabel(string inputId, string displayText, IDictionary<string, object> htmlAttributes)
		{
			TagBuilder tag = new TagBuilder("label");
			tag.MergeAttribute("for", inputId);
			tag.MergeAttributes(htmlAttributes);
			tag.InnerHtml = displayText;
			return tag.ToString(TagRenderMode.Normal);
		}

		public static string GetInputName<TModel, TProperty>(Expression<Func<TModel, TProperty>> expression)
		{
			if (expression.Body.NodeType == ExpressionType.Call)
			{
				MethodCallExpression methodCallExpression = (MethodCallExpression)expression.Body;
				string name = GetInputName(methodCallExpression);
				// For a call such as m.Items.get_Item(0), the name comes from the innermost call
				// target, "m.Items". Cutting the parameter name and the dot then gives "Items".
				return name.Substring(expression.Parameters[0].Name.Length + 1);
			}
			// A member access prints as "m.Address.City"; cutting the 1-character parameter name
			// plus the dot leaves "Address.City".
			return expression.Body.ToString().Substring(expression.Parameters[0].Name.Length + 1);
		}

		private static string GetInputName(MethodCallExpression expression)
		{
			// Retrieve the nested method name 
			MethodCallExpression methodCallExpression = expression.Object as MethodCallExpression;
			if (methodCallExpression != null)
			{
				return GetInputName(methodCallExpression);
			}

			return expression.Object.ToString();
		}
	}


}
