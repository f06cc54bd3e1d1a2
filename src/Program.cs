/*
 * Replays the game record named on the command line onto a fresh board and prints the engine's
 * move for the side to move, or the winner when the search yields no best line. Board, move
 * generator, evaluator and search all share one Sort, and every replayed stone goes through
 * Evaluate.ModifyBoard so all ratings are current before the search starts.
 */
namespace EngineNS
{
	using System;

	/// <summary>
	/// Replays a .rec game record and asks the engine for the next move.
	/// </summary>
	public static class Program
	{
		private const int depth = 10;
		private static readonly TimeSpan maxThinkingTime = TimeSpan.FromSeconds(3);

		public static int Main (string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("usage: Engine GAME.rec");
				return 1;
			}

			OpenFile file = new OpenFile(args[0]);
			if (file.MoveList == null)
			{
				Console.WriteLine("Only .rec game records can be opened.");
				return 1;
			}
			Console.WriteLine("Black: " + file.BlackPlayerName);
			Console.WriteLine("White: " + file.WhitePlayerName);

			Squares squares = new Squares(file.BoardSize);
			Sort sort = new Sort(squares);
			MoveGenerator moveGenerator = new MoveGenerator(sort);
			Evaluate evaluate = new Evaluate(sort);
			Search search = new Search(moveGenerator, evaluate, sort);

			// Black moves first and the player toggles after each replayed stone, so after the
			// loop who is the side to move.
			Who who = Who.BlackPlayer;
			for (int i=0; i<file.MoveList.Count; i++)
			{
				Move move = file.MoveList[i];
				evaluate.ModifyBoard(squares[move.Row, move.Column], who);
				Console.WriteLine((i+1) + ". " + move + " " + move.TimeSpan.TotalSeconds + "s " + move.BestLine);
				who = TogglePlayer.Toggle(who);
			}

			search.AlphaBetaIterative(who, depth, maxThinkingTime, false);
			// No best line is reported as a finished game: a positive search value is read as
			// Black's win, anything else as White's.
			if (search.BestLine == null)
			{
				Console.WriteLine((search.Value > 0 ? "Black" : "White") + " has won.");
				return 0;
			}

			Square square = search.BestLine.SquareList[0];
			Move engineMove = new Move(square.Row, square.Column, search.ElapsedTime, search.BestLine.ToString());
			Console.WriteLine((who == Who.BlackPlayer ? "Black" : "White") + ": " + engineMove + " (" + engineMove.BestLine +
				"; depth " + search.DepthExamined + ", " + search.MovesEvaluated + " moves evaluated, " + engineMove.TimeSpan.TotalSeconds + "s)");
			return 0;
		}
	}
}
