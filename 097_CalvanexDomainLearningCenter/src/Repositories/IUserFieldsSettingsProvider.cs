using Calvanex.Domain.LearningCenter.NotPersisted;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// The current employee field settings.
    /// </summary>
    public interface IUserFieldsSettingsProvider
    {
        UserFieldsSettings Fetch();
    }
}
