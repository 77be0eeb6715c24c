namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// Cast from the stored notify option number (0 all, 1 supervisors, 2 employees, 3 no one);
    /// the callers name the same values in two ways.
    /// </summary>
    public enum NotifyOption
    {
        All = 0,
        Supervisor = 1,
        Employee = 2,
        Nobody = 3,
        ToBoth = All,
        ToResponsible = Supervisor,
        ToEmployee = Employee,
        None = Nobody,
    }
}
