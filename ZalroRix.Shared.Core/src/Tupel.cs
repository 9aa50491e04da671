namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// The four web proxy settings (address, user name, password, bypass flag) as read from the configuration.
    /// </summary>
    public class Tupel<TProxyAddress, TUsername, TPassword, TIsBypassed>
    {
        public Tupel(TProxyAddress proxyAddress, TUsername username, TPassword password, TIsBypassed isBypassed)
        {
            ProxyAddress = proxyAddress;
            Username = username;
            Password = password;
            IsBypassed = isBypassed;
        }

        public TProxyAddress ProxyAddress { get; private set; }

        public TUsername Username { get; private set; }

        public TPassword Password { get; private set; }

        public TIsBypassed IsBypassed { get; private set; }
    }
}
