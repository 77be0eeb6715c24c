using System.Web;

namespace Calvanex.Workers.ViewModels
{
    /// <summary>
    /// Worker/FromFile: the CSV file of workers to load.
    /// </summary>
    public class WorkerFromFileViewModel
    {
        public HttpPostedFileBase CsvFile { get; set; }
    }
}
