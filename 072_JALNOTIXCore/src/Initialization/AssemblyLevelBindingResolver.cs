/*
 * Resolves values from Bind attributes declared on an assembly. Each assembly's attributes are
 * read once and cached in reversed order. A lookup walks that list and takes the first attribute
 * whose CanResolve accepts the context type plus a key, which is a PropertyInfo, a Type or a
 * binding name. When no attribute matches, callers fall back to a supplied default factory or, for
 * value types, a default instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
    public static class AssemblyLevelBindingResolver
    {
        /// <summary>
        /// Cache keyed by assembly, filled on first lookup and never cleared.
        /// </summary>
        private static readonly IDictionary<Assembly, IList<BindAttribute>> _bindings;
        static AssemblyLevelBindingResolver()
        {
            _bindings = new Dictionary<Assembly, IList<BindAttribute>>();
        }

        private static object GetObject(Assembly assembly, System.Type context, object key, object[] activationArgs)
        {
            IList<BindAttribute> attrs;
            // Reflection over the attributes runs only on the first lookup for an assembly; later
            // calls reuse the cached list.
            if (!_bindings.TryGetValue(assembly, out attrs))
            {
                attrs =
                    assembly
                        .GetCustomAttributes(typeof(BindAttribute), true)
                        .Cast<BindAttribute>()
                        .Reverse()
                        .ToList();

                _bindings.Add(assembly, attrs);
            }

            foreach (BindAttribute attr in attrs)
            {
                // The first attribute that can resolve wins, and later matches are ignored.
                if (attr.CanResolve(context, key))
                {
                    return (attr.Resolve(activationArgs));
                }
            }

            // Null means no binding; the public methods then apply their defaults.
            return (null);
        }

        /// <summary>
        /// Resolves a value for the property picked by the lambda, such as c =&gt; c.Logger, and
        /// assigns it on context.
        /// </summary>
        public static void ResolveFor<TContext>(
            this Assembly assembly,
            TContext context,
            Expression<Func<TContext, object>> property,
            Func<object> defaultValue = null,
            params object[] activationArgs)
        {
            // A value-type property boxed to object appears as a Convert node wrapping the member
            // access, so it is unwrapped first.
            UnaryExpression exp = (property.Body as UnaryExpression);

            MemberExpression memberExp =
                (exp != null
                    ? (exp.Operand as MemberExpression)
                    : (property.Body as MemberExpression));

            if (memberExp == null)
            {
                throw new ArgumentException("Invalid expression");
            }

            // Fields are rejected as well; only a property can be the lookup key and the target of
            // the assignment.
            PropertyInfo propInfo = (memberExp.Member as PropertyInfo);
            if (propInfo == null)
            {
                throw new ArgumentException("Invalid expression");
            }

            object value = GetObject(assembly, typeof(TContext), propInfo, activationArgs);
            if (value == null)
            {
                if (defaultValue != null)
                {
                    value = defaultValue();
                }
                else if (propInfo.PropertyType.IsValueType)
                {
                    value = Activator.CreateInstance(propInfo.PropertyType);
                }
            }

            // The property is assigned even when the value stays null.
            propInfo.SetValue(context, value, null);
        }

        public static object Resolve(this Assembly assembly,
            System.Type context,
            System.Type sourceType,
            Func<object> defaultValue = null,
            params object[] activationArgs)
        {
            // The Type itself serves as the lookup key, so attributes match on the requested
            // source type.
            object value = GetObject(assembly, context, sourceType, activationArgs);
            if (value == null)
            {
                if (defaultValue != null)
                {
                    value = defaultValue();
                }
                else if (sourceType.IsValueType)
                {
                    value = Activator.CreateInstance(sourceType);
                }
            }

            return value;
        }

        public static object Resolve(this Assembly assembly,
            System.Type context,
            string bindingName,
            Func<object> defaultValue = null,
            params object[] activationArgs)
        {
            object value = GetObject(assembly, context, bindingName, activationArgs);
            // A name carries no type, so there is no value-type fallback here; the result can stay
            // null.
            if (value == null
                && defaultValue != null)
            {
                value = defaultValue();
            }

            return value;
        }


        public static object ResolveFor<TContext>(this Assembly assembly,
            System.Type sourceType,
            Func<object> defaultValue = null,
            params object[] activationArgs)
        {
            // TContext only supplies the context type; this is the Type-keyed Resolve.
            return (Resolve(assembly, typeof(TContext), sourceType, defaultValue, activationArgs));
        }

        public static object ResolveFor<TContext>(this Assembly assembly,
            string bindingName,
            Func<object> defaultValue = null,
            params object[] activationArgs)
        {
            return (Resolve(assembly, typeof(TContext), bindingName, defaultValue, activationArgs));
        }
    }
}
