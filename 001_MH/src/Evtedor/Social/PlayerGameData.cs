/*
 * Holds one player's leaderboard data. Setting Experience also recomputes Level through a
 * converter that all instances share, so SetupLevelConverter must run before data is filled in, or
 * Level stays 0.
 */
namespace Evtedor.Social
{
	using JsonFx.Json;
	using Elravan.Social;
	using Evtedor.Server;
	using System;

	public class PlayerGameData
	{
		 
		public PlayerGameData() { }

		/// <summary>
		/// Creates the PlayerGameData object from the <see cref="PlayerInfoResult"/>.
		/// </summary>
		public PlayerGameData( string userId, PlayerInfoResult res )
		{
			UserId = userId;
			Experience = res.Experience;
			Name = res.Name;
			Rating = res.Rating;
			LastMissionId = res.LastMissionId;
		}

		/// <summary>
		/// Replaces the converter for every instance, but objects whose Experience was set earlier
		/// keep the Level they already computed.
		/// </summary>
		public static void SetupLevelConverter( Func<int, int> expToLevelConverter )
		{
			_expToLevelConverter = expToLevelConverter;
		}

		public string UserId { get; set; }
		public SocialPlatform Platform { get; set; }
		public string PictureUrl { get; set; }

		 
		/// <summary>
		/// JsonName maps this property to the "name" key when JsonFx reads or writes the object;
		/// the other three keys are mapped the same way.
		/// </summary>
		[JsonName("name")]
		public string Name { get; set; }

		[JsonName("rating")]
		public int Rating { get; set; }

		[JsonName("exp")]
		public int Experience
		{
			get { return _exp; }
			set
			{
				_exp = value;
				if ( _expToLevelConverter != null )
					Level = _expToLevelConverter( _exp );
			}
		}
		[JsonName("lastMissionId")]
		public string LastMissionId { get; set; }

		public int Level { get; private set; }

		public int TopPlacementChange { get; set; }

		private static Func<int, int> _expToLevelConverter;

		private int _exp;
	}
}
