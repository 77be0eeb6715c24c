namespace Calvanex.Briefing.Domain.Repositories.Params
{
    public class TerminalSubdivisionParams
    {
        /// <summary>Идентификатор терминала по которому необходимо вернуть подразделения.</summary>
        public int TerminalId { get; set; }
    }
}
