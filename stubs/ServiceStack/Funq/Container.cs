// Stand-in for the Funq container of ServiceStack v3, written for this back end from its callers
// (017 converters, the /api/ host): Register an instance, RegisterAs a type built on first use with
// its constructor arguments resolved from the container, Resolve.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Funq
{
    public sealed class Container : IDisposable
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        private readonly List<IDisposable> _owned = new List<IDisposable>();
        private readonly object _sync = new object();

        /// <summary>Registers a ready-made instance under its static type.</summary>
        public void Register<TService>(TService instance)
        {
            lock (_sync) _factories[typeof(TService)] = () => instance;
        }

        /// <summary>
        /// Registers TImpl for TService: one instance per container, created on the first Resolve,
        /// its constructor arguments resolved from this container.
        /// </summary>
        public void RegisterAs<TImpl, TService>() where TImpl : TService
        {
            object created = null;
            bool done = false;
            Func<object> factory = () =>
            {
                lock (_sync)
                {
                    if (!done)
                    {
                        created = CreateAutoWired(typeof(TImpl), true);
                        done = true;
                    }
                    return created;
                }
            };
            lock (_sync) _factories[typeof(TService)] = factory;
        }

        public TService Resolve<TService>()
        {
            return (TService)Resolve(typeof(TService));
        }

        internal object Resolve(Type serviceType)
        {
            Func<object> factory;
            lock (_sync) _factories.TryGetValue(serviceType, out factory);
            if (factory == null)
                throw new ResolutionException(serviceType);
            return factory();
        }

        /// <summary>
        /// Creates a type through its public constructor with the most parameters, each resolved
        /// from this container. When owned, a disposable instance is disposed with the container.
        /// </summary>
        internal object CreateAutoWired(Type type, bool owned)
        {
            ConstructorInfo ctor = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (ctor == null)
                throw new ResolutionException(type);
            object[] args = ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
            object instance = ctor.Invoke(args);
            var disposable = instance as IDisposable;
            if (owned && disposable != null)
                lock (_sync) _owned.Add(disposable);
            return instance;
        }

        public void Dispose()
        {
            List<IDisposable> owned;
            lock (_sync)
            {
                owned = new List<IDisposable>(_owned);
                _owned.Clear();
            }
            foreach (var d in owned)
                d.Dispose();
        }
    }

    public class ResolutionException : Exception
    {
        public ResolutionException(Type missingServiceType)
            : base("Required dependency of type " + missingServiceType.FullName + " could not be resolved.")
        {
        }
    }
}
