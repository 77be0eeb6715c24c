/*
 * Normalizes employee name parts to capitalized letters; name and surname keep space-separated
 * words, while given names are reduced to one word.
 */
using System;
using System.Linq;

namespace Calvanex.Domain.LearningCenter.Services
{
	public class EmployeeNameUnificator
	{
		public virtual string NormalizeNamePart(string name, bool allowInnerSpace)
		{
			if (name == null)
				return null;

			if (!allowInnerSpace)
			{
				// Each hyphen part is lowercased, stripped of non-letters and capitalized, so
				// o'NEIL-smith becomes Oneil-Smith.
				var nameParts = from part in name.ToLower().Split(new [] {'-'}, StringSplitOptions.RemoveEmptyEntries)
					let letters = from c in part where Char.IsLetter(c) select c
					select new string(letters.Select((c, i) => i > 0 ? c : Char.ToUpper(c)).ToArray());

				return String.Join("-", nameParts);
			}
			else
			{
				var nameParts = from part in name.Split(new [] {' '}, StringSplitOptions.RemoveEmptyEntries)
					select NormalizeNamePart(part, false);

				return String.Join(" ", nameParts);
			}
		}

		public virtual void NormalizeFullName(ref string name, ref string surname, ref string givenName)
		{
			name = NormalizeNamePart(name, true);
			surname = NormalizeNamePart(surname, true);
			givenName = NormalizeNamePart(givenName, false);
		}
	}
}
