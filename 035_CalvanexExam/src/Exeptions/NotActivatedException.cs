/*
 * Reports a failed activation as an InvalidOperationException with a fixed system-error message.
 */
using System;

namespace Calvanex.Exam.Exeptions;

public class NotActivatedException : InvalidOperationException
{
    public NotActivatedException() : base("Ошибка системы: Активация не выполнена")
    {
    }
}
