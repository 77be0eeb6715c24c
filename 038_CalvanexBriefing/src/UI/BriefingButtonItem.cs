/*
 * Wraps a Briefing entity as a button item. Id and Code read through to that entity, and Code
 * writes through to it, so Briefing must be set before any of them is used. Its display text is
 * the alternative name, falling back to Name when that is null or empty.
 */
using Calvanex.Briefing.Domain;

namespace Calvanex.Briefing.UI
{
	public class BriefingButtonItem: ButtonItemBase, ICode
	{
		public override int Id
		{
			get
			{
				return Briefing.Id;
			}
		}

		public Domain.Entities.Briefing Briefing { get; set; }
		public Domain.NotPersisted.BriefingType BriefingType { get; set; }

		public string Code
		{
			get
			{
				return Briefing.Code;
			}
			set
			{
				Briefing.Code = value;
			}
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Briefing.AlternativeName))
				return Briefing.Name;

			return Briefing.AlternativeName;
		}

		public bool IsActive { get; set; }
	}
}
