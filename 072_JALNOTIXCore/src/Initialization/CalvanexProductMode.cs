namespace JALNOTIX.Core.Initialization
{
    public enum CalvanexProductMode
    {
        /// <summary>
        /// Valritia is the zero value and therefore the default.
        /// </summary>
        Valritia,
        Enterprise,
        /// <summary>
        /// The edition without LDAP schemes, shared courses and LMS integration.
        /// </summary>
        KnowledgeControl
    }
}
