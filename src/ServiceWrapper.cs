using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Creates the channel of contract T from a client endpoint named in the running program's
    /// configuration file and the address to reach, as a generated WCF client's two-string
    /// constructor does.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string endpointConfigurationName, string remoteAddress)
        {
            Channel = new ChannelFactory<T>(endpointConfigurationName, new EndpointAddress(remoteAddress)).CreateChannel();
        }

        public T Channel { get; private set; }
    }
}
