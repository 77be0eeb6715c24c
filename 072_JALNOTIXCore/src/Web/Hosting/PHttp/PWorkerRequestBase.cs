using System.Web;

namespace JALNOTIX.Core.Web.Hosting.PHttp
{
	/// <summary>
	/// Base of the in-process server's worker requests: tells who listens when a request ends.
	/// </summary>
	public abstract class PWorkerRequestBase : HttpWorkerRequest
	{
		public event EndOfRequestHandler EndOfRequestEvent;

		protected virtual void OnEndOfRequest()
		{
			var handler = EndOfRequestEvent;
			if (handler != null)
				handler(this);
		}

		public override void EndOfRequest()
		{
			OnEndOfRequest();
		}
	}
}
