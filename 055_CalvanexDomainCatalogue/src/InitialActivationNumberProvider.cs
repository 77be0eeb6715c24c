namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The activation number of a new installation, before any activation: no activation (0) and no
    /// subscribed courses. The schema initializer stamps the materials it installs with it.
    /// </summary>
    public class InitialActivationNumberProvider : IActivationNumberProvider
    {
        public int ActivationNumber
        {
            get { return 0; }
        }

        public int SubscriptionCountCourses
        {
            get { return 0; }
        }
    }
}
