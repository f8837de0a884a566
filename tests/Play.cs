// Test helper: a fresh game on the example's host, with its own data folder, driven by the host's typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZombieSnipe.Tests
{
	public static class Play
	{
		public static string NewDataFolder()
		{
			// Each call gets its own folder under the temp path, so runs never share saved data.
			string path = Path.Combine(Path.GetTempPath(), "zombiesnipe-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>Starts the game (boot scene 0) in a new data folder, or the given one, and waits until the menu is up.</summary>
		public static Host Start(string data = null, bool offline = false, bool handheld = false, bool devMode = false)
		{
			var host = new Host(data ?? NewDataFolder(), offline, handheld, devMode);
			host.Wait(2);
			return host;
		}

		/// <summary>Runs commands, one a line, and returns what they showed.</summary>
		public static string Run(this Host host, string commands)
		{
			string shown = "";
			// Trimming strips indentation and the carriage return left by CRLF text before each
			// line reaches Execute.
			foreach (string line in commands.Split('\n')) shown += host.Execute(line.Trim());
			return shown;
		}
	}
}
