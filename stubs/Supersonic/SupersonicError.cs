// Stand-in for SupersonicError (Supersonic ad SDK), written from the project's call sites.

/// <summary>An error reported through the SupersonicEvents callbacks.</summary>
public class SupersonicError
{
	private readonly int code;
	private readonly string description;

	public SupersonicError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public int getErrorCode()
	{
		return code;
	}

	public string getDescription()
	{
		return description;
	}
}
