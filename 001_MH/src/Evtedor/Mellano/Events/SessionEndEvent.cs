/*
 * Analytics event: the session ended, after SessionDuration seconds, for the reason in EndCode
 * ("session_end" after a long sleep, "timeout").
 */
using JsonFx.Json;

namespace Evtedor.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SessionEnd)]
	public class SessionEndEvent : TrackEventRequest, IBaseSessionDataProvider
	{
		[JsonName("session_duration")]
		public int SessionDuration { get; set; }

		[JsonName("end_code")]
		public string EndCode { get; set; }

		[JsonName("memory_usage")]
		public int MemoryUsage { get; set; }
	}
}
