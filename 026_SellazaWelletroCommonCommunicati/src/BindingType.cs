namespace Sellaza.Welletro.Common.Communication {
   
    /// <summary>
    /// Enum for connection type for ServiceClient{T}.
    /// </summary>
    public enum BindingType {
        Tcp,
        Http,
        Https,
        HttpsStream
    }
}
