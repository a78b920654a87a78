using Android.Content;
using Java.Nio;
using Java.Net;
using Android.Net.Wifi;

using System.Net;

namespace Peltator.Android.Network
{
    /// <summary>
    /// This class manages the WiFi Component of an Android System
    /// </summary>
    public class WiFi
    {
        /// <summary>
        /// Every getter below reads through this manager, so each call reports the state at that
        /// moment and two calls may disagree if the connection changes in between.
        /// </summary>
        private WifiManager m_WifiManager;

        private bool m_CanChangeWiFiState;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">The sender of this event (As Context)</param>
        public WiFi(Context context)
        {
            this.m_WifiManager = (WifiManager)context.GetSystemService(Context.WifiService);
            // The permission is checked once, here, so a later grant or revoke is not seen by
            // DisconnectWiFi for the life of this instance.
            this.m_CanChangeWiFiState = context.CheckCallingOrSelfPermission(global::Android.Manifest.Permission.ChangeWifiState) == global::Android.Content.PM.Permission.Granted;
        }

        #region IP

        /// <summary>
        /// Returns the IP address of the current WiFi network
        /// </summary>
        /// <returns>The IP address for the current WiFi network</returns>
        public IPAddress GetWiFiIpAddress()
        {
            // ConnectionInfo.IpAddress packs the first octet in the lowest byte, so
            // ConvertIpToBytes is needed to get network order for IPAddress.
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.ConnectionInfo.IpAddress));
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as an integer
        /// </summary>
        /// <returns>The IP address as an integer</returns>
        public int GetWiFiIpInteger()
        {
            // The raw packed value is returned unchanged, lowest byte first, so it must not be
            // read as a network-order integer.
            return this.m_WifiManager.ConnectionInfo.IpAddress;
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as string
        /// </summary>
        /// <returns>The IP address for the current WiFi network as string</returns>
        public string GetWiFiIpString()
        {
            return this.ConvertIpToString(this.m_WifiManager.ConnectionInfo.IpAddress);
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as bytes
        /// </summary>
        /// <returns>The IP address for the current WiFi network as bytes</returns>
        public byte[] GetWiFiIpByte()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.ConnectionInfo.IpAddress);
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as long
        /// </summary>
        /// <returns>The IP address for the current WiFi network as long</returns>
        public long GetWiFiIpLong()
        {
            // Widening keeps the sign, so an address whose last octet is 128 or more comes out
            // negative here as well.
            return this.m_WifiManager.ConnectionInfo.IpAddress;
        }

        /// <summary>
        /// Converts an IP as integer to a string
        /// </summary>
        /// <param name="ip">The IP to convert</param>
        /// <returns>The IP as a string</returns>
        public string ConvertIpToString(int ip)
        {
            return ((ip >> 0) & 0xFF) + "." + ((ip >> 8) & 0xFF)
                + "." + ((ip >> 16) & 0xFF) + "." + ((ip >> 24) & 0xFF);
        }

        /// <summary>
        /// Converts an IP as integer to an array of bytes
        /// </summary>
        /// <param name="ip">The IP to convert</param>
        /// <returns>An array of bytes containing the IP</returns>
        public byte[] ConvertIpToBytes(int ip)
        {
            // The byte order matches ConvertIpToString, so bytes[0] is the first octet; 0x0101A8C0
            // gives {192, 168, 1, 1}, ready for the IPAddress byte constructor.
            return new byte[4] { (byte)(ip >> 0 & 0xFF), (byte)(ip >> 8 & 0xFF), 
                                    (byte)(ip >> 16 & 0xFF), (byte)(ip >> 24 & 0xFF) };
        }

        #endregion

        #region Mac

        /// <summary>
        /// Returns the MAC address of the current WiFi network
        /// </summary>
        /// <returns>The MAC address of the current WiFi network</returns>
        public string GetWiFiMacAddress()
        {
            // The value is passed through as the platform reports it, with no formatting or null
            // check.
            return this.m_WifiManager.ConnectionInfo.MacAddress;
        }

        #endregion

        #region DHCP Infos

        /// <summary>
        /// Returns the first DNS address of the current WiFi network as string
        /// </summary>
        /// <returns>The first DNS address of the current WiFi Netwrok as string</returns>
        public string GetWiFiDnsString1()
        {
            // DhcpInfo uses the same lowest-byte-first packing as ConnectionInfo, so the same
            // converters apply to every DHCP field below.
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.Dns1);
        }

