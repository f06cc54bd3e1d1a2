/*
 * Precomputes bit masks that let an encoded line around a centre cell be compared with an
 * 11-character pattern. Cell 5, the centre, is skipped, and each of the other ten cells gets a
 * 2-bit field, 20 bits in all. 'x' cells are left out of maskOut. Each '1' cell adds code 1 to
 * RequiredPlayer1 and code 2 to RequiredPlayer2.
 */
namespace EngineNS
{
	public enum LineQuality
	{
		rest,	// end of block
		empty,	// empty (because 3x rest do not make a good quality)
		one_3,		// 10000
		one_2,		// 01000
		one_1,		// 00100
		two_2,		// 11000
		two_1,		// 01100
		three,		// 00110
		three_1,	// 10110
		four,		// 01111
	};

	/*
	 * symbol pattern		x			1
	 * patterns of interest:
	 * 0     (this cell is mostly irrelevant for a 5-in-a-row check)
	 * 1     01111
	 * 2     10111
	 * 3	 11011
	 * 4     11101
	 * 5     11110
	 */
	internal class Mask
	{
		private LineQuality lineQuality;
		private string pattern;
		private int maskOut;
		private int requiredPlayer1, requiredPlayer2;

		public Mask (LineQuality lineQuality, string pattern)
		{
			maskOut = 0;
			requiredPlayer1 = 0;
			requiredPlayer2 = 0;

			this.lineQuality = lineQuality;
			this.pattern = pattern;

			// Cells left of the centre (p 0 to 4) take bits 0 to 9 and cells right of it take bits
			// 10 to 19, so skipping the centre leaves no gap; for example p=6 gives shift 10.
			for (int p=0; p<=10; p++)
			{
				if (p==5) continue;

				int shift;
				if (p>5) shift = (p-1)*2;
				else shift = p*2;

				// A '0' cell adds mask bits but no required bits, so it asks for both bits clear.
				if (pattern[p]!='x') maskOut += 3 << shift;
				if (pattern[p]=='1') 
				{
					requiredPlayer1 += 1 << shift;
					requiredPlayer2 += 2 << shift;
				}
			}
		}

		public LineQuality LineQuality
		{
			get {return lineQuality;}
			set {lineQuality = value;}
		}

		public string Pattern
		{
			get {return pattern;}
		}

		public int MaskOut
		{
			get {return maskOut;}
		}

		public int RequiredPlayer1
		{
			get {return requiredPlayer1;}
		}

		public int RequiredPlayer2
		{
			get {return requiredPlayer2;}
		}

		public override string ToString ()
		{
			return pattern;
		}
	}
}
