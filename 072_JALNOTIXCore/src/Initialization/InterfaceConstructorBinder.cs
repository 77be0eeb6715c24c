using System;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// Fills the constructor parameters whose type is the bound interface.
	/// </summary>
	public class InterfaceConstructorBinder : IConstructorBinder
	{
		private readonly Type _interfaceType;

		public InterfaceConstructorBinder(Type interfaceType)
		{
			this._interfaceType = interfaceType;
		}

		public bool CanBind(ConstructorInfo ctorInfo, ParameterInfo paramInfo)
		{
			return this._interfaceType != null && paramInfo.ParameterType.Equals(this._interfaceType);
		}
	}
}
