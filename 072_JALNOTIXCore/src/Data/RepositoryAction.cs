/*
 * Repository operations with fixed numeric values from zero to three, with DeleteToSave as three.
 */
namespace JALNOTIX.Core.Data
{
    public enum RepositoryAction
    {
        Delete = 0, Update = 1, Save = 2, DeleteToSave = 3
    }
}
