namespace Calvanex.Domain.Exam
{
	using System;

	/// <summary>
	/// Flags. Each status is one bit and statuses can be combined. None is zero.
	/// </summary>
	[Flags]
	public enum ProctoringStatusType
	{
        /// <summary>
        /// Ничего не передавать
        /// </summary>
        None = 0,

        /// <summary>
        /// Без статуса
        /// </summary>
		WithoutStatus = 1 << 0,

        /// <summary>
        /// Одобрен
        /// </summary>
		Approved = 1 << 1,

        /// <summary>
        /// Не одобрен
        /// </summary>
		NotApproved = 1 << 2,
        
        /// <summary>
        /// Данных нет (для финализации)
        /// </summary>
        NoData = 1 << 3,

        /// <summary>
        /// Фотофиксация
        /// </summary>
        PhotoFixation = 1 << 4,
        
        /// <summary>
        /// All sets bits 0 to 4, which is 31. A new status is covered by All only if it is added
        /// here.
        /// </summary>
        All = WithoutStatus | Approved | NotApproved | NoData | PhotoFixation,
        ApprovedByProctor,
        Ban,
        DisapprovedByProctor,
        Expired,
        HaveVideoFile,
        NotRequired,
        NotSet,
        Processing,
        Unknown
	}
}
