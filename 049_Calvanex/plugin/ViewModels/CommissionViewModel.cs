namespace Calvanex.Activity.ViewModels
{
    /// <summary>
    /// A commission and the order that created it (Commission/Index, Commission/EditOrder).
    /// </summary>
    public class CommissionViewModel
    {
        public int CommissionId { get; set; }

        public string CommissionName { get; set; }

        public string CreateDate { get; set; }

        public CommissionOrderViewModel Commission { get; set; }

        public string Message { get; set; }

        public bool SaveSuccess { get; set; }

        public bool Error { get; set; }

        public bool ShowSuccessRemove { get; set; }
    }
}
