/*
 * Picks a move by iterative deepening over an alpha-beta search. Each pass of AlphaBetaIterative
 * places every root candidate through Evaluate, scores the reply with AlphaBeta and removes the
 * stone again. The last finished pass, or an early winning line, is kept in bestLines and
 * bestLineIndex. Scores come from Sort.Value, positive for black. The clock is checked at the root
 * after each candidate and inside AlphaBeta once every 10000 calls.
 */
namespace EngineNS
{
	using System;
	using System.Collections.Generic;
	
	internal class Search
	{
		public BestLine[] bestLines;
		public int bestLineIndex;
		/// <summary>
		/// Holds the pass in progress; it is copied to bestLines only when a pass finishes or a win
		/// is found, so a timed-out pass never replaces the earlier result.
		/// </summary>
		private BestLine[] tmpLines;
		private int tmpBestLineIndex;

		private TimeSpan maxThinkingTime;
		private DateTime startTime;
		private TimeSpan elapsedTime;

		private MoveGenerator moveGenerator;
		private Evaluate evaluate;
		private Sort sort;
		private int nbCutoffs;
		private int depthExamined;
		private int timeoutCounter;

		public Search (MoveGenerator moveGenerator, Evaluate evaluate, Sort sort)
		{
			this.moveGenerator = moveGenerator;
			this.evaluate = evaluate;
			this.sort = sort;
		}

		public void AlphaBetaIterative (Who whoIsOnMove, int depth, TimeSpan maxThinkingTime, bool considerAllMoves)
		{
			this.maxThinkingTime = maxThinkingTime;
			timeoutCounter = 0;
			bestLines = null;
			depthExamined = 0;
			startTime = DateTime.Now;
			// Pass ply searches ply plies below each root move, so pass 0 scores every candidate
			// directly by Sort.Value.
			for (int ply=0; ply<depth; ply++)
			{
				tmpBestLineIndex = -1;
				List<Square> squares = moveGenerator.GenerateMoves(whoIsOnMove, null);
				if (squares.Count == 0) return;
				tmpLines = new BestLine[squares.Count];

				for (int i=0; i<squares.Count; i++)
				{
					Square s = squares[i];

					// test : put the original stone on the new postion, run alpha beta, then change it back
					evaluate.ModifyBoard(s, whoIsOnMove);
					// AlphaBeta scores from the replying side's view. Negating after black's move
					// and not after white's leaves every root value from black's view, so black
					// keeps the maximum and white the minimum.
					if (whoIsOnMove == Who.BlackPlayer)
						tmpLines[i] = -AlphaBeta(ply, -Int32.MaxValue, Int32.MaxValue, TogglePlayer.Toggle(whoIsOnMove));
					else
						tmpLines[i] = AlphaBeta(ply, -Int32.MaxValue, Int32.MaxValue, TogglePlayer.Toggle(whoIsOnMove));

					// change it immediately back
					evaluate.ModifyBoard(s, Who.None);
					tmpLines[i].SquareList.Insert(0, s);

					if (tmpBestLineIndex == -1 ||
						whoIsOnMove == Who.BlackPlayer && tmpLines[i].Value>tmpLines[tmpBestLineIndex].Value ||
						whoIsOnMove == Who.WhitePlayer && tmpLines[i].Value<tmpLines[tmpBestLineIndex].Value)
						tmpBestLineIndex = i;

					elapsedTime = DateTime.Now-startTime;
					// The ply>0 test lets pass 0 always finish, so bestLines is set whenever any
					// candidate exists.
					if (elapsedTime>=maxThinkingTime && ply>0) {
						return;
					}

					// if the player on move has found a winning line, stop thinking immediately
					if (!considerAllMoves)
					if (whoIsOnMove == Who.BlackPlayer && tmpLines[tmpBestLineIndex].Value == Int32.MaxValue ||
						whoIsOnMove == Who.WhitePlayer && tmpLines[tmpBestLineIndex].Value == -Int32.MaxValue)
					{
						bestLines = tmpLines;
						bestLineIndex = tmpBestLineIndex;
						depthExamined = ply+1;
						return;
					}
				}
				bestLines = tmpLines;
				bestLineIndex = tmpBestLineIndex;
				depthExamined = ply+1;

				// determine quit quickly when a forced line was found
				elapsedTime = DateTime.Now-startTime;
				// A decided score for either side ends the deepening.
				if (tmpLines[tmpBestLineIndex].Value == Int32.MaxValue ||
					tmpLines[tmpBestLineIndex].Value == -Int32.MaxValue)
					return;

				// stop when only one move is possible or the thinking time has passed
				if (!considerAllMoves && squares.Count == 1) return;
				if (elapsedTime >= maxThinkingTime) {
					return;
				}
			}
		}

		////////////////////////////////////// Alpha Beta ////////////////////////////////////
		private BestLine AlphaBeta (int ply, int alpha, int beta, Who whoIsOnMove)
		{
			BestLine bestLine = null;
			// The clock is read only when the counter reaches zero, then again after 10000 more
			// calls; on timeout the static score ends this subtree.
			if (timeoutCounter == 0) {
				elapsedTime = DateTime.Now-startTime;
				if (elapsedTime >= maxThinkingTime) {
					return new BestLine(whoIsOnMove==Who.BlackPlayer ? sort.Value : -sort.Value);
				}
				timeoutCounter = 10000;
			}
			timeoutCounter--;

			if (ply == 0) {
				return new BestLine(whoIsOnMove==Who.BlackPlayer ? sort.Value : -sort.Value);
			}

			List<Square> squares = moveGenerator.GenerateMoves(whoIsOnMove, null);
			foreach (Square s in squares)
			{
				evaluate.ModifyBoard(s, whoIsOnMove);
				BestLine current = -AlphaBeta(ply-1, -beta, -alpha, TogglePlayer.Toggle(whoIsOnMove));
				evaluate.ModifyBoard(s, Who.None);

				// The null test accepts the first child even if it doesn't beat alpha, so a line
				// always exists; later children must beat alpha. A value at or above beta cuts off
				// the remaining siblings.
				if (bestLine == null || current.Value > alpha) {
					bestLine = current;
					bestLine.SquareList.Insert(0, s);
					if (current.Value >= beta) {
						nbCutoffs++;
						return bestLine;
					}
					alpha = bestLine.Value;
				}
			}

			// no valid squares to place stone on, bestLine == null
			if (bestLine != null) return bestLine;
			// No candidates occur when GenerateMoves sees a decided game, so the static score,
			// ±Int32.MaxValue in that case, is returned.
			return new BestLine(whoIsOnMove==Who.BlackPlayer ? sort.Value : -sort.Value);
		}

		public TimeSpan ElapsedTime
		{
			get {return elapsedTime;}
		}

		public int MovesEvaluated
		{
			get {return evaluate.movesEvaluated;}
		}

		public int DepthExamined
		{
			get {return depthExamined;}
		}

		public int Value
		{
			get {return sort.Value;}
		}

		public BestLine BestLine
		{
			get
			{
				// Null until a pass has finished.
				if (bestLines!=null) return bestLines[bestLineIndex];
				return null;
			}
		}
	}
}
