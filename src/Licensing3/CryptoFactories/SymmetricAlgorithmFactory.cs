using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing3.CryptoFactories
{
	/// <summary>
	/// Chooses the cipher of heartbeat responses.
	/// </summary>
	internal static class SymmetricAlgorithmFactory
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SymmetricAlgorithm Create()
		{
			return Aes.Create();
		}
	}
}
