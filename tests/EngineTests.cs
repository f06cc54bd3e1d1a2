/*
 * Builds the engine exactly as Main does on a 20 x 20 board, places stones through ModifyBoard,
 * then checks square qualities, generated moves, the sort value and search results. xUnit makes a
 * new instance per test, so every board starts empty.
 */
namespace EngineNS.Tests
{
	using System;
	using System.Linq;
	using Xunit;

	/// <summary>
	/// The engine joined as the program joins it, on a 20 x 20 board.
	/// </summary>
	public class EngineTests
	{
		private Squares squares = new Squares(20);
		private Sort sort;
		private MoveGenerator moveGenerator;
		private Evaluate evaluate;
		private Search search;

		public EngineTests ()
		{
			this.sort = new Sort(this.squares);
			this.moveGenerator = new MoveGenerator(this.sort);
			this.evaluate = new Evaluate(this.sort);
			this.search = new Search(this.moveGenerator, this.evaluate, this.sort);
		}

		/// <summary>
		/// Places stones of one colour along one row; Who.None takes them off again.
		/// </summary>
		private void Put (Who who, int row, params int[] columns)
		{
			foreach (int column in columns) this.evaluate.ModifyBoard(this.squares[row, column], who);
		}

		/// <summary>
		/// Names are sorted so the assertions do not depend on generation order.
		/// </summary>
		private string Moves (Who who)
		{
			return string.Join(" ", this.moveGenerator.GenerateMoves(who, null).Select(s => s.ToString()).OrderBy(s => s));
		}

		/// <summary>
		/// first is the column of the four's first stone on row 5, and white a blocking column or
		/// -1; first 5 puts f6 to i6, completed at e6 or j6.
		/// </summary>
		[Theory]
		[InlineData(5, -1, "e6 j6")]	// open four
		[InlineData(0, -1, "e6")]		// closed by the wall
		[InlineData(5, 4, "j6")]		// closed by a white stone
		public void FourIsCompletedByBlackAndBlockedByWhite (int first, int white, string completing)
		{
			this.Put(Who.BlackPlayer, 5, first, first+1, first+2, first+3);
			if (white >= 0) this.Put(Who.WhitePlayer, 5, white);

			Assert.All(this.squares.Where(s => completing.Contains(s.ToString())), s => Assert.Equal(SquareQuality.four, s.squareQualityBlack));
			Assert.Equal(completing, this.Moves(Who.BlackPlayer));
			Assert.Equal(completing, this.Moves(Who.WhitePlayer));
		}

		[Fact]
		public void FiveDecidesTheGameUntilAStoneIsTakenOff ()
		{
			this.Put(Who.BlackPlayer, 5, 5, 6, 7, 8, 9);
			Assert.Equal(Int32.MaxValue, this.sort.Value);
			Assert.Empty(this.moveGenerator.GenerateMoves(Who.WhitePlayer, null));

			// Taking h6 off leaves four stones with a gap, so refilling h6 is Black's only move.
			this.Put(Who.None, 5, 7);
			Assert.NotEqual(Int32.MaxValue, this.sort.Value);
			Assert.Equal("h6", this.Moves(Who.BlackPlayer));
		}

		[Fact]
		public void PuttingOnAndTakingOffRestoresTheBoard ()
		{
			this.Put(Who.BlackPlayer, 9, 8, 9, 11);
			this.Put(Who.WhitePlayer, 10, 9, 10);
			// Covers the sort value plus every square's patterns and both qualities, so anything a
			// put-and-take fails to undo shows up.
			Func<string> state = () => this.sort.Value + string.Concat(this.squares.Select(s =>
				string.Join(",", s.patterns) + s.squareQualityBlack + s.squareQualityWhite));
			string before = state();

			foreach (Square square in this.squares.Where(s => s.symbol == Who.None).ToList())
			{
				this.evaluate.ModifyBoard(square, Who.WhitePlayer);
				Assert.NotEqual(before, state());
				this.evaluate.ModifyBoard(square, Who.None);
				Assert.Equal(before, state());
			}
		}

		[Fact]
		public void SearchFindsTheWinOfAnOpenThree ()
		{
			this.Put(Who.BlackPlayer, 5, 6, 7, 8);
			this.Put(Who.WhitePlayer, 12, 3, 14);
			Assert.Equal("f6 j6", this.Moves(Who.BlackPlayer));

			// The best line, printed with a max: prefix, must start at either end of the three g6
			// to i6.
			this.search.AlphaBetaIterative(Who.BlackPlayer, 3, TimeSpan.FromSeconds(60), false);

			Assert.StartsWith("max: ", this.search.BestLine.ToString());
			Assert.Contains(this.search.BestLine.SquareList[0].ToString(), new[] {"f6", "j6"});
		}
	}
}
