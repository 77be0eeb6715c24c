using System.Reflection;

namespace JALNOTIX.Core.Initialization
{
	/// <summary>
	/// Base of the activators: the sub binder attaches the activated object to its parent, the
	/// constructor binder decides which constructor parameters it fills.
	/// </summary>
	public abstract class ActivatorBase : IBindingActivator
	{
		protected ISubBinder SubBinder { get; private set; }
		protected IConstructorBinder ConstructorBinder { get; private set; }

		protected ActivatorBase(ISubBinder subBinder, IConstructorBinder ctorBinder)
			: this(subBinder, ctorBinder, ActivationMoment.Demand)
		{ }

		protected ActivatorBase(ISubBinder subBinder, IConstructorBinder ctorBinder, ActivationMoment moment)
		{
			this.SubBinder = subBinder ?? new DefaultSubBinder();
			this.ConstructorBinder = ctorBinder ?? new DefaultConstructorBinder();
			this.ActivationMoment = moment;
		}

		public abstract object Activate();

		public virtual bool CanBindToCtorParam(ConstructorInfo ctorInfo, ParameterInfo paramInfo)
		{
			return this.ConstructorBinder.CanBind(ctorInfo, paramInfo);
		}

		public virtual void BindToParent(object parentObject)
		{
			this.SubBinder.BindToParent(parentObject, this);
		}

		public ActivationMoment ActivationMoment { get; private set; }
	}
}
