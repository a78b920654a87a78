using System.Net;
using System.Net.Sockets;

namespace GalriRo.Tests
{
    /// <summary>
    /// A loopback port that nothing listens on at the moment.
    /// </summary>
    static class LocalPort
    {
        internal static int Free()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
