namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// Stand-in for the exclusive activation check of an installation: the activation file and
    /// its key are not part of the platform, so the check always refuses (no installation counts
    /// as exclusively activated).
    /// </summary>
    public class FileSystemExclusiveActivationCheckerFactory : IExclusiveActivationCheckerFactory
    {
        private readonly IDistributionInfoProviderFactory _distributionInfoProviderFactory;

        public FileSystemExclusiveActivationCheckerFactory(IDistributionInfoProviderFactory distributionInfoProviderFactory)
        {
            _distributionInfoProviderFactory = distributionInfoProviderFactory;
        }

        public IExclusiveActivationChecker Create(string moduleName)
        {
            return new RefusingExclusiveActivationChecker();
        }

        private class RefusingExclusiveActivationChecker : IExclusiveActivationChecker
        {
            public bool Check()
            {
                return false;
            }
        }
    }
}
