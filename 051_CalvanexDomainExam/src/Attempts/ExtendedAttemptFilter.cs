using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Attempts
{
	using Common.Questions;
	using System;

	/// <summary>
	/// Adds to AttemptsFilter: explicit attempt ids, a proctoring flag mask and a marker for
	/// requests from the UI.
	/// </summary>
	public class ExtendedAttemptFilter : AttemptsFilter
	{
		/// <expand target="Attempt">
		/// Результаты билетов
		/// </expand>
		public bool IncludeTicketAnswers { get; set; }
		public IList<Guid> Attempts { get; set; }

		public bool AllEntities { get; set; }

		/// <summary>
		/// Признак точной фильтрации по имени материала
		/// </summary>
		public bool FilterMaterialByStrictName { get; set; }

		public Guid OperationId { get; set; }

		/// <summary>
		/// A flags mask. None (0) is the default value.
		/// </summary>
		public ProctoringStatusType ProctoringStatusType { get; set; }

		public bool FromUI { get; set; }
	}
}
