using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    /// <summary>
    /// Both calls cap work at take employees and receive the clock as arguments, so one run may
    /// leave more to finish.
    /// </summary>
    public interface IFinishTimeOutAttemptsAndProfilesService
    {
        /// <summary>
        /// Завершает попытки (а также связанные с ними профессии) обучающихся, у которых истекло отведенное время
        /// </summary>
        /// <param name="take">Количество обрабатываемых обучающихся</param>
        /// <param name="startTimeBorder">Граница времени начала попытки</param>
        /// <param name="now">Текущее время</param>
        void FinishAttemptsAndProfiles(int take, DateTime startTimeBorder, DateTime now);

        /// <summary>
        /// Завершает профессии обучающихся, у которых превышен срок прохождения
        /// </summary>
        /// <param name="take">Количество обрабатываемых обучающихся</param>
        /// <param name="today">Текущая дата</param>
        void FinishExceedProfiles(int take, DateTime today);
    }
}
