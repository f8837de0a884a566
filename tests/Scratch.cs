using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using ZombieSnipe.Example;
namespace ZombieSnipe.Tests
{
	public class Scratch
	{
		readonly ITestOutputHelper o; public Scratch(ITestOutputHelper o) { this.o = o; }
		[Fact] public void Explore()
		{
			var sw = System.Diagnostics.Stopwatch.StartNew();
			var host = InLevel.Enter(2);
			o.WriteLine(host.Execute("show"));
			host.Aim("Middle", false);
			o.WriteLine(host.Execute("show"));
			host.Execute("fire");
			host.Wait(1);
			o.WriteLine(host.Execute("show"));
			o.WriteLine("score " + Player.Instance.Score + " errors " + string.Join("|", Engine.Errors));
			o.WriteLine("t " + sw.ElapsedMilliseconds);
		}
	}
}
