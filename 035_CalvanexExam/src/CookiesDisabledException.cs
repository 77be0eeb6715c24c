/*
 * Exception raised when cookie data cannot be read, with a fixed Russian message asking the user
 * to enable cookies.
 */
using System;

namespace Calvanex.Exam
{
    public class CookiesDisabledException: Exception
    {
        public CookiesDisabledException(): base("Не удалось получить сведения файлов cookie. Проверьте, что cookie включены. Возможно, необходимо использовать защищенное соединение.")
        {
        }
    }
}
