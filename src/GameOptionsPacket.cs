/// <summary>
/// A new game's settings: one PlayerInfo per seat and rule flags where true means the default rule.
/// Both counts read each seat's type, so every seat must be filled. lastValidPacket keeps the
/// packet last used to start.
/// </summary>
public class GameOptionsPacket
{
	public PlayerInfo[] playersInfo = new PlayerInfo[GooseGame.kNumberOfPlayers];
	public bool dadoDefault = true;
	public bool laberintoDefault = true;
	public bool ocaDefault = true;

	public static GameOptionsPacket lastValidPacket;

	/// <summary>
	/// Counts every seat not set to OFF, humans and CPUs alike.
	/// </summary>
	public int GetNumberOfPlayers()
	{
		int players = 0;

		foreach (PlayerInfo playerInfo in playersInfo)
		{
			if (playerInfo.playerType != PlayerMenuPrincipal.PlayerType.OFF)
				players++;
		}

		return players;
	}
	
	public int GetNumberOfHumans()
	{
		int players = 0;
		
		foreach (PlayerInfo playerInfo in playersInfo)
		{
			if (playerInfo.playerType == PlayerMenuPrincipal.PlayerType.Player)
				players++;
		}
		
		return players;
	}
}
