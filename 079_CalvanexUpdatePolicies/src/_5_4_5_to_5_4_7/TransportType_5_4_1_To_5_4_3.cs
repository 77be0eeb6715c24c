/*
 * A copy of the 5.4.3 transport enum, with the same names and values 0 to 6, placed in the 5.4.7
 * step's namespace.
 */
namespace Calvanex.UpdatePolicies._5_4_5_to_5_4_7
{
    public enum TransportType_5_4_1_To_5_4_3
    {
        SMTP = 0,
        Exchange2007_SP1 = 1,
        Exchange2010 = 2,
        Exchange2010_SP1 = 3,
        Exchange2010_SP2 = 4,
        Exchange2013 = 5,
        Exchange2013_SP1 = 6
    }
}
