/*
 * Builds an instance of a target type from its child bindings. Children that fit a public
 * constructor's parameters are passed in, and the rest are bound onto the new object afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	public class TypeBinding : MarshalByRefObject, IActivatable, IBindingContainer
	{
		private IList<IBindingActivator> _childBindings;
		private Type _targetType;

		public virtual Type TargetType
		{
			get
			{
				return this._targetType;
			}
		}

		public TypeBinding(Type targetType)
		{
			this._childBindings = new List<IBindingActivator>();
			this._targetType = targetType;
		}

		/// <summary>
		/// Constructors are tried from the most parameters down, and each parameter takes the last
		/// added child that can bind to it. Example: with constructors (IA, IB) and (IA) and
		/// children only for IA, the first fails at IB and the second is used. With no full match,
		/// an empty array is returned, which selects the parameterless constructor.
		/// </summary>
		protected virtual object[] GetCtorParams(out IBindingActivator[] ctorParamActivators)
		{
			var orderedCtors = this._targetType
				.GetConstructors(BindingFlags.Instance | BindingFlags.Public)
				.Select(i => new { Constructor = i, Params = i.GetParameters() })
				.OrderByDescending(o => o.Params.Length);

			ctorParamActivators = new IBindingActivator[0];

			foreach(var ctor in orderedCtors)
			{
				bool breakOuter = false;
				ctorParamActivators = new IBindingActivator[ctor.Params.Length];
				
				for(int i = 0; i < ctorParamActivators.Length; i++)
				{
					var param = ctor.Params[i];
					ctorParamActivators[i] = this._childBindings.LastOrDefault(b => 
						b.CanBindToCtorParam(ctor.Constructor, param));

					if(ctorParamActivators[i] == null)
					{
						breakOuter = true;
						break;
					}
				}

				if(!breakOuter)
				{
					return (from b in ctorParamActivators select b.Activate()).ToArray();
				}
			}

			return new object[0];
		}

		public virtual object Activate()
		{
			IBindingActivator[] ctorParamActivators;
			object[] ctorParams = this.GetCtorParams(out ctorParamActivators);

			var instance = Activator.CreateInstance(this._targetType, ctorParams);

			// Children consumed as constructor arguments are excluded so they are not also bound
			// as properties.
			var bindingsToBind = (from activator in this._childBindings.Except(ctorParamActivators) select activator);

			foreach(var activator in bindingsToBind)
			{
				activator.BindToParent(instance);
			}

			return instance;
		}

		public virtual void AddSubBinding(IBindingActivator activator)
		{
			this._childBindings.Add(activator);
		}
	}
}
