namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The printed QR code page of the employee.
    /// </summary>
    public class QrCodePrintViewModel
    {
        public bool IsEmpDynamicIdQrEnabled { get; set; }
    }
}
