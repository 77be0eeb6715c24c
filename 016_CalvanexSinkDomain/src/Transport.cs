namespace Calvanex.Sink.Domain
{
    /// <summary>
    /// How notifications of one server settings object are sent; SMTP is 0, as in the settings the
    /// web program stores.
    /// </summary>
    public enum Transport
    {
        SMTP = 0,
        Exchange2007_SP1 = 1,
        Exchange2010 = 2,
        Exchange2010_SP1 = 3,
        Exchange2010_SP2 = 4,
        Exchange2013 = 5,
        Exchange2013_SP1 = 6
    }
}
