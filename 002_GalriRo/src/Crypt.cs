/*
 * Stores short texts reversibly. CryptString turns each character into three bytes: two random
 * outer bytes and a middle byte that holds the character XORed with both. DecryptString XORs each
 * triple back into one character.
 */
using System;
using System.Text;

namespace GalriRo
{
	static class Crypt
	{
		internal static string DecryptString (string crypted)
		{
			var bytes = new UTF8Encoding ().GetBytes (crypted);
			// Text whose UTF-8 byte count is not a multiple of three is returned unchanged.
			if (bytes.Length % 3 != 0)
				return crypted;
			if (bytes == null)
				return "";
			var nPwChars = 0;
			var plainChars = new char[bytes.Length / 3];
			for (int i = 1; i < bytes.Length; i = i + 3) {
				plainChars [nPwChars] = Convert.ToChar ((bytes [i] ^ bytes [i - 1]) ^ bytes [i + 1]);
				nPwChars++;
			}
			return new string (plainChars);
		}

		internal static string CryptString (string pw)
		{
			if (string.IsNullOrEmpty (pw))
				return null;
			var bytes = new byte[3 * pw.Length];
			var zufall = new Random ();
			var i = 1;
			foreach (var c in pw) {
				// No byte may be 0: SQLite hands the text back only up to its first NUL.
				do {
					bytes [i - 1] = Convert.ToByte (zufall.Next (1, 100));
					bytes [i + 1] = Convert.ToByte (zufall.Next (1, 100));
					// Example: 'A' (65) with outer bytes 3 and 5 gives 65^5=68, then 68^3=71;
					// decrypting gives 71^3^5=65.
					bytes [i] = Convert.ToByte (Convert.ToByte (c) ^ bytes [i + 1]);
					bytes [i] = Convert.ToByte (bytes [i] ^ bytes [i - 1]);
				} while (bytes [i] == 0);
				i += 3;
			}
			return new UTF8Encoding ().GetString (bytes);
		}

	}
}
