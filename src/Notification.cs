/*
 * Converts zero-based coordinates to text: the column becomes a letter from a to z and the row
 * becomes a one-based number, so row 0, column 2 reads "c1".
 */
namespace EngineNS
{
	using System;

	public static class Notification
	{
		public static string Row(int row)
		{
			return Convert.ToString(row+1);
		}

		public static string Column(int column)
		{
			char[] ca = {'a','b','c','d','e','f','g','h','i','j','k','l','m','n','o','p','q','r','s','t','u','v','w','x','y','z'};
			return Convert.ToString(ca[column]);
		}

		public static string Complete(int row, int column)
		{
			return Column(column) + Row(row);
		}

	}
}
