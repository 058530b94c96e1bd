/*
 * Drives scenes through Host commands and checks the strings Engine sends to its Output event,
 * which the constructor hooks into the lines list and Dispose unhooks. Run starts the host on a
 * new temp file and then sends each command in the order given.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class StorySceneTests : System.IDisposable
{
	readonly List<string> lines = new List<string>();

	public StorySceneTests() { Engine.Output += lines.Add; }
	public void Dispose() { Engine.Output -= lines.Add; }

	List<string> Run(params string[] commands)
	{
		Host.Start(Path.GetTempFileName(), 1);
		foreach (string c in commands) Host.Command(c);
		// Returns the field itself, so later Host.Command calls keep adding to the list the test
		// already holds.
		return lines;
	}

	[Fact]
	public void IntroPagesSkipByTapAndLeadToTheInterface()
	{
		List<string> lines = Run("load 04_intro", "frames 10", "tap 10 10", "frames 25");
		Assert.Contains("page intro_page_2", lines);
		Assert.DoesNotContain("page intro_page_3", lines);
		Host.Command("frames 400");
		Assert.True(lines.IndexOf("load scene 1 (interface)") > lines.IndexOf("page intro_page_3"));
	}

	[Fact]
	public void FinalScrollsTheCreditsThenLeadsToTheInterface()
	{
		List<string> lines = Run("load 05_final", "frames 60");
		float y = GameObject.Find("credits").transform.localPosition.y;
		Assert.InRange(y, 0.7f, 0.9f);
		Host.Command("frames 300");
		Assert.Contains("page final_page_2", lines);
		Assert.Contains("load scene 1 (interface)", lines);
	}
}
