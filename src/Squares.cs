namespace EngineNS
{
	using System.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// The board: boardSize x boardSize squares, each linked to the squares on its four lines.
	/// </summary>
	internal class Squares : IEnumerable<Square>
	{
		private Square[,] squares;

		public Squares (int boardSize)
		{
			this.squares = new Square[boardSize, boardSize];
			for (int row=0; row<boardSize; row++)
				for (int column=0; column<boardSize; column++)
					this.squares[row, column] = new Square(boardSize, row, column);

			// along the row, along the column and the two diagonals
			int[] rowStep = {0, 1, 1, 1};
			int[] columnStep = {1, 0, 1, -1};
			foreach (Square square in this.squares)
				for (int dir=0; dir<4; dir++)
					for (int i=0; i<10; i++)
					{
						// slots 0 to 4 are 5 to 1 steps back, slots 5 to 9 are 1 to 5 steps forward
						int steps = i<5 ? i-5 : i-4;
						int row = square.Row + steps*rowStep[dir];
						int column = square.Column + steps*columnStep[dir];
						if (row<0 || row>=boardSize || column<0 || column>=boardSize) continue;

						square.influencedSquares[dir, i] = this.squares[row, column];
						// an on-board cell is empty instead of a wall
						square.patterns[dir] &= ~(3 << 2*i);
					}
		}

		public Square this[int row, int column]
		{
			get {return this.squares[row, column];}
		}

		public IEnumerator<Square> GetEnumerator ()
		{
			foreach (Square square in this.squares) yield return square;
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return this.GetEnumerator();
		}
	}
}
