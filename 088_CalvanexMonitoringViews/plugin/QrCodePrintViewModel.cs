namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The printable QR code of an employee.
    /// </summary>
    public class QrCodePrintViewModel
    {
        public string EmployeeId { get; set; }

        public bool IsEmpDynamicIdQrEnabled { get; set; }
    }
}
