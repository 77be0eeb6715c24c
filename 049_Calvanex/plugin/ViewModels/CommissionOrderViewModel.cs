using System;

namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// The order that created a commission: its date and number (Commission/EditOrder).
    /// </summary>
    public class CommissionOrderViewModel
    {
        public DateTime CreateDate { get; set; }

        public string OrderNumber { get; set; }
    }
}
