using System.IO;
using System.Net;
using System.Text;
using ServiceStack.Text;

namespace Calvanex.Core.Web
{
	/// <summary>
	/// JSON calls from the legacy program to the local microservices (CalvanexPaths' *Uri).
	/// A service that can't be reached, or answers with an error status, gives null: callers
	/// read null as "service unavailable".
	/// </summary>
	public static class CalvanexHttpRequest
	{
		public static TResponse PostJson<TRequest, TResponse>(string uri, TRequest request) where TResponse : class
		{
			return Send<TResponse>(uri, "POST", JsonSerializer.SerializeToString(request));
		}

		public static TResponse Post<TResponse>(string uri) where TResponse : class
		{
			return Send<TResponse>(uri, "POST", string.Empty);
		}

		public static TResponse GetJson<TResponse>(string uri) where TResponse : class
		{
			return Send<TResponse>(uri, "GET", null);
		}

		private static TResponse Send<TResponse>(string uri, string method, string body) where TResponse : class
		{
			var request = (HttpWebRequest)WebRequest.Create(uri);
			request.Method = method;
			request.Accept = "application/json";
			try
			{
				if (body != null)
				{
					var bytes = Encoding.UTF8.GetBytes(body);
					request.ContentType = "application/json; charset=utf-8";
					request.ContentLength = bytes.Length;
					using (var stream = request.GetRequestStream())
					{
						stream.Write(bytes, 0, bytes.Length);
					}
				}
				using (var response = request.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					return JsonSerializer.DeserializeFromString<TResponse>(reader.ReadToEnd());
				}
			}
			catch (WebException)
			{
				return null;
			}
		}
	}
}
