namespace Calvanex.Domain.Exam.Attempts {
    /// <summary>
    /// Определяет стэратегию фильтрации по названию компании
    /// </summary>
    public enum CompanyFilterType
    {
        /// <summary>
        /// Contains is 0, so it is the default strategy.
        /// </summary>
        Contains,
        Equals,
        In,
        Default,
        EqualWithoutTrim,
        Like,
        MultiplyCompanies,
        Name
    }
}
