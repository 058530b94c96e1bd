/*
 * Runs the logo scene from a fresh prefs file and checks, through the engine's output lines, that
 * a tap skips to the last logo and that scene 1 is asked for only after that logo's frames. The
 * assembly attribute runs all test classes one at a time.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogoSceneTests
{
	[Fact]
	public void TapSkipsToLastLogoAndAsksForTheInterface()
	{
		List<string> lines = new List<string>();
		System.Action<string> grab = lines.Add;
		Engine.Output += grab;
		try {
			Host.Start(Path.GetTempFileName(), 1);
			Host.Command("frames 10");
			Assert.Contains("page logo_studio", lines);
			Host.Command("tap 300 300");
			Host.Command("frames 40");
			Assert.Contains("page logo_game", lines);
			Assert.DoesNotContain(lines, l => l.StartsWith("load scene 1"));
			Host.Command("frames 200");
			Assert.Contains("load scene 1 (interface)", lines);
		} finally {
			// Removed in finally so that a failed assert leaves no handler collecting lines.
			Engine.Output -= grab;
		}
	}
}
