using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using JALNOTIX.Core.ServiceStack.ServiceClient;
using ServiceStack.ServiceClient.Web;
using Xunit;

namespace JALNOTIX.Core.Tests
{
    /// <summary>
    /// The platform's service client base as the program's clients use it: an operation URI with
    /// {Property} placeholders filled from the request, sent to a service on 127.0.0.1.
    /// </summary>
    public class ServiceClientTests
    {
        public ServiceClientTests()
        {
            Installation.Ensure();
        }

        public class ItemRequest
        {
            public int Id { get; set; }
        }

        private class ItemClient : ServiceClientBase
        {
            public ItemClient(string baseUri) : base(baseUri, "items/{Id}/{Unknown}") { }

            public byte[] Fetch(ItemRequest request)
            {
                return MakeRequest(request, (uri, r) => Get<byte[]>(FormatUri(uri, r)));
            }
        }

        [Fact]
        public void Request_GoesToTheOperationUriFilledFromTheRequest_AndServiceErrorsReachTheCaller()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
            listener.Start();
            var server = Task.Run(() =>
            {
                for (var i = 0; i < 2; i++)
                {
                    var context = listener.GetContext();
                    var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                    var body = Encoding.UTF8.GetBytes(path);
                    context.Response.StatusCode = path.StartsWith("/api/items/0/") ? 500 : 200;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                var client = new ItemClient("http://127.0.0.1:" + port + "/api");

                Assert.Equal("/api/items/7/{Unknown}", Encoding.UTF8.GetString(client.Fetch(new ItemRequest { Id = 7 })));
                var error = Assert.Throws<WebServiceException>(() => client.Fetch(new ItemRequest { Id = 0 }));
                Assert.Equal(500, error.StatusCode);
                Assert.Throws<ArgumentNullException>(() => client.Fetch(null));
                server.Wait();
            }
            finally
            {
                listener.Close();
            }
        }

        public class NamedItemRequest
        {
            public string Name { get; set; }
        }

        private class NamedItemClient : ServiceClientBase
        {
            public NamedItemClient(string baseUri) : base(baseUri, "items/{Name}") { }

            public byte[] Fetch(NamedItemRequest request)
            {
                return MakeRequest(request, (uri, r) => Get<byte[]>(FormatUri(uri, r)));
            }
        }

        [Fact]
        public void Request_CarriesAValueWithSlashSpaceAndQuestionMarkAsOnePathSegment()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
            listener.Start();
            var server = Task.Run(() =>
            {
                var context = listener.GetContext();
                var body = Encoding.UTF8.GetBytes(context.Request.RawUrl);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            try
            {
                var client = new NamedItemClient("http://127.0.0.1:" + port + "/api");

                Assert.Equal("/api/items/a%2Fb%20c%3Fd", Encoding.UTF8.GetString(client.Fetch(new NamedItemRequest { Name = "a/b c?d" })));
                server.Wait();
            }
            finally
            {
                listener.Close();
            }
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
