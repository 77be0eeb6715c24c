using System;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.DataServices.PreshiftBriefingScheduler
{
    /// <summary>
    /// Сравнить строки мониторинга для сортировки по колонке "Осталось"
    /// 
    ///  Осталось - число дней относительно периодичности для данного рабочего.
    ///  
    ///  Этапы сортировки:
    ///  1. Выше рабочие в которых в которых не прошли инструктаж.( сортировка по ФИО в обратном порядке в тот момент когда 
    ///  рабочие проходят инструктаж)
    ///  2.Ниже рабочие которые не просрочили, и инструктаж проходили (сортировка внутри по ФИО в обратном порядке)
    ///  3. Ниже рабочие которые просрочили но инструктаж проходили (сортировка внутри по ФИО в обратном порядке)
    /// </summary>
    public class MonitoringRowsComparer : IComparer<MonitoringTableRow>
    {
        public int Compare(MonitoringTableRow x, MonitoringTableRow y)
        {
            if (x == null && y == null)
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            string emptyDaysPastSign = PreshiftBriefingWorkersScheduler.EmptyDaysPastColumnSign;

            if (x.DaysPassed == emptyDaysPastSign && y.DaysPassed != emptyDaysPastSign)
                return 1;
            if (x.DaysPassed != emptyDaysPastSign && y.DaysPassed == emptyDaysPastSign)
                return -1;
            if (x.DaysPassed == emptyDaysPastSign && y.DaysPassed == emptyDaysPastSign)
                return -String.Compare(x.WorkerFullName, y.WorkerFullName, StringComparison.OrdinalIgnoreCase);

            //преобразуем к целому
            if (int.Parse(x.DaysPassed) >= x.Periodicity && int.Parse(y.DaysPassed) < y.Periodicity)
                return 1;

            if (int.Parse(x.DaysPassed) < x.Periodicity && int.Parse(y.DaysPassed) >= y.Periodicity)
                return -1;


            if (int.Parse(x.DaysPassed) > int.Parse(y.DaysPassed))
                return 1;

            if (int.Parse(x.DaysPassed) < int.Parse(y.DaysPassed))
                return -1; 


            return -String.Compare(x.WorkerFullName, y.WorkerFullName, StringComparison.OrdinalIgnoreCase); //после сортировки по колонке осталось дней, сортируем по сотруднику в обратном порядке
        }
    }
}
