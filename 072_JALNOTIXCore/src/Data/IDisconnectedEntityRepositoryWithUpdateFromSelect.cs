/*
 * Update contract taking a filter object and a parameter object, both as contravariant type
 * arguments.
 */
namespace JALNOTIX.Core.Data
{
    public interface IDisconnectedEntityRepositoryWithUpdateFromSelect<in TFilterParams, in TParam>
    {
        void Update(TFilterParams filter, TParam param);
    }
}
