/// <summary>
/// Briefings by [location, level]. Levels that bring something new have their own; the rest share
/// one.
/// </summary>
public class AllBriefing {
	/// <summary>
	/// Built once when the class is first used: 4 locations of 30 levels each.
	/// </summary>
	public static Briefing[,] list = Create();

	private static Briefing[,] Create() {
		Briefing[,] list = new Briefing[4, 30];
		Briefing common = new Briefing(-1, new Briefing.Lecture(DESK_OBJECT.FERTILIZER, "Hold the line", "Keep the zombies away from the fertilizer sacks."));
		// Level i counted across all locations lands at [i / 30, i % 30]; i = 35 is [1, 5]. Every
		// cell refers to the one shared briefing, whose lecturer -1 shows no lecturer.
		for (int i = 0; i < 120; i++) {
			list[i / 30, i % 30] = common;
		}
		// Levels here are counted across locations, so 0 is the first level of location 0 and 31
		// below is [1, 1].
		Set(list, 0, DESK_OBJECT.ENEMY_INFANTRYMAN, "Zombies!", "Drag from a plant to aim, let go to shoot. Don't let them reach the sacks.");
		Set(list, 1, DESK_OBJECT.MECHANICS_RELEASE_TOMATOS, "A captive", "The zombies have caught a tomato. Beat its guard to set it free.");
		Set(list, 2, DESK_OBJECT.PLANT_TOMATOS, "Tomato", "A new plant joins the garden: the tomato.");
		Set(list, 6, DESK_OBJECT.PLANT_PUMPKIN, "Pumpkin", "A new plant joins the garden: the pumpkin.");
		Set(list, 12, DESK_OBJECT.BUSTER_SLOWDOWN, "Slowdown", "A new power-up: it slows every zombie for a while.");
		Set(list, 16, DESK_OBJECT.BUSTER_HELP, "First aid", "A new power-up: it mends the fertilizer sacks.");
		Set(list, 23, DESK_OBJECT.BUSTER_TOTAL_DESTROY, "Total annihilation", "A new power-up: it wipes out the zombies on the field.");
		Set(list, 31, DESK_OBJECT.PLANT_PEAS, "Peas", "A new plant joins the garden: the peas.");
		Set(list, 35, DESK_OBJECT.PLANT_CUCUMBER, "Cucumber", "A new plant joins the garden: the cucumber.");
		Set(list, 38, DESK_OBJECT.PLANT_CORN, "Corn", "A new plant joins the garden: the corn.");
		Set(list, 61, DESK_OBJECT.PLANT_PEPPER, "Pepper", "A new plant joins the garden: the pepper.");
		return list;
	}

	/// <summary>
	/// Replaces only the cell of that level with a new briefing from lecturer 0, leaving the shared
	/// one elsewhere; 61 lands at [2, 1].
	/// </summary>
	private static void Set(Briefing[,] list, int number, DESK_OBJECT deskObject, string caption, string text) {
		list[number / 30, number % 30] = new Briefing(0, new Briefing.Lecture(deskObject, caption, text));
	}
}
