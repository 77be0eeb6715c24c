/*
 * Reports an employee missing from the system as an InvalidOperationException.
 */
using System;

namespace Calvanex.Exam.Exeptions;

public class NotFoundEmployeeException : InvalidOperationException
{
    public NotFoundEmployeeException() : base("Ошибка системы: Работник не найден в системе.")
    {
    }
}
