/*
 * Maps string keys to loaded assemblies. It starts with the aliases "core" (the assembly holding
 * this class) and "module" (the one passed in). Any other key is loaded by name, or else found by
 * searching the GAC directory for a matching .dll. A resolved assembly can be cached under its
 * key. The static helpers split a "Type, Assembly" string at its first comma so that callers can
 * resolve each half separately.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	public class AssemblyNameResolver : IAssembyNameResolver
	{
		private IDictionary<string, Assembly> _aliases;

		public AssemblyNameResolver(Assembly moduleAssembly)
		{
			this._aliases = new Dictionary<string, Assembly>
			{
				{ "core", typeof(AssemblyNameResolver).Assembly },
				{ "module", moduleAssembly }
			};
		}

		#region IAssembyNameResolver Implementation
		public IEnumerable<Assembly> Assemblies
		{
			get
			{
				return this._aliases.Values;
			}
		}

		public void RegisterAlias(string key, Assembly assembly)
		{
			this._aliases[key] = assembly;
		}

		/// <summary>
		/// The lookup order is the alias table, then Assembly.Load on the key, then a recursive
		/// file search. Load failures are swallowed, so a miss returns null, but errors thrown by
		/// the directory search itself are not caught here.
		/// </summary>
		public Assembly Resolve(string key, bool cache)
		{
		   Assembly result;
		   if(this._aliases.TryGetValue(key, out result))
		   {
			   return result;
		   }

			try
			{
				// first try to load it by key
				result = Assembly.Load(key);
			}
			catch
			{ }

			if(result == null)
			{
				// If not load it by key so try to search in dir
				var name = key;
				if(!name.EndsWith(".dll"))
				{
					name += ".dll";
				}

				// First, we need to look into the GAC
				var assemblyFile = Directory.GetFiles(PlatformPaths.Default.GAC, name, SearchOption.AllDirectories)
					.FirstOrDefault();

				if(assemblyFile is string)
				{
					try
					{
						// and second load from it from the dir
						result = Assembly.Load(AssemblyName.GetAssemblyName(assemblyFile).FullName);
					}
					catch
					{ }
				}
			}

			if(result != null && cache)
			{
				this.RegisterAlias(key, result);
			}

			return result;
		}
		#endregion

		public static string GetTypeShortName(string fullTypeName)
		{
			var i = fullTypeName.IndexOf(",");
			if(i == -1)
			{
				return fullTypeName;
			}

			return fullTypeName.Substring(0, i);
		}

		/// <summary>
		/// Example: "App.Foo, App.Lib" gives "App.Lib", while "App.Foo" and "App.Foo," both give
		/// null.
		/// </summary>
		public static string GetAssemblyNameFromTypeName(string fullTypeName)
		{
			var i = fullTypeName.IndexOf(",");
			if(i != -1)
			{
				var parsedAssemblyName = fullTypeName.Substring(i + 1).Trim();

				if(!string.IsNullOrEmpty(parsedAssemblyName))
				{
					return parsedAssemblyName;
				}
			}

			return null;
		}
	}
}
