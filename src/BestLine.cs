namespace EngineNS
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A BestLine value is the black player value - white player value.
	/// If white is on move, it is with a negative sign
	/// </summary>
	public class BestLine
	{
		public List<Square> SquareList;
		private int value;

		public BestLine (int value)
		{
			SquareList = new List<Square>();
			this.value = value;
		}

		public int Value
		{
			get {return value;}
		}

		/// <summary>
		/// This negates the value in place and returns the same object, so the operand is changed
		/// as well.
		/// </summary>
		public static BestLine operator - (BestLine line)
		{
			line.value = -line.value;
			return line;
		}

		public override string ToString ()
		{
			string s;
			// Int32.MaxValue and its negation mark decided lines and print as "max" and "min".
			if (value == Int32.MaxValue) s = "max: ";
			else if (value == -Int32.MaxValue) s = "min: ";
			else s = value.ToString() + ": ";

			for (int j=0; j<SquareList.Count; j++)
			{
				if (j==0) s += SquareList[j];
				else s += ", " + SquareList[j];
			}

			return s;
		}
	}
}
