/*
 * Keeps every square in one linked list per quality for each colour, plus a running score of the
 * position. Each square holds its own node for each colour, so SortSquare can move it between
 * lists without searching. The change in weight is added for black and subtracted for white. Value
 * reports ±Int32.MaxValue when either colour has a square of winning quality, and the running sum
 * otherwise.
 */
namespace EngineNS
{
	using System;
	using System.Collections.Generic;
	
	internal class Sort
	{
		private int value;
		public LinkedList<Square> []sortedBlack;
		public LinkedList<Square> []sortedWhite;
		private int[] squareValues;

		public Sort (Squares squares)
		{
			int maxSortedList = 20;	// one list per square quality

			squareValues = new int[maxSortedList];

			int i;
			for (i=0; i<maxSortedList; i++)
			{
				// Weights grow as 1.5^i, truncated: i=0 and i=1 give 1, i=2 gives 2, i=3 gives 3
				// and i=19 gives 2216.
				squareValues[i] = (int)Math.Pow(1.5, i);
			}

			// The sum of the square values
			value = 0;
			sortedBlack = new LinkedList<Square>[maxSortedList];
			sortedWhite = new LinkedList<Square>[maxSortedList];
			int j;
			for (j=0; j<maxSortedList; j++)
			{
				sortedBlack[j] = new LinkedList<Square>();
				sortedWhite[j] = new LinkedList<Square>();
			}

			LinkedListNode<Square> p, q;
			foreach (Square square in squares)
			{
				p = new LinkedListNode<Square>(square);
				square.listNodeBlack = p;
				// Every square starts in the empty list of each colour, and its node stays in
				// exactly one list per colour from then on.
				sortedBlack[(int)SquareQuality.empty].AddFirst(p);
				square.squareQualityBlack = SquareQuality.empty;
				square.backupBlack = SquareQuality.empty;

				q = new LinkedListNode<Square>(square);
				square.listNodeWhite = q;
				sortedWhite[(int)SquareQuality.empty].AddFirst(q);
				square.squareQualityWhite = SquareQuality.empty;
				square.backupWhite = SquareQuality.empty;
			}
		}

		
		public void SortSquare (Square square, SquareQuality squareQualityBlack, SquareQuality squareQualityWhite)
		{
			if (squareQualityBlack != square.squareQualityBlack)
			{
				// For example, black's quality rising from empty (2, weight 2) to one_1 (5, weight
				// 7) adds 5 to the score.
				value += squareValues[(int)squareQualityBlack] - squareValues[(int)square.squareQualityBlack];
				LinkedListNode<Square> node = square.listNodeBlack;
				node.List.Remove(node);
				sortedBlack[(int)squareQualityBlack].AddFirst(node);
				square.squareQualityBlack = squareQualityBlack;
			}

			if (squareQualityWhite != square.squareQualityWhite)
			{
				value -= squareValues[(int)squareQualityWhite] - squareValues[(int)square.squareQualityWhite];
				LinkedListNode<Square> node = square.listNodeWhite;
				node.List.Remove(node);
				sortedWhite[(int)squareQualityWhite].AddFirst(node);
				square.squareQualityWhite = squareQualityWhite;
			}
		}

		public int Value
		{
			get
			{
				// Black's winning list is checked first, so it decides the result if both colours
				// have winning squares.
				if (sortedBlack[(int)SquareQuality.winning].Count > 0) return Int32.MaxValue;
				else if (sortedWhite[(int)SquareQuality.winning].Count > 0) return -Int32.MaxValue;
				return value;
			}
		}
	}
}
