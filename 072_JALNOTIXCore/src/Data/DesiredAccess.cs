/*
 * Access mode with two values, Read (zero) and Write (one).
 */
namespace JALNOTIX.Core.Data
{
    public enum DesiredAccess
    {
        Read, 
        Write
    }
}
