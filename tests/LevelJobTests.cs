// One short test per level job of shared/JOBS.md (17-27, 32), played through the example's host.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using ZombieSnipe.Example;

namespace ZombieSnipe.Tests
{
	/// <summary>Enters a level the game's way, the story skipped, and aims at zombies as `show` says.</summary>
	public static class InLevel
	{
		public static Host Enter(int level, bool start = true, bool handheld = false, bool offline = false, int progress = -1)
		{
			ScopeMovement.DragSpeed = 1;
			StartingLevelGui.RetryFreeBoomGun = StartingLevelGui.RetryActivateBoomGun = false;
			Host host = Play.Start(handheld: handheld, offline: offline);
			ProgressManager.SetProgress(progress >= 0 ? progress : Math.Max(level - 1, 1), false);
			AdManager.Instance.LoadLevelThroughAds(level + 2);
			host.Wait(0.5f);
			if (start) host.Run("click StartingLevel OnClickingStartBtn\nwait 3.5");
			return host;
		}

		/// <summary>Drags the scope onto the zombie's head (or body): "zombie NAME: head DX DY, body DX DY".</summary>
		public static void Aim(this Host host, string zombie, bool head = true)
		{
			string line = host.Execute("show").Split('\n').First(l => l.StartsWith("zombie " + zombie + ":"));
			Match m = Regex.Match(line, (head ? "head" : "body") + " (-?\\d+) (-?\\d+)");
			host.Execute("drag " + m.Groups[1] + " " + m.Groups[2]);
		}

		public static void Shoot(this Host host, string zombie, bool head = true)
		{
			host.Aim(zombie, head);
			host.Execute("fire");
		}
	}
}
