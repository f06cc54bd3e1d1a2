namespace EngineNS
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Puts stones on and takes them off, and rates every square that a stone influences for
	/// both players.
	/// </summary>
	internal class Evaluate
	{
		private Sort sort;
		private List<Mask> masks;
		public int movesEvaluated;

		public Evaluate (Sort sort)
		{
			this.sort = sort;
			this.masks = new List<Mask>();

			// The five-cell windows through the square (index 5), each other cell a stone or empty.
			for (int start=1; start<=5; start++)
				for (int stones=0; stones<16; stones++)
				{
					char[] cells = "xxxxxxxxxxx".ToCharArray();
					int count = 0, nearest = 5, bit = 0;
					for (int p=start; p<start+5; p++)
					{
						if (p==5) continue;
						cells[p] = '0';
						if ((stones >> bit++ & 1) == 0) continue;
						cells[p] = '1';
						count++;
						nearest = Math.Min(nearest, Math.Abs(p-5));
					}

					LineQuality lineQuality;
					if (count==4) lineQuality = LineQuality.four;
					else if (count==3) lineQuality = LineQuality.three;
					else if (count==2) lineQuality = LineQuality.two_2;
					else if (count==0) lineQuality = LineQuality.empty;
					else if (nearest==1) lineQuality = LineQuality.one_1;
					else if (nearest==2) lineQuality = LineQuality.one_2;
					else lineQuality = LineQuality.one_3;
					this.masks.Add(new Mask(lineQuality, new string(cells)));
				}

			// A stone here makes an open four (011110) or an open three (01110).
			for (int length=3; length<=4; length++)
				for (int start=5-length; start<5; start++)
				{
					char[] cells = "xxxxxxxxxxx".ToCharArray();
					cells[start] = '0';
					cells[start+length+1] = '0';
					for (int p=start+1; p<=start+length; p++) cells[p] = '1';
					this.masks.Add(new Mask(length==4 ? LineQuality.three_1 : LineQuality.two_1, new string(cells)));
				}

			// best first, since the first mask that matches gives the quality
			this.masks.Sort((a, b) => b.LineQuality.CompareTo(a.LineQuality));
		}

		/// <summary>
		/// Puts a stone of who on the square, or takes it off with Who.None.
		/// </summary>
		public void ModifyBoard (Square square, Who who)
		{
			if (who != Who.None) this.movesEvaluated++;
			square.symbol = who;
			this.Rate(square);

			for (int dir=0; dir<4; dir++)
				for (int i=0; i<10; i++)
				{
					Square neighbour = square.influencedSquares[dir, i];
					if (neighbour == null) continue;

					// the neighbour sees this square in the mirrored slot
					int shift = 2*(9-i);
					neighbour.patterns[dir] = neighbour.patterns[dir] & ~(3 << shift) | (int)who << shift;
					this.Rate(neighbour);
				}
		}

		private void Rate (Square square)
		{
			if (square.symbol == Who.None)
			{
				this.sort.SortSquare(square, this.SquareQualityOf(square, Who.BlackPlayer), this.SquareQualityOf(square, Who.WhitePlayer));
				return;
			}

			// a stone in five or more of its own colour in a row wins for its owner
			SquareQuality stone = this.IsFive(square) ? SquareQuality.winning : SquareQuality.occupied;
			this.sort.SortSquare(square,
				square.symbol == Who.BlackPlayer ? stone : SquareQuality.occupied,
				square.symbol == Who.WhitePlayer ? stone : SquareQuality.occupied);
		}

		private bool IsFive (Square square)
		{
			for (int dir=0; dir<4; dir++)
			{
				int inRow = 1;
				for (int i=4; i>=0 && (Who)(square.patterns[dir] >> 2*i & 3) == square.symbol; i--) inRow++;
				for (int i=5; i<10 && (Who)(square.patterns[dir] >> 2*i & 3) == square.symbol; i++) inRow++;
				if (inRow >= 5) return true;
			}
			return false;
		}

		private LineQuality LineQualityOf (int pattern, Who who)
		{
			foreach (Mask mask in this.masks)
			{
				int required = who == Who.BlackPlayer ? mask.RequiredPlayer1 : mask.RequiredPlayer2;
				if ((pattern & mask.MaskOut) == required) return mask.LineQuality;
			}
			return LineQuality.rest;
		}

		private SquareQuality SquareQualityOf (Square square, Who who)
		{
			int threes = 0, twos = 0, ones = 0;
			LineQuality best = LineQuality.rest;
			for (int dir=0; dir<4; dir++)
			{
				LineQuality line = this.LineQualityOf(square.patterns[dir], who);
				if (line > best) best = line;
				if (line == LineQuality.three || line == LineQuality.three_1) threes++;
				else if (line == LineQuality.two_1 || line == LineQuality.two_2) twos++;
				else if (line >= LineQuality.one_3 && line <= LineQuality.one_1) ones++;
			}

			if (best == LineQuality.four) return SquareQuality.four;
			if (threes >= 2) return SquareQuality.three_dir;
			if (best == LineQuality.three_1) return SquareQuality.three_1;
			if (threes > 0 && twos > 0) return SquareQuality.three_two;
			if (threes > 0 && ones > 0) return SquareQuality.three_one;
			if (threes > 0) return SquareQuality.three;
			if (twos >= 2) return SquareQuality.two_dir;
			if (twos > 0 && ones > 0) return SquareQuality.two_one;
			if (best == LineQuality.two_1) return SquareQuality.two_1;
			if (ones == 4) return SquareQuality.one_dir_all;
			if (best == LineQuality.two_2) return SquareQuality.two_2;
			if (ones >= 2) return SquareQuality.one_dir;
			if (best == LineQuality.one_1) return SquareQuality.one_1;
			if (best == LineQuality.one_2) return SquareQuality.one_2;
			if (best == LineQuality.one_3) return SquareQuality.one_3;
			if (best == LineQuality.empty) return SquareQuality.empty;
			return SquareQuality.rest;
		}
	}
}
