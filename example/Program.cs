// Starts Zombie Snipe headless and plays it with commands read one a line from standard input.
// Options: --data DIR (the device's data folder), --offline, --handheld, --dev (Settings.DevMode), --seed N.
using System;
using System.IO;
using UnityEngine;

namespace ZombieSnipe.Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string data = Path.Combine(Directory.GetCurrentDirectory(), "zombiesnipe-data");
			bool offline = false, handheld = false, dev = false;
			int seed = 1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data") data = Path.GetFullPath(args[++i]);
				else if (args[i] == "--offline") offline = true;
				else if (args[i] == "--handheld") handheld = true;
				else if (args[i] == "--dev") dev = true;
				else if (args[i] == "--seed") seed = int.Parse(args[++i]);
			}
			var host = new Host(data, offline, handheld, dev, seed);
			string line;
			while (!host.Quit && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Console.Write(host.Execute(line));
			}
			Engine.Quit();	// the end of input: the player closes the game
		}
	}
}
