/*
 * A question with its text, help, answer kind, answer choices and named images.
 */
using System.Collections.Generic;

namespace Calvanex.Courses {
	public interface IQuestion : IUnique {
		string Text {
			get;
		}

		string Help {
			get;
		}

		CourseAnswerType AnswerType {
			get;
		}

		CourseQuestionAnswer[] Answers {
			get;
		}

		IDictionary<string, string> Images {
			get;
		}
	}
}
