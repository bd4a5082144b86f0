namespace SolvoTix
{
	/// <summary>
	/// Which reference fields CAssert.AutoCheck looks at.
	/// </summary>
	public enum EObjectsToCheck
	{
		// Fields of the class and of all its base classes.
		All,
		// Only fields declared in the class itself.
		NotFromParent
	}
}
