/*
 * Describes an endpoint by URL, method and separator; Method defaults to POST.
 */
namespace Calvanex.Reporting
{
	public class EndpointConfig
	{
		public string Url { get; set; }
		public HttpMethod Method { get; set; } = HttpMethod.POST;
		public string Separator { get; set; }
	}
}
