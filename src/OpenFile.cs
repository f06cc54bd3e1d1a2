/*
 * Loads a game record from a .rec file: two player-name lines, then one line per move, each parsed
 * into a Move. Other file extensions leave every field unset.
 */
namespace EngineNS
{
	using System;
	using System.Text.RegularExpressions;
	using System.Collections.Generic;
	using System.IO;
	using System.Globalization;

	public class OpenFile
	{
		public string FileName;
		public string BlackPlayerName;
		public string WhitePlayerName;
		public int BoardSize;
		public List<Move> MoveList;

		public OpenFile (string fileName)
		{
			if (fileName.EndsWith(".rec"))
			{
				LoadRecFile (fileName);
			}
		}

		private void LoadRecFile (string fileName)
		{
			using StreamReader r = new StreamReader(fileName);
			FileName = fileName;
			BlackPlayerName = r.ReadLine ();
			WhitePlayerName = r.ReadLine ();

			// The time needs a dot; for example "3,7,1.25,c4, d5" gives row 3, column 7, 1250 ms
			// and the best line "c4, d5".
			string pattern = "(?<row>\\d+),(?<column>\\d+),(?<time>\\d*\\.\\d*),(?<bestLine>.*)";
			Regex rex = new Regex(pattern);

			MoveList = new List<Move>();
			// The board size is fixed at 20, whatever the file holds.
			BoardSize = 20;

			string str;
			while ((str = r.ReadLine()) != null)
			{
				Match ma = rex.Match(str);
				int row = Convert.ToInt32(ma.Result("${row}"));
				int column = Convert.ToInt32(ma.Result("${column}"));
				// InvariantCulture parses the dot in any locale; the seconds are truncated to
				// whole milliseconds.
				TimeSpan time = new TimeSpan(0,0,0,0,(int)(1000.0*Convert.ToDouble(ma.Result("${time}"), CultureInfo.InvariantCulture)));
				string bestLine = ma.Result("${bestLine}");
				MoveList.Add(new Move(row, column, time, bestLine));
			}
			r.Close();
		}
	}
}
