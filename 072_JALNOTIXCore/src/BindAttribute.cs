/*
 * An assembly-level attribute that describes one binding: a lookup key plus either a fixed value
 * or a type to construct. GetKey chooses the key, CanResolve matches it against a requested
 * context and key, and Resolve produces the instance.
 */
using System;

namespace JALNOTIX.Core
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class BindAttribute : Attribute
    {
        public BindAttribute()
        {
        }

        public BindAttribute(string bindingName)
        {
            BindingName = (bindingName);
        }

        public string BindingName { get; set; }

        public string PropertyName { get; set; }

        public Type SourceType { get; set; }

        public Type TargetType { get; set; }

        public Type Context { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Key precedence is a property of Context named PropertyName, then BindingName, then
        /// SourceType; the result is null when none is set.
        /// </summary>
        public virtual object GetKey()
        {
            if (Context != null && string.IsNullOrEmpty(PropertyName) == false)
            {
                return Context.GetProperty(PropertyName);
            }

            if (BindingName != null)
            {
                return BindingName;
            }

            if (SourceType != null)
            {
                return SourceType;
            }

            return null;
        }

        public virtual bool CanResolve(Type context, object key)
        {
            if (key == null)
            {
                return false;
            }

            var selfKey = GetKey();

            if (selfKey == null)
            {
                return false;
            }

            // Context is compared by reference, so a null context matches only a binding with no
            // Context.
            return Context == context && selfKey.Equals(key);
        }

        public virtual object Resolve(object[] activationArgs)
        {
            if (Value != null)
            {
                return Value;
            }

            if (TargetType == null)
            {
                return null;
            }

            // Value wins over TargetType, and activationArgs must fit one of TargetType's
            // constructors.
            return Activator.CreateInstance(TargetType, activationArgs);
        }
    }
}
