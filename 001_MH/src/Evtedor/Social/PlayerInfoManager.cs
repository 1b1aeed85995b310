/*
 * Keeps the player's friends and their game progress for the friends leaderboard. Init subscribes
 * to the social layer's friends event. Each time a platform's friends arrive, their game user ids
 * go out in one player info request. The replies are merged into a dictionary keyed by game user
 * id, the friends list is rebuilt from it, and FriendsLoaded fires. A failed request opens the
 * reload dialog.
 */
namespace Evtedor.Social
{
	using Elravan.SharedLogic;
	using Elravan.Server;
	using Elravan.Social;
	using Evtedor.SharedLogic;
	using Evtedor.Server;
	using evtedor.slapi;
	using evtedor.slapi.defTypes;
	using evtedor.slapi.stateTypes;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Evtedor.Utils;
	 
	using Elravan.Network;
	 
	using Evtedor.Configuration;

	 
	public class PlayerInfoManager
	{
		public event Action FriendsLoaded;
		public event Action<List<PlayerGameData>> GlobalTopLoaded;
		public event Action<List<PlayerGameData>> RegionalTopLoaded;

		 
		public void Init( ISharedLogic logic )
		{
			_logic = logic;
			// Removing before adding keeps a single subscription when Init is called more than
			// once.
			SocialManager.Instance.FriendsLoaded -= OnFriendsLoaded;
			SocialManager.Instance.FriendsLoaded += OnFriendsLoaded;
		}

		public List<PlayerGameData> GetFriendsTop()
		{
			UpdateTop( TopType.Friends );
			// Stays null until the first friends load completes, since OnFriendsLoaded is what
			// assigns this list.
			return _tops[TopType.Friends].Top;
		}

		public Dictionary<string, PlayerGameData> GetFriends()
		{
			// Returns the live dictionary, so later loads change what callers already hold.
			return _friends;
		}

		public void GetGlobalTop()
		{
			GetTop( false, GlobalTopLoaded );
		}

		public void GetRegionalTop()
		{
			GetTop( true, RegionalTopLoaded );
		}

		private void GetTop( bool regional, Action<List<PlayerGameData>> onLoaded )
		{
		}

		private void UpdateTop( TopType topType )
		{
		}

		private void UpdateSelf( ref PlayerGameData ourData )
		{
			ourData.Platform = SocialPlatform.FB;
			ourData.PictureUrl = SocialManager.Instance.GetUserPicture( SocialPlatform.FB );
			// The stored game name wins; the Facebook user name is used only when that name is
			// null or empty.
			ourData.Name = string.IsNullOrEmpty( _logic.Data.self.player.name ) ? SocialManager.Instance.GetUserName( SocialPlatform.FB ) : _logic.Data.self.player.name;
			ourData.UserId = _logic.Data.self.userId.ToString();
			ourData.Rating = _logic.Data.self.player.rating.HasValue ? _logic.Data.self.player.rating.Value : 0;
			// A missing rating or experience counts as 0; setting Experience also updates Level.
			ourData.Experience = _logic.Data.self.player.exp.HasValue ? _logic.Data.self.player.exp.Value : 0;
		}

		private void UpdatePlacementChanges( TopType topType )
		{
		}

		private void OnFriendsLoaded( SocialPlatform platform )
		{
			Dictionary<string, string> platformMap;
			// FriendsIdMap holds, per platform, a map from social id to game user id; without an
			// entry for this platform nothing is requested.
			if ( !SocialManager.Instance.FriendsIdMap.TryGetValue( platform, out platformMap ) )
				return;

			var friendsData = SocialManager.Instance.GetFriendsData( platform ).ToList();
			var infoRequest = new PlayerInfoRequest<PlayerInfoResult>( platformMap.Values.ToArray() );
			infoRequest.Complete += (infoTask) =>
			{
				foreach ( var playerInfo in infoRequest.PlayerInfos )
				{
					// Reverse lookup from game user id to social id; First throws if a returned id
					// is missing from the map or from the social friend data.
					var socialId = platformMap.First( i => i.Value == playerInfo.Key ).Key;
					var d = friendsData.First( d_ => d_.Id == socialId );
					PlayerGameData data;
					if ( _friends.TryGetValue( playerInfo.Key, out data ) )
					{
						// For a known friend, name and picture are refreshed only from Facebook,
						// while rating and experience always are; LastMissionId is set only when
						// the entry is new.
						if ( platform == SocialPlatform.FB )
						{
							data.Platform = platform;
							data.Name = d.Name;
							data.PictureUrl = d.PictureUrl;
						}
						data.Rating = playerInfo.Value.Rating;
						data.Experience = playerInfo.Value.Experience;
					}
					else
						_friends[playerInfo.Key] =
							new PlayerGameData
							{
								Platform = platform, Name = d.Name, PictureUrl= d.PictureUrl, UserId = playerInfo.Key,
								Rating = playerInfo.Value.Rating, Experience = playerInfo.Value.Experience,
								LastMissionId = playerInfo.Value.LastMissionId
							};
				}

				// Rebuilds the whole list from the dictionary, so it holds friends from every
				// platform loaded so far.
				_tops[TopType.Friends].Top = _friends.Values.ToList();
				if ( FriendsLoaded != null )
					FriendsLoaded();
			};
			infoRequest.Error += request => GameStateManager.ReloadAppDialog( new ComplexErrorCode( GameErrorCode.PlayerInfoError, request.ErrorCode ) );
			infoRequest.Start();
		}

		private class TopInstance
		{
			public TopInstance( string cacheKey )
			{
				CachedTopKey = cacheKey;
			}

			public string CachedTopKey { get; private set; }
			public List<string> CachedTop { get; set; }
			public List<PlayerGameData> Top { get; set; }
		}

		private enum TopType
		{
			Global,
			Region,
			Friends
		}

		private ISharedLogic _logic;

		private readonly Dictionary<TopType, TopInstance> _tops = new Dictionary<TopType, TopInstance>
		{
			{ TopType.Global, new TopInstance( "globalTop" ) },
			{ TopType.Region, new TopInstance( "regionTop" ) },
			{ TopType.Friends, new TopInstance( "friendsTop" ) }
		};

		private readonly Dictionary<string, PlayerGameData> _friends = new Dictionary<string, PlayerGameData>();
	}
}
