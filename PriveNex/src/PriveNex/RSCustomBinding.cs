using System.ServiceModel;
using System.ServiceModel.Channels;

namespace PriveNex
{
    /// <summary>
    /// The binding web saving calls its service with: the elements of a BasicHttpBinding (its
    /// timeouts, quotas, proxy and security), with the HTTP connection kept alive between calls
    /// or closed after each.
    /// </summary>
    internal class RSCustomBinding : CustomBinding
    {
        public RSCustomBinding(BasicHttpBinding binding) : base(binding)
        {
        }

        public void SetKeepAlive(bool keepAlive)
        {
            Elements.Find<HttpTransportBindingElement>().KeepAliveEnabled = keepAlive;
        }
    }
}
