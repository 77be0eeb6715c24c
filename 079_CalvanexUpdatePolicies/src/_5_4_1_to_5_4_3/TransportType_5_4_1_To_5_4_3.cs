/*
 * Mail transport choices numbered 0 to 6, with SMTP as 0, which makes it the enum's default value.
 */
namespace Calvanex.UpdatePolicies._5_4_1_to_5_4_3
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
