namespace Game.Tests
{
	using Xunit;

	public class PlaceholderTests
	{
		[Fact]
		public void HostStartsAndExits()
		{
			Assert.Equal(0, Host.Program.Main(new string[0]));
		}
	}
}
