// Stand-in for UnbiasedTime (Asset Store "Unbiased Time" plugin), written from the project's call sites.
using System;

/// <summary>
/// Reads the machine's clock; nothing here guards against the clock being changed.
/// </summary>
public class UnbiasedTime
{
	private static readonly UnbiasedTime instance = new UnbiasedTime();

	private UnbiasedTime()
	{
	}

	public static UnbiasedTime Instance
	{
		get { return instance; }
	}

	/// <summary>The local date and time.</summary>
	public DateTime Now()
	{
		return DateTime.Now;
	}
}
