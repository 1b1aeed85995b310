/*
 * What failed, for the reload dialog: each value is a multiple of 10000, so that ComplexErrorCode
 * can add the loader's or the server's error to it and divide it back out.
 */
namespace Evtedor.Utils
{
	public enum GameErrorCode
	{
		InitializationError = 10000,
		BatchError = 20000,
		BundleLoadError = 30000,
		GameTimeout = 40000,
		PrivateInfoError = 50000,
		PlayerInfoError = 60000,
		LinkError = 70000,
		PaymentError = 80000,
	}
}
