/*
 * Table request model that adds filters for material name substring, active state and an optional
 * issue-date range.
 */
using System;
using Calvanex.UI.ViewModels;

namespace Calvanex.Web.Controllers.Materials
{
    public class MaterialTableViewModel : TableViewModel
    {
        public string MaterialName { get; set; }
        public ActivityListEnum Activity { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
    }
}
