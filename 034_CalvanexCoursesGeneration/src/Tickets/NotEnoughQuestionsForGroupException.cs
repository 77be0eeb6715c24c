/*
 * Exception with a general localized message; the owner name is kept only in OwnerName, not in the
 * message.
 */
using System;

using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class NotEnoughQuestionsForGroupException: Exception
	{
		public NotEnoughQuestionsForGroupException(string ownerName)
			: base(Messages.NotEnoughGroupQuestionsGeneralMessage)
		{
			OwnerName = ownerName;
		}

		public string OwnerName
		{
			get;
			set;
		}
	}
}
