/*
 * Lists the transports ServiceClient<T> can build; CreateBinding gives Tcp, Http and HttpsStream
 * their own bindings, and every other value the https binding.
 */
namespace Sellaza.Welletro.Common.Communication {
   
    /// <summary>
    /// Enum for connection type for ServiceClient{T}.
    /// </summary>
    public enum BindingType {
        Tcp,
        Http,
        Https,
        HttpsStream,

        /// <summary>
        /// The cloud services (MakerConnector, SystemAccess, Nax): the https binding; an http address (a service on
        /// this machine) is called without transport security.
        /// </summary>
        CloudRegistration
    }
}
