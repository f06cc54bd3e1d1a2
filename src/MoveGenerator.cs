/*
 * Builds candidate move lists for the search from the per-quality square lists that Sort keeps for
 * each colour. GenerateMoves walks the qualities from strong to weak, mixing the mover's own lists
 * (attacking) with the opponent's (defending). It stops early once a strong tier yields squares,
 * or once more than five candidates are collected. TakeSquareQuality appends one list, filtered by
 * cause when a cause square is given. whoIsOnMove and causeSquare are stored at the start of each
 * GenerateMoves call and are read by the helper.
 */
namespace EngineNS
{
	using System;
	using System.Collections.Generic;

	internal class MoveGenerator
	{
		/// <summary>
		/// Candidates come straight from these lists, so they must match the current board when
		/// GenerateMoves runs.
		/// </summary>
		private Sort sort;
		private Who whoIsOnMove;
		private Square causeSquare;
		/// <summary>
		/// Counts only the calls that get past the finished-game check.
		/// </summary>
		private long nbMoveGenerations;

		public MoveGenerator (Sort sort)
		{
			this.sort = sort;
		}

		/// <summary>
		/// Appends the squares of one quality, taken from the mover's lists when attacking and from
		/// the opponent's when defending. With a cause square, it keeps only squares whose cause,
		/// for the colour of the chosen list, equals that square's cause. Duplicates are not
		/// removed, so a square can be added once from each colour.
		/// </summary>
		private void TakeSquareQuality (List<Square> generatedSquares, SquareQuality squareQuality, bool attacking)
		{
			LinkedList<Square> sortedList;

			if (causeSquare!=null)
			{
				Square refSquare;
				if (attacking)
				{
					if (whoIsOnMove == Who.BlackPlayer)
					{
						sortedList = sort.sortedBlack[(int)squareQuality];
						refSquare = causeSquare.causeSquareBlack;
					}
					else
					{
						sortedList = sort.sortedWhite[(int)squareQuality];
						refSquare = causeSquare.causeSquareWhite;
					}
				}
				else
				{
					if (whoIsOnMove == Who.BlackPlayer)
					{
						sortedList = sort.sortedWhite[(int)squareQuality];
						refSquare = causeSquare.causeSquareWhite;
					}
					else
					{
						sortedList = sort.sortedBlack[(int)squareQuality];
						refSquare = causeSquare.causeSquareBlack;
					}
				}
				
				foreach (Square s in sortedList)
				{
					// Squares of the same cause as the cause square are taken.
					if ((sortedList == sort.sortedBlack[(int)squareQuality] ? s.causeSquareBlack : s.causeSquareWhite) == refSquare)
					{
						generatedSquares.Add(s);
					}
				}
			}
			else
			{
				if (attacking)
				{
					if (whoIsOnMove == Who.BlackPlayer) sortedList = sort.sortedBlack[(int)squareQuality];
					else sortedList = sort.sortedWhite[(int)squareQuality];
				}
				else
				{
					if (whoIsOnMove == Who.BlackPlayer) sortedList = sort.sortedWhite[(int)squareQuality];
					else sortedList = sort.sortedBlack[(int)squareQuality];
				}
				
				foreach (Square s in sortedList)
				{
					generatedSquares.Add(s);
				}
			}
		}

		/// <summary>
		/// Generates a number of squares in a generatedSquares list ordered from best to less good.
		/// </summary>
		/// <param name="whoIsOnMove">The player who has the turn</param>
		/// <param name="causeSquare">Null in the initial case, that is a square where the previous move was placed</param>
		/// <returns>The candidate squares for the next move</returns>
		public List<Square> GenerateMoves (Who whoIsOnMove, Square causeSquare)
		{
			List<Square> generatedSquares = new List<Square>();

			// we have already a fifth, it is finished
			if (sort.Value == Int32.MaxValue || sort.Value == -Int32.MaxValue) return generatedSquares;

			this.whoIsOnMove = whoIsOnMove;
			this.causeSquare = causeSquare;

			generatedSquares.Clear();
			nbMoveGenerations++;

			// The mover's four-quality squares come first and, if any exist, are returned alone.
			this.TakeSquareQuality(generatedSquares, SquareQuality.four, true);
			if (generatedSquares.Count>0) 
			{
				return generatedSquares;
			}

			// Next, the opponent's four-quality squares are returned alone as blocking candidates.
			this.TakeSquareQuality(generatedSquares, SquareQuality.four, false);
			if (generatedSquares.Count>0) return generatedSquares;

			// The mover's three_dir, then three_1, each end generation if they yield any square.
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_dir, true);
			if (generatedSquares.Count>0) 
			{
				return generatedSquares;
			}

			this.TakeSquareQuality(generatedSquares, SquareQuality.three_1, true);
			if (generatedSquares.Count>0) 
			{
				return generatedSquares;
			}

			// Weaker own threes are gathered first; currentCount then shows whether the opponent
			// has three_dir or three_1 squares. If it does, the opponent's weaker threes are added
			// and the list is returned without any twos.
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_two, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_one, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.three, true);
			int currentCount = generatedSquares.Count;
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_dir, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_1, false);
			if (currentCount != generatedSquares.Count)
			{
				this.TakeSquareQuality(generatedSquares, SquareQuality.three_two, false);
				this.TakeSquareQuality(generatedSquares, SquareQuality.three_one, false);
				this.TakeSquareQuality(generatedSquares, SquareQuality.three, false);
				return generatedSquares;
			}
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_two, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.three_one, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.three, false);

			// The twos and one_dir qualities of both sides follow, own before opponent. For
			// example, 3 own twos plus 3 opponent twos give 6 at the first check, which returns
			// before two_2 and one_dir of the opponent are added.
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_dir, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_one, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_1, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_dir_all, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_2, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_dir, true);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_dir, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_one, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_1, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_dir_all, false);
			if (generatedSquares.Count > 5) return generatedSquares;
			this.TakeSquareQuality(generatedSquares, SquareQuality.two_2, false);
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_dir, false);
			if (generatedSquares.Count > 5) return generatedSquares;

			// Single-stone qualities come last, own one_1 to one_3 and then the opponent's, with
			// the count checked after each list.
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_1, true);
			if (generatedSquares.Count > 5) return generatedSquares;
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_2, true);
			if (generatedSquares.Count > 5) return generatedSquares;
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_3, true);
			if (generatedSquares.Count > 5) return generatedSquares;

			this.TakeSquareQuality(generatedSquares, SquareQuality.one_1, false);
			if (generatedSquares.Count > 5) return generatedSquares;
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_2, false);
			if (generatedSquares.Count > 5) return generatedSquares;
			this.TakeSquareQuality(generatedSquares, SquareQuality.one_3, false);
			// This last check is > 0 rather than > 5, so any candidates at all are kept before
			// falling back to random squares.
			if (generatedSquares.Count > 0) return generatedSquares;
			
			this.TakeRandomEmptySquares(generatedSquares, 5);
			return generatedSquares;
		}
		
		/// <summary>
		/// Draws nbOfMoves entries at random from black's empty-quality list with replacement, so
		/// the same square can appear more than once.
		/// </summary>
		private void TakeRandomEmptySquares (List<Square> generatedSquares, int nbOfMoves)
		{
			LinkedList<Square> sortedList = sort.sortedBlack[(int)SquareQuality.empty];
			List<Square> candidateSquares = new List<Square>(sortedList);

			Random rand = new Random();
			for (int i=0; i<nbOfMoves; i++)
			{
				int j = rand.Next(candidateSquares.Count);
				generatedSquares.Add(candidateSquares[j]);
			}
		}
	}
}
