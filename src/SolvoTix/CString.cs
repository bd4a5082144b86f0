namespace SolvoTix
{
	/// <summary>
	/// Cached number strings.
	/// </summary>
	public static class CString
	{
		/// <summary>
		/// "00" to "99", two digits with a leading zero, as for clock hours and minutes.
		/// </summary>
		public static readonly string[] NUMBER = CreateNumbers();

		private static string[] CreateNumbers()
		{
			string[] numbers = new string[100];
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = i.ToString("00");
			}
			return numbers;
		}
	}
}
