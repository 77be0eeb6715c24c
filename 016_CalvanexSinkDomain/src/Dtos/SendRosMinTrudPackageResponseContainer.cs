namespace Calvanex.Sink.Domain.Dtos
{
    /// <summary>
    /// The registry's XML reply: its root element is either Error or Response.
    /// </summary>
    public class SendRosMinTrudPackageResponseContainer
    {
        public SendRosMinTrudPackageError Error { get; set; }

        public object Response { get; set; }
    }

    public class SendRosMinTrudPackageError
    {
        public int StatusCode { get; set; }

        public string Message { get; set; }
    }
}
