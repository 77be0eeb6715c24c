/*
 * Opens a channel to contract T over BasicHttpBinding when constructed and exposes it as Service;
 * Dispose shuts down both the channel and the factory.
 */
using System;
using System.ServiceModel;

namespace JALNOTIX.Core.Services
{
    /// <summary>
    /// A WCF client of a service contract at an http endpoint; disposing it closes the channel.
    /// </summary>
    public class ServiceClient<T> : IDisposable where T : class
    {
        private readonly ChannelFactory<T> _factory;

        public ServiceClient(string endpoint)
        {
            _factory = new ChannelFactory<T>(new BasicHttpBinding(), new EndpointAddress(endpoint));
            Service = _factory.CreateChannel();
        }

        public T Service { get; private set; }

        public void Dispose()
        {
            // Channels from ChannelFactory implement IClientChannel as well as T, so this cast
            // holds.
            var channel = (IClientChannel)Service;
            try
            {
                // A faulted channel cannot be closed, so it is aborted; if Close times out or
                // fails, the catches abort both objects.
                if (channel.State == CommunicationState.Faulted)
                    channel.Abort();
                else
                    channel.Close();
                _factory.Close();
            }
            catch (CommunicationException)
            {
                channel.Abort();
                _factory.Abort();
            }
            catch (TimeoutException)
            {
                channel.Abort();
                _factory.Abort();
            }
        }
    }
}
