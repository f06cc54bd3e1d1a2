/*
 * Holds the per-square state that the engine's classes share: coordinates, the stone on the
 * square, four 20-bit direction patterns, and for each colour its quality, list node, cause square
 * and backup quality. The fields are public so that Sort and MoveGenerator can read and update
 * them directly.
 */
namespace EngineNS
{
	using System.Collections.Generic;

	/// <summary>
	/// Sort uses each member's number as its list index and weight exponent; the 20 members match
	/// its 20 lists.
	/// </summary>
	public enum SquareQuality
	{
		occupied,
		rest,
		empty,
		one_3, one_2, one_1,
		one_dir, one_dir_all,
		two_2, two_one, two_1, two_dir,
		three, three_one, three_2, three_two, three_1, three_dir,
		four, winning
	};

	public class Square
	{
		int row;
		int column;
		int boardSize;
		public Square[,] influencedSquares;

		public Who symbol;
		public int[] patterns;
		public uint lineQualityAllDir;
		public LinkedListNode<Square> listNodeBlack, listNodeWhite;
		public SquareQuality squareQualityBlack, squareQualityWhite;
		public Square causeSquareBlack, causeSquareWhite;
		public SquareQuality backupBlack, backupWhite;
		public int value;

		public Square (int boardSize, int row, int column)
		{
			this.boardSize = boardSize;
			this.row = row;
			this.column = column;
			// Four rows of ten entries.
			influencedSquares = new Square[4,2*5];
			patterns = new int[4];
			// erase values
			patterns[0] = 0xfffff;
			patterns[1] = 0xfffff;
			patterns[2] = 0xfffff;
			patterns[3] = 0xfffff;
		}

		public int Row
		{
			get {return row;}
		}

		public int Column
		{
			get {return column;}
		}

		public override string ToString ()
		{
			return Notification.Complete(row, column);
		}
	}
}
