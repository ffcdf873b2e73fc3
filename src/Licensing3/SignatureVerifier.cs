using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Licensing3
{
	/// <summary>
	/// Checks RSA signatures (SHA-256, PKCS#1 v1.5) against a public key given as XML.
	/// </summary>
	internal class SignatureVerifier
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SignatureVerifier(int c)
		{
			rsa = new RSACryptoServiceProvider(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FromXmlString(string c)
		{
			rsa.FromXmlString(c);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Verify(byte[] c, byte[] e)
		{
			return rsa.VerifyData(c, e, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		}

		private RSACryptoServiceProvider rsa;
	}
}
