/*
 * Analytics event: the first session on this device started.
 */
namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SessionFirstInit)]
	public class SessionFirstInitEvent : TrackEventRequest
	{
	}
}
