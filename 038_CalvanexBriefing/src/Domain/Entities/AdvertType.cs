namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Advert kinds with explicit values 1 and 2. No member has the value zero.
    /// </summary>
    public enum AdvertType
    {
        Document = 1,
        Incident = 2
    }
}
