using System.ServiceModel;

namespace Licensing3.CryptoFactories
{
	/// <summary>
	/// The online heartbeat service: takes a request payload and returns the signed response.
	/// </summary>
	[ServiceContract]
	internal interface IPayloadService
	{
		[OperationContract]
		byte[] ProcessPayload(byte[] c);
	}
}
