namespace Calvanex.Domain.Exam.Attempts {
    using System;
    /// <summary>
    /// Общий интерфейс установщика ответов 
    /// </summary>
    public interface IAttemptAnswerWriter {

        /// <summary>
        /// Устанавливает вариант ответа на вопрос
        /// </summary>
        /// <param name="attemptId">Идентификатор попытки</param>
        /// <param name="questionId">Идентификатор вопроса</param>
        /// <param name="answers">Информация о выбранных ответах</param>
        /// <returns>Успех операции</returns>
        bool SetAnswers(Guid attemptId, Guid questionId, GivenAnswersInfo answers);
    }
}
