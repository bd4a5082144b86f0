// Stand-in for the CielaSpike namespace (Thread Ninja plugin): only its `using` occurs in src, so this type just makes the namespace exist.

namespace CielaSpike
{
	internal static class NamespacePlaceholder
	{
	}
}
