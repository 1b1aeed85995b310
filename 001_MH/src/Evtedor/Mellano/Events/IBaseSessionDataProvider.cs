/*
 * An event that carries the session's device data, filled by SetSessionData.
 */
namespace Evtedor.Mellano.Events
{
	public interface IBaseSessionDataProvider
	{
		int MemoryUsage { get; set; }
	}
}
