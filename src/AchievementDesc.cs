/// <summary>
/// Texts of the achievements, indexed by ACHIEVEMENT. Each description is "caption\nline\nline" per
/// language (the order of ShopDesc); the English text stands for every language.
/// </summary>
public class AchievementDesc {
	/// <summary>
	/// Ten entries; a language index of 10 or more would fall outside the array.
	/// </summary>
	public string[] description;

	/// <summary>
	/// Every slot gets the same string, so each language shows the English text until a slot is
	/// replaced.
	/// </summary>
	public AchievementDesc(string english) {
		description = new string[10];
		for (int i = 0; i < description.Length; i++) {
			description[i] = english;
		}
	}

	/// <summary>
	/// Entries follow the ACHIEVEMENT order, because AchievementsMenu reads list[i] for slot i;
	/// there are 32 here. Each text holds exactly two newlines, giving the caption and two
	/// description lines that the menu reads as parts 0, 1 and 2; a text with fewer parts would
	/// make the menu index past its split array.
	/// </summary>
	public static AchievementDesc[] list = {
		new AchievementDesc("Soldier\nDefeat the Tomato boss\nand set the tomato free."),
		new AchievementDesc("Group\nDefeat the Pumpkin boss\nand set the pumpkin free."),
		new AchievementDesc("Squad\nDefeat the Cucumber boss\nand set the cucumber free."),
		new AchievementDesc("Army\nDefeat the Corn boss\nand set the corn free."),
		new AchievementDesc("Demobilization\nDefeat the Captain\nonce and for all."),
		new AchievementDesc("Borodino\nDefeat Zombopoleon\nonce and for all."),
		new AchievementDesc("Knockout\nDefeat Dyson\nonce and for all."),
		new AchievementDesc("Last Battle\nDefeat the King\nonce and for all."),
		new AchievementDesc("Vampire Hunter\nDefeat Dracula\nonce and for all."),
		new AchievementDesc("Hurry\nPick up 30 bonuses\nin one mission."),
		new AchievementDesc("Shotgun Master\nKill 7 zombies in a row\nwith peas alone."),
		new AchievementDesc("Avalanche\nShake the ground 5 times\nin one mission."),
		new AchievementDesc("Mighty Pumpkin\nHit 4 zombies\nwith one pumpkin blast."),
		new AchievementDesc("Reinforcement\nRestore the sacks 3 times\nin one mission."),
		new AchievementDesc("Last Second\nKill 10 grenadiers\nas they throw."),
		new AchievementDesc("Clear Sky\nShoot down 5 pilots\nwhile they are slowed."),
		new AchievementDesc("Godlike\nKill 5 zombies with one blast\n15 times."),
		new AchievementDesc("Last Hero\nWin a mission\nwith one sack left."),
		new AchievementDesc("Invincible\nWin 75 missions\nwith the sacks untouched."),
		new AchievementDesc("Moonwalk\nStop 15 dancers\nin the middle of a dance."),
		new AchievementDesc("Lumberjack\nCut a gorilla's liana\n5 times."),
		new AchievementDesc("Goodbye, Mary\nShoot 30 paratroopers\nbefore they land."),
		new AchievementDesc("Steep Dive\nDown 10 birds\nin their dive."),
		new AchievementDesc("Poison\nPoison 10 zombies\nin one mission."),
		new AchievementDesc("Graveyard\nWin a mission\nwith 4 graves on the field."),
		new AchievementDesc("Thriller\nKill 10 dancers\nwhile they eat."),
		new AchievementDesc("Salute\nCatch 5 zombies\nin fireworks."),
		new AchievementDesc("Icicles\nDestroy a frozen gravedigger\nwhile it eats."),
		new AchievementDesc("Stunned\nKill a slowed sturdy fellow\nwhile it eats."),
		new AchievementDesc("Proud One\nCatch 3 zombies\nin a bird's crash."),
		new AchievementDesc("Wick\nBlow up 5 zombies\nwith rockets."),
		new AchievementDesc("Commander\nUpgrade every plant\nto the top level.")
	};
}
