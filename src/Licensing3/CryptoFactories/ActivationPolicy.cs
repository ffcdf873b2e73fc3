using System;
using System.Runtime.CompilerServices;

namespace Licensing3.CryptoFactories
{
	/// <summary>
	/// What the licence checks do when a check fails or a licence expires.
	/// </summary>
	internal class ActivationPolicy
	{
		/// <summary>
		/// A signed response is laid out as an Int32 length, the signature of that length, then
		/// the signed data. It passes only when a verifier is set and the signature is good for
		/// the data; without a verifier nothing passes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool VerifySignature(byte[] c)
		{
			if (Verifier == null || c == null || c.Length < 4)
			{
				return false;
			}
			int length = BitConverter.ToInt32(c, 0);
			if (length <= 0 || length > c.Length - 4)
			{
				return false;
			}
			byte[] signature = new byte[length];
			Array.Copy(c, 4, signature, 0, length);
			byte[] data = new byte[c.Length - 4 - length];
			Array.Copy(c, 4 + length, data, 0, data.Length);
			try
			{
				return Verifier.Verify(data, signature);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The verifier of signed responses, with the public key only.
		/// </summary>
		internal static SignatureVerifier Verifier;

		internal bool ShowFailureMessage;

		internal string FailureMessage;

		internal bool TerminateOnFailure;

		internal bool LimitRuns;

		internal bool IsTrial;

		internal bool ShowExpiryMessage;

		internal string ExpiryMessage;
	}
}
