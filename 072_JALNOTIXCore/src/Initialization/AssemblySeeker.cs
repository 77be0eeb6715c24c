/*
 * Finds types by name through an IAssembyNameResolver and remembers each found type under the
 * exact string asked for, so later lookups skip reflection. A name with an assembly part is looked
 * up only in that assembly, which is resolved with caching requested. A bare name is tried against
 * every assembly the resolver currently knows, and the first hit wins.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	public class AssemblySeeker : ISeeker
	{
		private IDictionary<string, Type> _typeCache;

		public AssemblySeeker(IAssembyNameResolver resolver)
		{
			this.AssemblyResolver = resolver;
			this._typeCache = new Dictionary<string, Type>();
		}

		#region ISeeker implementation
		public virtual Type SeekType(string typeName)
		{
			Type result;
			if(_typeCache.TryGetValue(typeName, out result))
			{
				return result;
			}

			string assemblyName = AssemblyNameResolver.GetAssemblyNameFromTypeName(typeName);
			if(assemblyName != null)
			{
				Assembly assembly = this.AssemblyResolver.Resolve(assemblyName, true);

				if(assembly == null)
				{
					return null;
				}

				string name = AssemblyNameResolver.GetTypeShortName(typeName);
				result = assembly.GetType(name);
			}
			else
			{
				foreach(Assembly assembly in this.AssemblyResolver.Assemblies)
				{
					result = assembly.GetType(typeName);
					if(result != null)
					{
						break;
					}
				}
			}

			// Misses are not cached, so a type that fails now is looked up again on the next call.
			if(result != null)
			{
				_typeCache[typeName] = result;
			}

			return result;
		}

		public virtual object CreateInstance(string typeName)
		{
			Type t = SeekType(typeName);
			if(t == null)
			{
				return null;
			}

			return Activator.CreateInstance(t);
		}

		public virtual IAssembyNameResolver AssemblyResolver { get; private set; }
		#endregion
	}
}
