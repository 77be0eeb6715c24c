namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	/// <summary>
	/// Each member has an explicit value, so renumbering changes what any int cast to this type
	/// maps to. NotStarted is 0, the default of an unset field of this type.
	/// </summary>
	public enum ProfileStudyStatus
	{
		/// <summary>
		/// Не зарегистрирован в системе
		/// </summary>
		NotStarted = 0,

		/// <summary>
		/// Успешно освоил
		/// </summary>
		ProfileComplite = 1,

		/// <summary>
		/// Не успешно освоил
		/// </summary>
		ProfileFailed = 2,

		/// <summary>
		/// Сдает экзамен
		/// </summary>
		ExamInProgress = 3,

		/// <summary>
		/// Успешно прошел подготовку
		/// </summary>
		PrepareComplite = 4,

		/// <summary>
		/// Проходит обучение
		/// </summary>
		PrepareInProgress = 5,

		/// <summary>
		/// Зарегистрирован в системе
		/// </summary>
		EnteredInSystem = 6

	}
}
