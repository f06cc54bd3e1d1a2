/*
 * Runs Main on record files written to the temp folder, capturing console output behind the exit
 * code.
 */
namespace EngineNS.Tests
{
	using System;
	using System.IO;
	using System.Globalization;
	using Xunit;

	public class ProgramTests
	{
		/// <summary>
		/// The console is restored and the file deleted even when Main throws.
		/// </summary>
		private static string Run (string fileName, string record)
		{
			string path = Path.Combine(Path.GetTempPath(), fileName);
			File.WriteAllText(path, record);
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				return Program.Main(new[] {path}) + " " + output;
			}
			finally
			{
				Console.SetOut(console);
				File.Delete(path);
			}
		}

		[Fact]
		public void RecordIsReplayedAndAnswered ()
		{
			// Black's four f6-i6 is closed by White's e6: White must block at j6. The seconds keep
			// their dot where the culture writes a decimal comma.
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("");
			CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator = ",";
			string blocked = Run("closed-four.rec", "B\nW\n5,5,1.0,\n5,4,1.0,\n5,6,1.0,\n10,10,1.0,\n5,7,1.0,\n10,12,1.0,\n5,8,1.0,\n");
			// The culture is put back before the asserts run, so a failing assert cannot leave it
			// changed.
			CultureInfo.CurrentCulture = culture;
			Assert.StartsWith("0 Black: B", blocked);
			Assert.Contains("7. i6 1s", blocked);
			Assert.Contains("White: j6 (", blocked);

			// Black's five stones a1 to e1 end this record, so Main reports the winner instead of
			// a move.
			string won = Run("five.rec", "B\nW\n0,0,.5,\n9,9,.5,\n0,1,.5,\n9,11,.5,\n0,2,.5,\n11,9,.5,\n0,3,.5,\n11,11,.5,\n0,4,.5,\n");
			Assert.Contains("Black has won.", won);

			// A name without .rec gives exit code 1 and the message.
			Assert.StartsWith("1 Only .rec", Run("game.txt", ""));
		}
	}
}
