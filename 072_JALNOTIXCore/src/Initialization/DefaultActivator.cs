/*
 * Activator that runs the wrapped activatable on every call, so each Activate returns whatever a
 * fresh activation produces; the sub- and constructor binders are handed to the base class.
 */
namespace JALNOTIX.Core.Initialization
{
	public class DefaultActivator : ActivatorBase
	{
		protected IActivatable Activatable { get; private set; }

		public DefaultActivator(IActivatable activatable, ISubBinder subBinder, IConstructorBinder ctorBinder)
			: base(subBinder, ctorBinder)
		{
			this.Activatable = activatable;
		}

		public override object Activate()
		{
			return Activatable.Activate();
		}
	}
}
