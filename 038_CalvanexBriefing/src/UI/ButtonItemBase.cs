/*
 * Base for button items; Id is virtual so subclasses can derive it, as BriefingButtonItem does.
 */
namespace Calvanex.Briefing.UI
{
	public abstract class ButtonItemBase
	{
		public virtual int Id { get; set; }
	}
}
