/*
 * Checks the shipped level files and how GameLevel reads bad input. LevelsDir walks up from the
 * test binary's folder to a Levels folder, either directly or under src, that holds intro.txt. One
 * test counts 30 level files in each of location1 to location4 and round-trips every .txt file
 * through FromString and ToString. The other feeds hand-made text to see which lines are skipped,
 * read as NONE or rejected with FormatException.
 */
using System;
using System.IO;
using Xunit;

public class LevelDataTests
{
	static string LevelsDir()
	{
		// Every ancestor up to the root is tried, so the search works from any folder below the
		// one that holds Levels or src/Levels.
		for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent) {
			foreach (string p in new string[] { Path.Combine(d.FullName, "Levels"), Path.Combine(d.FullName, "src", "Levels") }) {
				if (File.Exists(Path.Combine(p, "intro.txt")))
					return p;
			}
		}
		// Reached only when no ancestor has intro.txt in either place.
		throw new DirectoryNotFoundException("Levels");
	}

	[Fact]
	public void EveryShippedLevelReadsBackEqual()
	{
		string dir = LevelsDir();
		for (int i = 1; i <= 4; i++)
			Assert.Equal(30, Directory.GetFiles(Path.Combine(dir, "location" + i), "level*.txt").Length);
		foreach (string file in Directory.GetFiles(dir, "*.txt", SearchOption.AllDirectories)) {
			GameLevel level = new GameLevel();
			level.FromString(File.ReadAllText(file));
			Assert.DoesNotContain(level.enemyAppearances, e => e.enemyType == ENEMY_TYPE.NONE);
			Assert.DoesNotContain(level.plants, p => p < 0);
			// The written text, not the file, is compared after a second parse, so files whose
			// notes or spacing differ from what ToString writes still pass.
			string text = level.ToString();
			GameLevel again = new GameLevel();
			again.FromString(text);
			Assert.Equal(text, again.ToString());
		}
	}

	[Fact]
	public void BadLinesAreHandledAsGameLevelDoes()
	{
		string good = "PLANTS\nSUNFLOWER TOMATO\nENEMY_APPEARANCE\nINFANTRY 2\nGHOST 3 // unknown\nCARROT_PARAMETER\n";
		GameLevel level = new GameLevel();
		// The note before the first header is skipped, the GHOST line becomes the second enemy
		// appearance with type NONE, and ToString leaves it out.
		level.FromString("a note before the first header\n" + good + "0\n");
		Assert.Equal(new PLANT_TYPE[] { PLANT_TYPE.SUNFLOWER, PLANT_TYPE.TOMATO, PLANT_TYPE.NONE }, level.plants);
		Assert.Equal(ENEMY_TYPE.NONE, level.enemyAppearances[1].enemyType);
		Assert.DoesNotContain("GHOST", level.ToString());
		// A word where a number is expected after CARROT_PARAMETER throws, and so does a
		// non-number in a line after FROG.
		Assert.Throws<FormatException>(() => new GameLevel().FromString(good + "two\n"));
		Assert.Throws<FormatException>(() => new GameLevel().FromString("FROG\n1 x 2\n"));
	}
}
