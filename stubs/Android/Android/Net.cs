// Part of the stand-in for the Android framework (Mono.Android): Android.Net and Android.Net.Wifi (the host's network as the device's Wi-Fi).
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Android.Net
{
	public abstract class Uri : Java.Lang.Object
	{
		public static Uri Parse(string uriString)
		{
			return new StringUri(uriString);
		}

		public static Uri FromFile(Java.IO.File file)
		{
			// The path goes in unencoded here, while Android's FromFile escapes it, so a space
			// stays a space in ToString rather than becoming %20.
			return new StringUri("file://" + file.AbsolutePath);
		}

		public abstract string Scheme { get; }

		public abstract string Path { get; }

		sealed class StringUri : Uri
		{
			readonly string text;

			public StringUri(string text)
			{
				this.text = text ?? throw new ArgumentNullException(nameof(text));
			}

			public override string Scheme
			{
				get
				{
					int colon = text.IndexOf(':');
					return colon > 0 ? text.Substring(0, colon) : null;
				}
			}

			public override string Path
			{
				get
				{
					if (System.Uri.TryCreate(text, UriKind.Absolute, out var parsed))
						return System.Uri.UnescapeDataString(parsed.AbsolutePath);
					// A text that System.Uri cannot read as absolute comes back whole here, query
					// and fragment included, while Android's Path gives only the decoded path
					// part.
					return text;
				}
			}

			public override string ToString() { return text; }
		}
	}

	public enum WifiState
	{
		Disabling = 0,
		Disabled = 1,
		Enabling = 2,
		Enabled = 3,
		Unknown = 4,
	}
}

namespace Android.Net.Wifi
{
	/// <summary>The device's Wi-Fi: the host machine's first IPv4 network, switched on and off here.</summary>
	public class WifiManager : Java.Lang.Object
	{
		internal static readonly WifiManager Instance = new WifiManager();

		bool enabled = true;
		bool connected = true;

		WifiManager()
		{
		}

		/// <summary>A new start of the device: Wi-Fi on and connected.</summary>
		internal void Reset()
		{
			enabled = true;
			connected = true;
		}

		public bool IsWifiEnabled { get { return enabled; } }

		/// <summary>
		/// The state switches at once here, never passing through Enabling or Disabling as on
		/// Android.
		/// </summary>
		public WifiState WifiState { get { return enabled ? WifiState.Enabled : WifiState.Disabled; } }

		public bool SetWifiEnabled(bool enable)
		{
			enabled = enable;
			// Turning Wi-Fi on reconnects at once here; on Android the connection comes some time
			// later.
			connected = enable;
			return true;
		}

		public bool Disconnect()
		{
			if (!enabled)
				return false;
			connected = false;
			return true;
		}

		public WifiInfo ConnectionInfo
		{
			get
			{
				var network = connected ? HostNetwork.Find() : null;
				return new WifiInfo
				{
					IpAddress = network == null ? 0 : ToInt(network.Address),
					MacAddress = network?.Mac ?? "02:00:00:00:00:00",
					SSID = network == null ? "<unknown ssid>" : "\"" + network.Name + "\"",
				};
			}
		}

		public DhcpInfo DhcpInfo
		{
			get
			{
				var network = connected ? HostNetwork.Find() : null;
				if (network == null)
					return new DhcpInfo();
				return new DhcpInfo
				{
					IpAddress = ToInt(network.Address),
					Netmask = ToInt(network.Mask),
					Gateway = ToInt(network.Gateway),
					Dns1 = ToInt(network.Dns.ElementAtOrDefault(0)),
					Dns2 = ToInt(network.Dns.ElementAtOrDefault(1)),
					ServerAddress = ToInt(network.DhcpServer ?? network.Gateway),
				};
			}
		}

		/// <summary>An IPv4 address as Android gives it: the first byte in the lowest bits.</summary>
		static int ToInt(IPAddress address)
		{
			if (address == null || address.AddressFamily != AddressFamily.InterNetwork)
				return 0;
			return BitConverter.ToInt32(address.GetAddressBytes(), 0);
		}

		sealed class HostNetwork
		{
			public string Name;
			public IPAddress Address;
			public IPAddress Mask;
			public IPAddress Gateway;
			public IPAddress DhcpServer;
			public IPAddress[] Dns = new IPAddress[0];
			public string Mac;

			public static HostNetwork Find()
			{
				try
				{
					foreach (var nic in NetworkInterface.GetAllNetworkInterfaces())
					{
						if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
							continue;
						var properties = nic.GetIPProperties();
						var unicast = properties.UnicastAddresses.FirstOrDefault(u => u.Address.AddressFamily == AddressFamily.InterNetwork);
						if (unicast == null)
							continue;
						var bytes = nic.GetPhysicalAddress().GetAddressBytes();
						return new HostNetwork
						{
							Name = nic.Name,
							Address = unicast.Address,
							Mask = Try(() => unicast.IPv4Mask),
							Gateway = Try(() => properties.GatewayAddresses.Select(g => g.Address).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)),
							DhcpServer = Try(() => properties.DhcpServerAddresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)),
							Dns = Try(() => properties.DnsAddresses.Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToArray()) ?? new IPAddress[0],
							Mac = bytes.Length == 0 ? null : string.Join(":", bytes.Select(b => b.ToString("x2"))),
						};
					}
				}
				catch (NetworkInformationException)
				{
				}
				return null;
			}

			static T Try<T>(Func<T> get) where T : class
			{
				try
				{
					return get();
				}
				catch (Exception e) when (e is NotImplementedException || e is NotSupportedException || e is NetworkInformationException || e is PlatformNotSupportedException)
				{
					return null;
				}
			}
		}
	}

	public class WifiInfo : Java.Lang.Object
	{
		public int IpAddress { get; internal set; }
		public string MacAddress { get; internal set; }
		public string SSID { get; internal set; }
	}

	public class DhcpInfo : Java.Lang.Object
	{
		public int IpAddress { get; internal set; }
		public int Netmask { get; internal set; }
		public int Gateway { get; internal set; }
		public int Dns1 { get; internal set; }
		public int Dns2 { get; internal set; }
		public int ServerAddress { get; internal set; }
	}
}
