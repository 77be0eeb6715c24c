using System.Runtime.CompilerServices;

// The platform's internals (module loading, the executing module) are used by the program's main
// assembly, by the managed launcher and by the tests.
[assembly: InternalsVisibleTo("Calvanex")]
[assembly: InternalsVisibleTo("runner")]
[assembly: InternalsVisibleTo("JALNOTIX.Core.Tests")]
