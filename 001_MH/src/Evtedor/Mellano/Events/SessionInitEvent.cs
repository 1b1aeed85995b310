/*
 * Analytics event: a session started, on a device that has played before.
 */
namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SessionInit)]
	public class SessionInitEvent : TrackEventRequest
	{
	}
}
