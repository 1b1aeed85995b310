/*
 * Returns the player stored under the game data's self entry.
 */
namespace evtedor.slapi.stateTypes
{
public static class GameDataExtensions
{
	public static Player GetPlayer(this GameData gameData)
	{
		return gameData.self.player;
	}
}
}
