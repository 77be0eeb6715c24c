/*
 * Marks a model property with the input kind that ReportModelPresenter.RenderField renders for it;
 * unmarked properties are skipped.
 */
using System;

namespace Calvanex.Reporting
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayTypeAttribute:Attribute
    {
        public ReportParamDisplayType DisplayType{get;private set;}

        public DisplayTypeAttribute(ReportParamDisplayType displayType)
        {
            DisplayType = displayType;
        }
    }
}
