namespace Calvanex.Core.ComponentModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Web.Mvc;

    /// <summary>
    /// Specifies the dynamic range constraints of data field value.
    /// </summary>
    public class DynamicRangeAttribute : ValidationAttribute, IClientValidatable
    {
        private Type _valueContainerMin;
        private string _propertyExpressionMin;
        private Type _valueContainerMax;
        private string _propertyExpressionMax;
        private double? _minValue;
        private double? _maxValue;

        /// <summary>
        /// Initializes a new instance of <see cref="DynamicRangeAttribute"/> class.
        /// </summary>
        /// <param name="valueContainerMin">The lower bound value container type.</param>
        /// <param name="propertyExpressionMin">The lower bound value container property expression.</param>
        /// <param name="maxValue">The upper bound value.</param>
        public DynamicRangeAttribute(Type valueContainerMin, string propertyExpressionMin, double maxValue)
        {
            _valueContainerMin = valueContainerMin;
            _propertyExpressionMin = propertyExpressionMin;
            _maxValue = maxValue;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DynamicRangeAttribute"/> class.
        /// </summary>
        /// <param name="minValue">The lower bound value.</param>
        /// <param name="valueContainerMax">The upper bound value container type.</param>
        /// <param name="propertyExpressionMax">The upper bound value container property expression.</param>
        public DynamicRangeAttribute(double minValue, Type valueContainerMax, string propertyExpressionMax)
        {
            _valueContainerMax = valueContainerMax;
            _propertyExpressionMax = propertyExpressionMax;
            _minValue = minValue;
        }

        private double GetBound(bool isMin)
        {
            var propertyExpression = isMin ? _propertyExpressionMin : _propertyExpressionMax;
            var valuesContainer = isMin ? _valueContainerMin : _valueContainerMax;

            var valueHandles = propertyExpression.Replace(" ", "").Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            var valuePropertyInfo = valuesContainer.GetProperty(valueHandles[0], System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
            if (valuePropertyInfo == null) throw new InvalidOperationException(string.Format("Property {0} not found in {1}", valueHandles[0], valuesContainer));
            var value = valuePropertyInfo.GetValue(null, null);

            foreach (var valueHandle in valueHandles.Skip(1))
            {
                var valueContainerType = value.GetType();
                valuePropertyInfo = valueContainerType.GetProperty(valueHandle, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.FlattenHierarchy);
                if (valuePropertyInfo == null) throw new InvalidOperationException(string.Format("Property {0} not found in {1}", valueHandle, valueContainerType));
                value = valuePropertyInfo.GetValue(value, null);
            }

            return Convert.ToDouble(value);
        }

        private double GetMin()
        {
            return _minValue.HasValue ? _minValue.Value : GetBound(true);
        }

        private double GetMax()
        {
            return _maxValue.HasValue ? _maxValue.Value : GetBound(false);
        }

        /// <summary>
        /// Determines whether a specified object is valid. 
        /// </summary>
        /// <returns>true if the specified object is valid; otherwise, false.</returns>
        /// <param name="value">The object to validate.</param>
        public override bool IsValid(object value)
        {
            double dValue;
            if (double.TryParse(Convert.ToString(value).Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out dValue) == false)
                return false;

            return dValue >= GetMin() && dValue <= GetMax();
        }

        public IEnumerable<ModelClientValidationRule> GetClientValidationRules(ModelMetadata metadata, ControllerContext context)
        {
            var rule = new ModelClientValidationRule
            {
                ErrorMessage = FormatErrorMessage(metadata.GetDisplayName()),
                ValidationType = "range"
            };

            rule.ValidationParameters["min"] = GetMin();
            rule.ValidationParameters["max"] = GetMax();

            yield return rule;
        }
    }
}
