using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core {
    /// <summary>
    /// DLR/Expando extensions
    /// </summary>
    internal static class ObjectExtensions {
        [DebuggerHidden]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static dynamic AsDynamic(this object o) {
            return AsDynamic(o, false);
        }

        /// <summary>
        /// Provides the ability to expose ANY object as a dynamic one, also provides possibility to access non-public members.
        /// </summary>
        [DebuggerHidden]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        internal static dynamic AsDynamic(this object o, bool expose) {
            if(!expose)
                return o;
            return new ExposedObject(o);
        }

        /// <summary>
        /// Object's member invocation container.
        /// </summary>
        private class ExposedObject : DynamicObject {
            
            object RealObject;

            public ExposedObject(object obj) {
                RealObject = obj;
            }

            /// <summary>
            /// This must be overriden to provide accessors from any type of the object itself,
            ///  as any object in CLR contains a certain amount of the public methods
            /// </summary>
            /// <param name="binder">
            /// The <see cref="InvokeMemberBinder"/> that represents the Dynamic Language Runtime (DLR) 
            /// binding for the dynamic operation.
            /// </param>
            /// <param name="args">Method call arguments converted into the array.</param>
            /// <param name="result">Call result (if any) in an object.</param>
            /// <returns></returns>
            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
                Type underlyingType = RealObject.GetType();

                MethodInfo realMethod;
                try {
                    realMethod = underlyingType.GetMethod(binder.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                } catch(AmbiguousMatchException) {
                    realMethod = null;
                }

                if(realMethod == null) {
                    result = null;
                    return false;
                }

                result = realMethod.Invoke(RealObject, args);
                return true;
            }
        }
    }
}
