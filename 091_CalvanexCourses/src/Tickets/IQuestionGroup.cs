/*
 * A group of question representors; ticket generators take these groups as input and return them
 * as output.
 */
using System.Collections.Generic;

using Calvanex.Core;

namespace Calvanex.Courses.Tickets {
	public interface IQuestionGroup<TQuestionRepresentor> {
		IEnumerable<TQuestionRepresentor> Questions {
			get;
		}
	}
}
