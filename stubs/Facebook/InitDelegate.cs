// Stand-in for Facebook.Unity.InitDelegate (Facebook SDK for Unity), written from the project's call sites.

namespace Facebook.Unity
{
	public delegate void InitDelegate();
}
