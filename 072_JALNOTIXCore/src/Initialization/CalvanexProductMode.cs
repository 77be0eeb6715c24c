namespace JALNOTIX.Core.Initialization
{
    public enum CalvanexProductMode
    {
        /// <summary>
        /// Valritia is the zero value and therefore the default.
        /// </summary>
        Valritia,
        Enterprise
    }
}
