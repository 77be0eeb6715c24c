/*
 * Builds a LocalNodeContext from a node path string.
 */
namespace JALNOTIX.Core
{
    public interface ILocalNodeContextFactory
    {
        LocalNodeContext Create(string nodePath);
    }
}
