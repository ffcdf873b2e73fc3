namespace Licensing3.CryptoFactories
{
	/// <summary>
	/// Receiver of activation results, handed to the licence check scheduler.
	/// </summary>
	internal class ActivationResponder
	{
	}
}
