namespace SolvoTix
{
	/// <summary>
	/// Joins parts into one string with no separator. Safe from any thread.
	/// </summary>
	public class CStringBuilder
	{
		public static readonly CStringBuilder Instance = new CStringBuilder();

		public string ToString(params object[] pParts)
		{
			return string.Concat(pParts);
		}
	}
}
