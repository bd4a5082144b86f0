namespace SolvoTix
{
	/// <summary>
	/// Whether CAssert.AutoCheck includes public fields besides [SerializeField] ones.
	/// </summary>
	public enum EPublicFieldsSettings
	{
		All
	}
}
