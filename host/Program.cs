// The host: does the engine's part. It starts the game at a scene, then reads the player's commands, one a line.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = Game.FirstScene, prefs = "prefs.txt";
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
				else scene = args[i];
			}
			Game.Boot(scene, prefs);
			string line;
			while (!Game.Quit && (line = Console.ReadLine()) != null) {
				string output = Game.Do(line);
				if (output.Length > 0) Console.Write(output);
			}
			return 0;
		}
	}
}
