/*
 * Records one placed stone: its zero-based row and column, and optionally the thinking time and a
 * best-line text. It prints in letter-and-number notation through Notification.
 */
namespace EngineNS
{
	using System;

	public class Move
	{
		private int row;
		private int column;
		private TimeSpan timeSpan;
		private string bestLine;

		/// <summary>
		/// Leaves timeSpan at zero and bestLine null.
		/// </summary>
		public Move (int row, int column)
		{
			this.row = row;
			this.column = column;
		}

		public Move (int row, int column, TimeSpan timeSpan, string bestLine)
		{
			this.row = row;
			this.column = column;
			this.timeSpan = timeSpan;
			this.bestLine = bestLine;
		}

		/// <summary>
		/// Copies all four fields, so the copy keeps the same time and best-line text.
		/// </summary>
		public Move (Move move)
		{
			this.row = move.row;
			this.column = move.column;
			this.timeSpan = move.timeSpan;
			this.bestLine = move.bestLine;
		}

		public int Row
		{
			get {return row;}
		}

		public int Column
		{
			get {return column;}
		}

		public TimeSpan TimeSpan
		{
			get {return timeSpan;}
		}

		public string BestLine
		{
			get {return bestLine;}
		}

		public override string ToString ()
		{
			return Notification.Complete(row, column);
		}
	}
}
