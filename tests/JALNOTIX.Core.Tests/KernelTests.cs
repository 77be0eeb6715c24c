using System;
using System.Xml.Linq;
using JALNOTIX.Core.Initialization;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    public class KernelTests
    {
        public KernelTests()
        {
            Installation.Ensure();
        }

        private static IModuleKernel CreateKernel()
        {
            return new PModuleKernelFactory().CreateKernel(typeof(KernelTests).Assembly);
        }

        [Fact]
        public void ManifestBindings_ResolveByInterfaceByGroupAndByName_WithBehaviorAndPropertyBinding()
        {
            var kernel = CreateKernel();

            var clock = kernel.Resolver.Resolve(typeof(IClock));
            Assert.IsType<FixedClock>(clock);
            Assert.Same(clock, kernel.Resolver.Resolve(typeof(IClock)));

            var greeter = (Greeter)kernel.Resolver.Resolve(typeof(object), "greeter");
            Assert.NotSame(greeter, kernel.Resolver.Resolve(typeof(object), "GREETER"));
            Assert.IsType<FixedClock>(greeter.Clock);
            Assert.NotSame(clock, greeter.Clock);

            // An interface group binds each I{1}Store of the module to its {1}Store.
            Assert.IsType<NoteStore>(kernel.Resolver.Resolve(typeof(INoteStore)));

            Assert.Null(kernel.Resolver.Resolve(typeof(IDisposable)));
        }

        [Fact]
        public void BindingsMadeInCode_AreResolvedThroughTheSameKernel()
        {
            var kernel = CreateKernel();
            var greeter = new Greeter();
            kernel.Binder.Bind(typeof(Greeter), new LambdaBinding<Greeter>(() => greeter), Behavior.Default, ActivationMoment.Demand);

            Assert.Same(greeter, kernel.Resolver.Resolve(typeof(Greeter)));
            Assert.Throws<ArgumentException>(() => kernel.Binder.Bind("", new TypeBinding(typeof(Greeter))));
        }

        [Fact]
        public void ManifestNamingATypeThatDoesNotExist_FailsToLoad()
        {
            var manifest = XDocument.Parse("<module><bind bindingName=\"x\" set=\"JALNOTIX.Core.Tests.NoSuchType\" /></module>");
            Assert.Throws<TypeLoadException>(() => new Initilalizer(new ManifestOf(manifest), new StandaloneAssemblySeeker(typeof(KernelTests).Assembly)));
        }

        private class ManifestOf : IManifestProvider
        {
            private readonly XDocument _manifest;
            public ManifestOf(XDocument manifest) { _manifest = manifest; }
            public bool HasManifest { get { return true; } }
            public XDocument GetManifest() { return _manifest; }
        }
    }
}
