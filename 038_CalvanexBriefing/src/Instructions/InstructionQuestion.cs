/*
 * Holds one question and its answers as parsed from an instruction's question sheet, and checks
 * them. A ParsedQuestion collects ParsedAnswer objects. ValidateAndFinishQuestion then compares
 * the question's number with the running count and requires text, at least one answer and at least
 * one correct answer. It switches the stub to multiple choice when more than one answer is
 * correct, runs each answer's own checks and requires answers numbered 1, 2, 3 in order. Errors
 * come back as localized strings, and an empty list means the question is valid.
 */
using System;
using System.Collections.Generic;

using Calvanex.Briefing.Stubs;
using Calvanex.Courses;
using System.Linq;

namespace Calvanex.Briefing.Instructions
{
	public class ParsedAnswer
	{
		public ParsedAnswer()
		{
			AnswerStub = new BriefingQuestionAnswerStub();
		}

		public BriefingQuestionAnswerStub AnswerStub { get; set; }
		public Int32 Index { get; set; }
		public String Text { get; set; }
		public String StartCell { get; set; } //первый ряд вопроса

		public List<String> Validate()
		{
			List<string> errorList = new List<string>();

			// Index 0 means the number cell was missing or did not parse as an integer.
			if (Index == 0)
				errorList.Add(string.Format(I18N.Briefing.InstructionParser.WrongAnswerIndex, StartCell));

			string WithIndex = Index > 0 ? " " + string.Format(I18N.Briefing.InstructionParser.WithIndex, Index) : string.Empty;
			// The error points at column B of the same row, where the text sits; for example, A7
			// becomes B7. Replace changes every 'A' in the reference.
			string InPossition = " " + string.Format(I18N.Briefing.InstructionParser.InPossition, StartCell.Replace("A", "B"));

			if (string.IsNullOrEmpty(Text))
				errorList.Add(I18N.Briefing.InstructionParser.EmptyAnswerText + WithIndex + InPossition);

			return errorList;
		}
	} //class ParsedAnswer


	public class ParsedQuestion
	{
		public ParsedQuestion()
		{
			Answers = new List<ParsedAnswer>();
			// Each question gets a new GUID, version 1 and the single-answer type until validation
			// finds more than one correct answer.
			QuestionStub = new BriefingQuestionStub()
			{
				Id = Guid.NewGuid(),
				Version = 1,
				AnswerType = CourseAnswerType.Single
			};
		}

		public BriefingQuestionStub QuestionStub { get; set; }
		public Int32 Index { get; set; }
		public String Text { get; set; }
		public List<ParsedAnswer> Answers { get; set; }
		public String StartCell { get; set; } //первый ряд вопроса

		/// <summary>
		/// A question with no number and only whitespace text counts as empty.
		/// </summary>
		public Boolean IsEmptyQuestion()
		{
			return this.Index == 0 && string.IsNullOrWhiteSpace(this.Text);
		}

		/// <summary>
		/// Валидация вопроса
		/// </summary>
		/// <param name="lastQuestionIndex">номер предыдущего вопроса</param>
		/// <returns>Список ошибок</returns>
		public List<String> ValidateAndFinishQuestion(int lastQuestionIndex)
		{
			List<string> errorList = new List<string>();

			// Questions must be numbered consecutively: the third question found must carry number
			// 3. On a mismatch, Index is reset to 0 so the messages below leave out the wrong
			// number.
			if (lastQuestionIndex != Index) // не совпадает идентификатор вопроса
			{
				Index = 0;
				errorList.Add(string.Format(I18N.Briefing.InstructionParser.WrongQuestionIndex, StartCell));
			}

			string WithIndex = Index > 0 ? " " + string.Format(I18N.Briefing.InstructionParser.WithIndex, Index) : string.Empty;
			string InStartPossition = " " + string.Format(I18N.Briefing.InstructionParser.InStartPossition, StartCell);

			if (string.IsNullOrEmpty(Text))
			{
				string InPossition = " " + string.Format(I18N.Briefing.InstructionParser.InPossition, StartCell.Replace("A", "B"));
				errorList.Add(I18N.Briefing.InstructionParser.EmptyQuestionText + WithIndex + InPossition);
			}

			if (!Answers.Any())
				errorList.Add(I18N.Briefing.InstructionParser.NoAnswerForQuestion + WithIndex + InStartPossition);

			int correctCount = Answers.Count(x => x.AnswerStub.IsCorrect);

			// For example, two answers marked correct turn the question into a multiple-answer
			// question, while exactly one correct answer keeps it Single.
			if (correctCount > 1)
				this.QuestionStub.AnswerType = CourseAnswerType.Multiple; // переключаем тип вопроса на "множественный"

			if (correctCount == 0)
				errorList.Add(I18N.Briefing.InstructionParser.NoCorrectAnswerForQuestion + WithIndex + InStartPossition);

			foreach (ParsedAnswer answer in Answers)
				errorList.AddRange(answer.Validate());

			if (!CheckAnswerIndexOrder())
				errorList.Add(I18N.Briefing.InstructionParser.AnswersIndexWrongOrder + WithIndex + InStartPossition);

			return errorList;
		}

		private Boolean CheckAnswerIndexOrder()
		{
			// Answers must be numbered 1, 2, 3 in list order; [1,2,4] fails at the third entry. An
			// empty list passes here because it is reported earlier.
			var count = Answers.Count;
			Boolean result = true;

			for (int i = 0; i < count; i++)
			{
				if (i + 1 != Answers[i].Index)
				{
					result = false;
					break;
				}
			}
			return result;
		}
	}
}
