/*
 * Asks the analytics API for the player's distinct id, by the game user id and the social ids the
 * player is signed in with; the answer is {"distinct_id": id}.
 */
using JsonFx.Json;

namespace Evtedor.Mellano
{
	[MellanoRequestClass("get_distinct")]
	public class GetDistinctRequest : BaseMellanoRequest
	{
		[JsonName("app_user_id")]
		public string AppUserId { get; set; }

		[JsonName("fb_scoped_id")]
		public string FbScopedId { get; set; }

		[JsonName("gp_id")]
		public string GpId { get; set; }

		[JsonName("gc_id")]
		public string GcId { get; set; }
	}
}
