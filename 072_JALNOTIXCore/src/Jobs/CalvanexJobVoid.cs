namespace JALNOTIX.Core.Jobs
{
    /// <summary>
    /// The result of a job that returns nothing (ICalvanexJob&lt;CalvanexJobVoid&gt;).
    /// </summary>
    public class CalvanexJobVoid
    {
    }
}
