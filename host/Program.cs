// Starts the game at its first scene and reads commands from stdin, one a line; the end of the input quits
// the game the way closing the app would. `dotnet run --project host [scene]`.
using System;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			CommandRunner runner = new CommandRunner(Console.WriteLine);
			runner.Start(args.Length > 0 ? args[0] : null);
			string line;
			while (!runner.Quit && (line = Console.ReadLine()) != null)
				runner.Execute(line);
			if (!runner.Quit)
				runner.Execute("quit");
		}
	}
}
