/*
 * Maps each MaterialType value to a fixed Russian display label for screens and reports.
 */
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.UI
{
	public static class MaterialTypeExtensions
	{
		public static string ToFriendlyString(this MaterialType materialType)
		{
			switch (materialType)
			{
				case MaterialType.PrimaryBriefing: return "Инструктаж (первичный)";
				case MaterialType.RepeatedBriefing: return "Инструктаж (повторный)";
				case MaterialType.UnscheduledBriefing: return "Инструктаж (внеплановый)";
				case MaterialType.DirectedBriefing: return "Инструктаж (целевой)";
				case MaterialType.Instruction: return "Инструкция";
				case MaterialType.Incident: return "Проишествие";
				case MaterialType.Document: return "Распорядительные документы";
				case MaterialType.Exam: return "Проверка знаний";
				// Reached for any value not matched above, such as an integer cast to MaterialType
				// that has no case.
				default: return "Тип не определен";
			}
		}
	}
}