        /// <summary>
        /// Returns the first DNS address of the current WiFi network as integer
        /// </summary>
        /// <returns>The first DNS INT address of the current WiFi Netwrok</returns>
        public int GetWiFiDnsInteger1()
        {
            return this.m_WifiManager.DhcpInfo.Dns1;
        }

        /// <summary>
        /// Returns the first DNS address of the current WiFi network as bytes
        /// </summary>
        /// <returns>The first DNS byte address of the current WiFi Netwrok</returns>
        public byte[] GetWiFiDnsBytes1()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Dns1);
        }

        /// <summary>
        /// Returns the first DNS address of the current WiFi network as IPAddress
        /// </summary>
        /// <returns>The first DNS address of the current WiFi Netwrok</returns>
        public IPAddress GetWiFiDns1()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Dns1));
        }

        /// <summary>
        /// Returns the second DNS address of the current WiFi network as string
        /// </summary>
        /// <returns>The second DNS address of the current WiFi Netwrok as string</returns>
        public string GetWiFiDnsString2()
        {
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.Dns2);
        }

        /// <summary>
        /// Returns the second DNS address of the current WiFi network as integer
        /// </summary>
        /// <returns>The second DNS INT address of the current WiFi Netwrok</returns>
        public int GetWiFiDnsInteger2()
        {
            return this.m_WifiManager.DhcpInfo.Dns2;
        }

        /// <summary>
        /// Returns the second DNS address of the current WiFi network as bytes
        /// </summary>
        /// <returns>The second DNS byte address of the current WiFi Netwrok</returns>
        public byte[] GetWiFiDnsBytes2()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Dns2);
        }

        /// <summary>
        /// Returns the second DNS address of the current WiFi network as IPAddress
        /// </summary>
        /// <returns>The second DNS address of the current WiFi Netwrok</returns>
        public IPAddress GetWiFiDns2()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Dns2));
        }

        /// <summary>
        /// Returns the Gateway address of the current WiFi network as string
        /// </summary>
        /// <returns>The Gateway address of the current WiFi Netwrok as string</returns>
        public string GetWiFiGatewayString()
        {
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.Gateway);
        }

        /// <summary>
        /// Returns the Gateway address of the current WiFi network as integer
        /// </summary>
        /// <returns>The Gateway INT address of the current WiFi Netwrok</returns>
        public int GetWiFiGatewayInteger()
        {
            return this.m_WifiManager.DhcpInfo.Gateway;
        }

        /// <summary>
        /// Returns the Gateway address of the current WiFi network as bytes
        /// </summary>
        /// <returns>The Gateway byte address of the current WiFi Netwrok</returns>
        public byte[] GetWiFiGatewayBytes()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Gateway);
        }

        /// <summary>
        /// Returns the Gateway address of the current WiFi network as IPAddress
        /// </summary>
        /// <returns>The Gateway address of the current WiFi Netwrok</returns>
        public IPAddress GetWiFiGateway()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Gateway));
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as string received via DHCP
        /// </summary>
        /// <returns>The IP address for the current WiFi network as string received via DHCP</returns>
        public string GetWiFiDhcpIpString()
        {
            // This is the address DhcpInfo holds; it can differ from the ConnectionInfo address
            // read by GetWiFiIpString.
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.IpAddress);
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as integer received via DHCP
        /// </summary>
        /// <returns>The IP address as an integer received via DHCP</returns>
        public int GetWiFiDhcpIpInteger()
        {
            return this.m_WifiManager.DhcpInfo.IpAddress;
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as bytes received via DHCP
        /// </summary>
        /// <returns>The IP address for the current WiFi network as bytes received via DHCP</returns>
        public byte[] GetWiFiDhcpIpBytes()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.IpAddress);
        }

        /// <summary>
        /// Returns the IP address of the current WiFi network as IPAddress received via DHCP
        /// </summary>
        /// <returns>The IP address for the current WiFi network as IPAddress received via DHCP</returns>
        public IPAddress GetWiFiDhcpIpAddress()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.IpAddress));
        }

        /// <summary>
        /// Returns the Netmask address of the current WiFi network as string
        /// </summary>
        /// <returns>The Netmask address of the current WiFi Netwrok as string</returns>
        public string GetWiFiNetmaskString()
        {
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.Netmask);
        }

        /// <summary>
        /// Returns the Netmask address of the current WiFi network as integer
        /// </summary>
        /// <returns>The Netmask INT address of the current WiFi Netwrok</returns>
        public int GetWiFiNetmaskInteger()
        {
            return this.m_WifiManager.DhcpInfo.Netmask;
        }

        /// <summary>
        /// Returns the Netmask address of the current WiFi network as bytes
        /// </summary>
        /// <returns>The Netmask byte address of the current WiFi Netwrok</returns>
        public byte[] GetWiFiNetmaskBytes()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Netmask);
        }

        /// <summary>
        /// Returns the Netmask address of the current WiFi network as IPAddress
        /// </summary>
        /// <returns>The Netmask address of the current WiFi Netwrok</returns>
        public IPAddress GetWiFiNetmaskAddress()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.Netmask));
        }

        /// <summary>
        /// Returns the IP address of the DHCP Server of the current WiFi network as string
        /// </summary>
        /// <returns>The IP address for the current WiFi network of the DHCP Server as string</returns>
        public string GetWiFiDhcpServerString()
        {
            return this.ConvertIpToString(this.m_WifiManager.DhcpInfo.ServerAddress);
        }

        /// <summary>
        /// Returns the IP address of the DHCP Server of the current WiFi network as integer
        /// </summary>
        /// <returns>The IP address for the current WiFi network of the DHCP Server as integer</returns>
        public int GetWiFiDhcpServerInteger()
        {
            return this.m_WifiManager.DhcpInfo.ServerAddress;
        }

        /// <summary>
        /// Returns the IP address of the DHCP Server of the current WiFi network as bytes
        /// </summary>
        /// <returns>The IP address for the current WiFi network of the DHCP Server as bytes</returns>
        public byte[] GetWiFiDhcpServerBytes()
        {
            return this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.ServerAddress);
        }

        /// <summary>
        /// Returns the IP address of the DHCP Server of the current WiFi network as IPAddress
        /// </summary>
        /// <returns>The IP address for the current WiFi network of the DHCP Server as IPAddress</returns>
        public IPAddress GetWiFiDhcpServerAddress()
        {
            return new IPAddress(this.ConvertIpToBytes(this.m_WifiManager.DhcpInfo.ServerAddress));
        }

        #endregion

        #region Enable/Disable

        /// <summary>
        /// Gets whether the WiFi Manager is WiFi is enabled
        /// </summary>
        public bool EnableState
        {
            // Only true when fully enabled; use State to tell the enabling and disabling
            // transitions apart.
            get { return this.m_WifiManager.IsWifiEnabled; }
        }

        /// <summary>
        /// Gets the current WiFi State
        /// </summary>
        public global::Android.Net.WifiState State
        {
            get { return this.m_WifiManager.WifiState; }
        }

        /// <summary>
        /// Disconnects from the current Network
        /// </summary>
        public bool DisconnectWiFi()
        {
            // Short-circuit: without the permission found at construction, Disconnect is never
            // called and false is returned.
            return this.m_CanChangeWiFiState && this.m_WifiManager.Disconnect();
        }

        /// <summary>
        /// Enables WiFi 
        /// </summary>
        /// <returns>False if an error occured otherwise True</returns>
        public bool EnableWiFi()
        {
            // Unlike DisconnectWiFi, this does not check the cached permission first; the result
            // is whatever the platform call returns.
            return this.m_WifiManager.SetWifiEnabled(true);
        }

        /// <summary>
        /// Disables WiFi
        /// </summary>
        /// <returns>False if an error occured otherwise True</returns>
        public bool DisableWiFi()
        {
            return this.m_WifiManager.SetWifiEnabled(false);
        }

        #endregion


    }
}
