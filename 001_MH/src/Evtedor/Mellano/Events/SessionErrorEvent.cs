/*
 * Analytics event: an error was logged; its hash code and the start of its text.
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SessionError)]
	public class SessionErrorEvent : TrackEventRequest
	{
		[JsonName("error_code")]
		public string ErrorCode { get; set; }

		[JsonName("error_message")]
		public string ErrorMessage { get; set; }
	}
}
