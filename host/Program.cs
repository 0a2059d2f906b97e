// The start: plays the engine's part (fills the scene table, loads Startup, runs frames until Application.Quit)
namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			System.Console.WriteLine("host: no scene builds yet");
			return 0;
		}
	}
}
