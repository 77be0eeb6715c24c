namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// A commission and the order that created it (Commission/EditOrder).
    /// </summary>
    public class CommissionViewModel
    {
        public int CommissionId { get; set; }

        public CommissionOrderViewModel Commission { get; set; }
    }
}
