using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Licensing3.CryptoFactories
{
	/// <summary>
	/// Keyed hash (HMAC-SHA256) of a heartbeat request; the key is the string's UTF-8 bytes.
	/// </summary>
	internal class HmacComputer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HmacComputer(string c)
		{
			key = Encoding.UTF8.GetBytes(c ?? "");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] Compute(byte[] c)
		{
			using (HMACSHA256 hmac = new HMACSHA256(key))
			{
				return hmac.ComputeHash(c);
			}
		}

		private byte[] key;
	}
}
