namespace Calvanex.Domain.Common
{
    /// <summary>
    /// MembersMoreThanQuota and None have no explicit values, so they are 15 and 16; adding a
    /// member before them shifts both.
    /// </summary>
    public enum TypeValidationError
    {
        //Стандартные ошибки
        Required = 0,
        MaxLength50 = 1,
        MaxLength200 = 2,
        MaxLength300 = 3,
        MaxLength500 = 4,
        MaxLengthError = 5,
        
        //Если значение не уникально
        ValueNotUnique = 6,
        
        //Формат даты
        DateFormat = 7,
       
        //Формат СНИЛС
        SnilsFormat = 8,
        
        //Формат Email
        EmailFormat = 9,
        
        //Значение задано не верно - необходимо для установки лимита на какие-либо значения
        InvalidValue = 10,

        //СЧЁТЧИК
        Counter = 11,
        
        //ОШИБКА интервала времени
        StartDateAfterEndDate = 12,
        
        //Массовое изменение
        MassEditRoleError = 13,

        //Ошибки наименования электронного курса
        NameReserved = 14,
        
        //Количество выбранных пользователей превышает квоту
        MembersMoreThanQuota,

        //Нет ошибок
        None
    }
}
