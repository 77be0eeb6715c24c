/*
 * Lists the ways a report parameter can be displayed, numbered zero to four.
 */
namespace Calvanex.Reporting
{
    public enum ReportParamDisplayType
    {
        CheckboxList = 0,

        RadioList = 1,

        DropDownList = 2,

        SelectList = 3,

        TextBox = 4
    }
}
