// Stand-in for the player that the launcher starts: the real player is another program that can't be
// had here. It only says that it started, and from where.
using System;
using System.Reflection;

namespace VGPlayerStarter.Stubs
{
	public class Player
	{
		static int Main()
		{
			Console.WriteLine("Player started: " + Assembly.GetEntryAssembly().Location);
			return 0;
		}
	}
}
