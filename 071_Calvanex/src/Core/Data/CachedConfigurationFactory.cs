/*
 * Wraps another NHibernate configuration factory so that its mappings and properties are built
 * once and later reloaded from a file in the module's data folder. If the file did not exist when
 * the object was constructed, the inner factory's configuration gets extra steps. When it is
 * built, these steps export the mapping files and a serialized property dictionary to a temporary
 * folder and compile them as embedded resources into an assembly in a separate AppDomain. They
 * then pass that assembly and the cache path to the external eclc.exe tool. If the file did exist,
 * it is loaded as an assembly, and its properties and mappings are read back.
 */
using FluentNHibernate.Cfg;
using NHibernate.Cfg;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

namespace Calvanex.Core.Data
{
    public class CachedConfigurationFactory : NHibernateConfigurationFactory
    {
        #region Constants

        /// <summary>
        /// Name of the property file in the temporary folder. The same name is used to read it back
        /// as a resource of the cached assembly.
        /// </summary>
        private const string CfgFile = "nhibernate.cfg";

        #endregion
        #region Fields

        private NHibernateConfigurationFactory _factory;
        private string _cachePath;
        /// <summary>
        /// Set only in the constructor, so a cache file written during this instance's lifetime is
        /// used only by a later instance.
        /// </summary>
        private bool _cached;

        #endregion
        #region Ctor

        public CachedConfigurationFactory(NHibernateConfigurationFactory factory)
        {
            _factory = factory;
            // Cache path: the module name plus ".db.ema" in the module's data folder, with the
            // whole path lowercased.
            _cachePath = Path.Combine(PlatformPaths.OfExecutingModule().Data, PContext.ExecutingModule.Context.Name + ".db.ema").ToLower();
            _cached = File.Exists(_cachePath);
        }

        #endregion
        #region Methods

        private FluentConfiguration CreateAndCacheConfig(NHibernateConfigurationCreateContext ctx, IConnectionStringProvider connectionStringProvider)
        {
            FluentConfiguration config = _factory.CreateConfiguration(ctx, connectionStringProvider);
            // A fresh GUID-named folder for each build keeps files from separate builds apart.
            string tempPath = Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);

            // These callbacks run when the configuration is built, not here. Fluent applies the
            // mappings before the exposed alterations, so the exported mapping files are in the
            // folder before the properties are written and the folder is compiled.
            config.Mappings(m => 
                    {
                        m.AutoMappings.ExportTo(tempPath);
                        m.FluentMappings.ExportTo(tempPath);
                    })
                    .ExposeConfiguration(cfg =>
                    {
                        using (FileStream stream = File.Create(Path.Combine(tempPath, CfgFile)))
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, string>));
                            // The properties are copied into a plain Dictionary<string,string>, so
                            // the type given to the serializer is the same on write and on read.
                            serializer.WriteObject(stream, new Dictionary<string, string>(cfg.Properties));
                        }

                        // The compiler runs in its own domain. Unloading that domain before
                        // Directory.Delete releases anything it loaded from the temporary folder.
                        var domain = AppDomain.CreateDomain("CachedConfigurationFactoryDomain");
                        var encrypter = (AssemblyEncrypter)domain.CreateInstanceAndUnwrap(
                            typeof(AssemblyEncrypter).Assembly.FullName, typeof(AssemblyEncrypter).FullName);
                        // If no compiler loads, no assembly results, or eclc.exe is missing,
                        // nothing is written to _cachePath and the next instance builds again.
                        encrypter.CompileAndEncrypt(tempPath, _cachePath);
                        AppDomain.Unload(domain);
                        Directory.Delete(tempPath, true);
                    });
            return config;
        }

        public FluentConfiguration CreateConfiguration(NHibernateConfigurationCreateContext ctx, IConnectionStringProvider connectionStringProvider)
        {
            // In the cached case, properties and mappings come from the cache assembly, and ctx
            // and connectionStringProvider are not used.
            if (_cached)
            {
                global::NHibernate.Cfg.Configuration config = new global::NHibernate.Cfg.Configuration();
                DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, string>));
                Assembly assembly = PModule.LoadEclAssembly(_cachePath);
                using (Stream stream = assembly.GetManifestResourceStream(CfgFile))
                {
                    IDictionary<string, string> prop = serializer.ReadObject(stream) as IDictionary<string, string>;
                    // If the resource does not deserialize to a string dictionary, the
                    // configuration keeps its default properties.
                    if (prop != null) config.SetProperties(prop);
                }
                // AddAssembly picks up the NHibernate mapping files embedded as resources in the
                // cache assembly.
                config.AddAssembly(assembly);
                return Fluently.Configure(config);
            }
            else return CreateAndCacheConfig(ctx, connectionStringProvider);
        }

        #endregion
        #region Inner class - AssemblyEncrypter

        /// <summary>
        /// Created in the separate domain through CreateInstanceAndUnwrap. Deriving from
        /// MarshalByRefObject makes calls on the returned proxy run in that domain.
        /// </summary>
        private class AssemblyEncrypter : MarshalByRefObject
        {
            System.CodeDom.Compiler.ICodeCompiler _compiler;

            public AssemblyEncrypter()
            {
                _compiler = GetCompiler();
            }

            /// <summary>
            /// Loads the compiler by strong name and then by type name. A missing type gives null,
            /// which makes CompileAndEncrypt return without doing anything.
            /// </summary>
            private static System.CodeDom.Compiler.ICodeCompiler GetCompiler()
            {
                Assembly assembly = Assembly.Load("Mvcc.Compilation, Version=1.0.0.0, Culture=neutral, PublicKeyToken=bd83c7d5d855788a");
                if (assembly == null) return null;
                var type = assembly.GetType("Mvcc.CodeCompiler.Compiler");
                if (type == null) return null;
                return (System.CodeDom.Compiler.ICodeCompiler) Activator.CreateInstance(type);
            }

            public void CompileAndEncrypt(string directory, string cachePath)
            {
                if (_compiler == null) return;
                // No references are added. The output is a GUID-named DLL inside the temporary
                // folder, so it is deleted along with that folder.
                System.CodeDom.Compiler.CompilerParameters param = new System.CodeDom.Compiler.CompilerParameters(new string[0],
                    Path.Combine(directory, Guid.NewGuid().ToString() + ".dll"));
                // Every file in the folder, meaning the exported mappings and the property file,
                // becomes an embedded resource. The single empty compile unit adds no code.
                param.EmbeddedResources.AddRange(Directory.GetFiles(directory));
                var compilerResults = _compiler.CompileAssemblyFromDomBatch(param,
                    new[] { new System.CodeDom.CodeCompileUnit() });
                if (compilerResults.CompiledAssembly != null)
                {
                    // The external tool is looked up in the platform root. When it is absent, no
                    // cache file is produced.
                    string eclc = Path.Combine(PlatformPaths.Default.Root, "eclc.exe");
                    if (File.Exists(eclc))
                    {
                        var psi = new System.Diagnostics.ProcessStartInfo();
                        psi.UseShellExecute = false;
                        psi.FileName = eclc;
                        psi.RedirectStandardOutput = true;
                        psi.Arguments = string.Format("/asm \"{0}\" \"{1}\"", compilerResults.CompiledAssembly.Location, cachePath);
                        var process = System.Diagnostics.Process.Start(psi);
                        // Reading the redirected output to its end before WaitForExit keeps a full
                        // output pipe from stalling the wait.
                        process.StandardOutput.ReadToEnd();
                        process.WaitForExit();
                    }
                }
            }
        }

        #endregion
    }
}
