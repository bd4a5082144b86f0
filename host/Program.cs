// The host: does the engine's part. It builds the objects that the scenes would hold and runs the frame loop.
namespace Host
{
	public static class Program
	{
		public static int Main(string[] pArgs)
		{
			return 0;
		}
	}
}
