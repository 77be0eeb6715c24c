/*
 * Defines three validation attributes for MVC models. Each pairs a server-side IsValid check with
 * a client rule whose ValidationType names the client-side adapter. One checks that a value parses
 * as a date and time, one checks for a non-empty collection, and one applies a regular expression
 * to a value of any type after converting it to a string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.Core.ComponentModel
{
    /// <summary>
    /// Validates whether input value represents a datetime value.
    /// </summary>
    /// <example>"2012/21/10", "2012-21-10", "Sun, 11 Jun 2012 09:15:56 GMT" </example>
    public class IsDateTimeAttribute : ValidationAttribute, IClientValidatable
    {
        #region Override

        public override bool IsValid(object value)
        {
            DateTime result;
            // Convert.ToString turns null into an empty string, which TryParse rejects, so null
            // fails. Parsing follows the current culture's date formats.
            string key = System.Convert.ToString(value);
            return DateTime.TryParse(key, out result);
        }

        #endregion
        #region IClientValidatable Members

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            var rule = new ModelClientValidationRule
            {
                ValidationType = "isdatetime",
                ErrorMessage = FormatErrorMessage(metadata.DisplayName)
            };
            yield return rule;
        }

        #endregion
    }

    /// <summary>
    /// Validates whether one or more items are selected.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class AtLeastOneAttribute : ValidationAttribute, IClientValidatable
    {
        #region Override

        public override bool IsValid(object value)
        {
            // A value that is not enumerable fails, and so does null. A string counts as
            // enumerable, so any non-empty string passes.
            IEnumerable enumerable = value as IEnumerable;
            if (enumerable == null) return false;
            // Only the first MoveNext is needed: an empty sequence gives false, and one or more
            // items give true.
            return (enumerable.GetEnumerator().MoveNext());
        }

        #endregion
        #region IClientValidatable Members

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            // The raw ErrorMessage is sent without the display-name formatting that the other two
            // attributes apply.
            yield return new ModelClientValidationRule
            {
                ErrorMessage = this.ErrorMessage,
                ValidationType = "atleastone"
            };
        }

        #endregion
    }

    /// <summary>
    /// Validates whether the input value matches a specified regular expression.
    /// </summary>
    public class AnyTypeRegExAttribute : RegularExpressionAttribute, IClientValidatable
    {
        #region Ctor

        public AnyTypeRegExAttribute(string pattern)
            : base(pattern)
        {
        }

        #endregion
        #region Override

        public override bool IsValid(object value)
        {
            // The check receives a string, and null becomes an empty string, which the base
            // regular-expression check accepts. The pattern must match the whole text: with
            // pattern \d+, the value 42 gives "42" and passes, while "42a" fails.
            return base.IsValid(System.Convert.ToString(value));
        }

        #endregion
        #region IClientValidatable Members

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            var rule = new ModelClientValidationRule
            {
                ValidationType = "regex",
                ErrorMessage = this.FormatErrorMessage(metadata.GetDisplayName())
            };
            // The pattern is passed under the 'pattern' key for the client 'regex' adapter to
            // read.
            rule.ValidationParameters["pattern"] = Pattern;
            yield return rule;
        }

        #endregion
    }
}
