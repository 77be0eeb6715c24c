/*
 * Holds a button's item, functions deriving its URL and class from that item, and an active flag.
 */
using System;

namespace Calvanex.Briefing.UI
{
	class BriefingButtonDescriptor<TItem>
	{
		public TItem Item { get; set; }
		public Func<TItem, string> Url { get; set; }
		public Func<TItem, string> Classifier { get; set; }
		public bool IsActive { get; set; }
	}
}
