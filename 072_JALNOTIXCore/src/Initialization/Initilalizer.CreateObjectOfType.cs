/*
 * Builds a registry of activators keyed by a Type or by a lower-cased binding name. Construction
 * fixes the seeker and activator factory. An optional XML manifest can then swap the seeker,
 * activator factory and root binding, and passes each top-level element to a binding handler. Bind
 * stores an activator from the activator factory and, for non-demand moments, schedules one
 * activation through LifeCycleMonitor; Resolve finds the activator by the same key rule and
 * activates it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace JALNOTIX.Core.Initialization {
    /// <summary>
    /// <para xml:lang="en">Represents the initializator</para>
    /// <para xml:lang="ru">Представляет инициализатор</para>
    /// </summary>
    public class Initilalizer : MarshalByRefObject, IInitializer, IBindingBuilder {
        /// <summary>
        /// A null activator factory is replaced by DefaultActivatorFactory in the chained
        /// constructor.
        /// </summary>
        public Initilalizer(ISeeker assemblies) : this((IActivatorFactory)null, assemblies) { }

        public Initilalizer(IActivatorFactory activatorFactory, ISeeker assemblies) {
            if(assemblies == null)
                throw new ArgumentNullException("assemblies");
            _rootBinding = new RootBinding();
            _activatorFactory = activatorFactory ?? new DefaultActivatorFactory();
            _seeker = assemblies;
            _handlers = new Dictionary<object, Action<LifeCycleMoment>>();
        }

        /// <summary>
        /// The chained constructor runs first, so the manifest is parsed against the default
        /// activator factory and the given seeker; without a manifest the result matches the
        /// two-argument constructor.
        /// </summary>
        public Initilalizer(IManifestProvider provider, ISeeker assemblies) : this((IActivatorFactory)null, assemblies) {
            if(provider == null)
                throw new ArgumentNullException("provider");
            if(provider.HasManifest)
                Parse(provider.GetManifest());
        }

        /// <summary>
        /// Copies only the root binding and seeker references, so bindings made through either
        /// instance land in the same root binding object.
        /// </summary>
        internal Initilalizer(Initilalizer initializer) {
            _rootBinding = initializer._rootBinding;
            _seeker = initializer._seeker;
        }

        #region  CreateObjectOfType

        /// <summary>
        /// A missing or empty attribute on the root element takes the fallback from def; otherwise
        /// the seeker instantiates the named type. A null fallback or an instance not assignable to
        /// T ends in TypeLoadException naming T.
        /// </summary>
        private T CreateFromAttributeValue<T>(XDocument doc, string name, Func<T> def) where T : class {
            var attribute = doc.Root.Attribute(XName.Get(name));
            var result = (attribute == null || string.IsNullOrEmpty(attribute.Value) ? def() : _seeker.CreateInstance(attribute.Value)) as T;
            if(result == null)
                throw new TypeLoadException(typeof(T).FullName);
            return result;
        }

        private void Parse(XDocument doc) {

            // Порядок важен: _seeker.AssemblyResolver устанавливается в созданный на конфигурации
            var seekerFactory = this.CreateFromAttributeValue<ISeekerFactory>(doc, "seekerFactory", () => new DefaultSeekerFactory());
            // The replacement seeker inherits the old seeker's assembly resolver, and the binding
            // handler factory below is built from this replacement.
            _seeker = seekerFactory.CreateAssemblySeeker(doc, _seeker.AssemblyResolver);
            // Without the attribute the current activator factory is kept; it must be settled
            // before the binding handler factory is built from it.
            _activatorFactory = this.CreateFromAttributeValue(doc, "activatorFactory", () => _activatorFactory);
            var bindingHandlerFactory = this.CreateFromAttributeValue<IBindingHandlerFactoryFactory>(doc, "bindingHandlerFactoryFactory", () => new DefaultBindingHandlerFactoryFactory())
                .CreateBindingHandlerFactory(_activatorFactory, _seeker);
            if(bindingHandlerFactory == null)
                throw new InvalidOperationException("IBindingFactoryFactory.CreateBindingFactory shouldn't return null");
            // The root binding is chosen before any element is handled, so every manifest binding
            // lands in the configured one.
            _rootBinding = this.CreateFromAttributeValue(doc, "rootBinding", () => _rootBinding);

            // Elements for which the factory returns no handler are skipped.
            foreach(var element in doc.Root.Elements()) {
                var handler = bindingHandlerFactory.GetTopLevelBindingHandler(element);
                if(handler != null)
                    handler.Handle(element, _rootBinding);
            }
        }
        #endregion

        #region  IInitilalizer Members
        public Type SeekType(string typeName) {
            return _seeker.SeekType(typeName);
        }
        public object Resolve(Type type) {
            return Resolve(type, null);
        }
        public object Resolve(Type t, string bindingName) {
            // A non-empty name wins over the type and is lower-cased as in Bind, so Resolve(t,
            // "Main") and Bind("MAIN", ...) share the key "main".
            var key = string.IsNullOrEmpty(bindingName) ? (object)t : bindingName.ToLower();
            var activator = _rootBinding.GetActivator(key);
            // Returns null when nothing is bound under the key.
            return activator == null ? null : activator.Activate();
        }

        public virtual IActivatorFactory ActivatorFactory {
            get { return _activatorFactory; }
        }

        public virtual IBindingBuilder Bind(object key, IActivatable binding, Behavior behavior, ActivationMoment moment) {
            var activator = _activatorFactory.GetActivator(behavior, binding, moment);
            var bindingKey = key;
            // String keys are lower-cased so names match regardless of case, and an empty name is
            // rejected; other keys, such as Types, are stored unchanged.
            if(key is string) {
                var bindingName = (string)key;
                if(string.IsNullOrEmpty(bindingName))
                    throw new ArgumentException("Binding Name is null or empty");
                bindingKey = bindingName.ToLower();
            }
            _rootBinding.SetTopLevelBinding(bindingKey, activator);
            // Any moment other than Demand also schedules one activation at the matching lifecycle
            // moment.
            if(moment != ActivationMoment.Demand)
                LifeCycleMonitor.AttachSingleEvent((LifeCycleMoment)moment, bindingKey, m => activator.Activate());
            // Returns itself so Bind calls can be chained.
            return this;
        }
        #endregion

        #region IBindingBuilder Members

        private IDictionary<object, Action<LifeCycleMoment>> _handlers;

        #endregion

        #region Private members

        private IRootBinding _rootBinding;
        private IActivatorFactory _activatorFactory;
        private ISeeker _seeker;

        #endregion
    }
}
