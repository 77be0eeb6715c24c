/*
 * Base entity contract whose identifier is an untyped, settable object.
 */
namespace JALNOTIX.Core.Data
{
    public interface IEntity
    {
        object Id { get; set; }
    }
}
