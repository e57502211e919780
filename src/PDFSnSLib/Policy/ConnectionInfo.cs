/*
 * Plain holders for connection settings: the UseIEProxySettings flag, an explicit proxy with
 * optional login, and a timeout; nothing here sets defaults or checks values.
 */
namespace PDFSnSLib.Policy
{
    public class ConnectionInfo
    {
        public bool UseIEProxySettings { get; set; }

        public ProxyInfo Proxy { get; set; }

        public int Timeout { get; set; }
    }

    public class ProxyInfo
    {
        public string Address { get; set; }

        public short Port { get; set; }

        public bool Authenticate { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
