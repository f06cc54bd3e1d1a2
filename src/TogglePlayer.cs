namespace EngineNS
{
	/// <summary>
	/// A class used by Search.cs (AlphaBeta)
	/// </summary>
	public static class TogglePlayer
	{
		public static Who Toggle (Who player)
		{
			// Any value other than BlackPlayer, including None and Wall, maps to BlackPlayer.
			if (player == Who.BlackPlayer) return Who.WhitePlayer;
			else return Who.BlackPlayer;
		}
	}
}
