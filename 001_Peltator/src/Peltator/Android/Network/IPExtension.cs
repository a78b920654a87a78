/*
 * Converts IPv4 addresses between byte arrays, dotted strings and packed ints. The int forms go
 * through BitConverter, so their byte order follows the machine. On a little-endian device the
 * first address byte is the lowest int byte, which is also the byte the int overloads of
 * ToStringIP and ToByteIP read first, so the conversions round-trip.
 */
namespace Peltator.Android.Network
{
	using System;

	public static class IPExtension
	{
		/// <summary>
		/// Arrays of four or more bytes use their first four; shorter ones are right-aligned into
		/// four zero bytes, so {10, 1} becomes {0, 0, 10, 1}.
		/// </summary>
		public static int ToIntIP(this byte[] ip)
		{
			if (ip.Length >= 4)
			{
				return BitConverter.ToInt32(ip, 0);
			}
			else
			{
				byte[] work = new byte[4];
				Array.Copy(ip, 0, work, 4 - ip.Length, ip.Length);
				return BitConverter.ToInt32(work, 0);
			}
		}

		/// <summary>
		/// Same padding counted from startIndex: a 6-byte array read at 4 copies its last two bytes
		/// into positions 2 and 3.
		/// </summary>
		public static int ToIntIP(this byte[] ip, int startIndex)
		{
			if ((ip.Length - startIndex) >= 4)
			{
				return BitConverter.ToInt32(ip, startIndex);
			}
			else
			{
				byte[] work = new byte[4];
				Array.Copy(ip, startIndex, work, 4 - (ip.Length - startIndex), ip.Length - startIndex);
				return BitConverter.ToInt32(work, 0);
			}
		}

		public static string ToStringIP(this byte[] ip)
		{
			if (ip.Length >= 4)
			{
				return ip[0] + "." + ip[1] + "." + ip[2] + "." + ip[3];
			}
			else
			{
				byte[] work = new byte[4];
				Array.Copy(ip, 0, work, 4 - ip.Length, ip.Length);
				return work[0] + "." + work[1] + "." + work[2] + "." + work[3];
			}
		}

		public static string ToStringIP(this byte[] ip, int startIndex)
		{
			if ((ip.Length - startIndex) >= 4)
			{
				return ip[startIndex + 0] + "." + ip[startIndex + 1] + "." + ip[startIndex + 2] + "." + ip[startIndex + 3];
			}
			else
			{
				byte[] work = new byte[4];
				Array.Copy(ip, startIndex, work, 4 - (ip.Length - startIndex), ip.Length - startIndex);
				return work[0] + "." + work[1] + "." + work[2] + "." + work[3];
			}
		}

		public static string ToStringIP(this int ip)
		{
			return (ip & 0xFF) + "." + ((ip >> 8) & 0xFF) + "." + ((ip >> 16) & 0xFF) + "." + ((ip >> 24) & 0xFF);
		}

		public static byte[] ToByteIP(this int ip)
		{
			return new byte[] { (byte)(ip & 0xFF), (byte)((ip >> 8) & 0xFF), (byte)((ip >> 16) & 0xFF), (byte)((ip >> 24) & 0xFF) };
		}

		public static int ToIntIP(this string ip)
		{
			// byte.Parse throws for a part that is not a number from 0 to 255; a wrong part count
			// returns 0 instead.
			var splitted = ip.Split('.');

			if (splitted.Length != 4)
			{
				return 0;
			}

			byte[] result = new byte[splitted.Length];
			for (byte i = 0; i < 4; i++)
			{
				result[i] = byte.Parse(splitted[i]);
			}

			return BitConverter.ToInt32(result, 0);
		}

		public static byte[] ToByteIP(this string ip)
		{
			byte[] result = new byte[4];
			var splitted = ip.Split('.');

			// A wrong part count returns four zero bytes rather than throwing.
			if (splitted.Length != 4)
			{
				return result;
			}
			for (byte i = 0; i < 4; i++)
			{
				result[i] = byte.Parse(splitted[i]);
			}

			return result;
		}
	}
}
