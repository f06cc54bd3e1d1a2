/*
 * Marks what holds a square or who is on move: nobody, either player, or a wall.
 */
namespace EngineNS
{
	public enum Who
	{
		None, BlackPlayer, WhitePlayer, Wall
	};
}
