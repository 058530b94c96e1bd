/// <summary>
/// The briefing before a level: its lectures (the first is shown) and who gives it (an index into
/// the briefing screen's lecturers; negative shows none).
/// </summary>
public class Briefing {
	/// <summary>
	/// Icon names under "novelty_on_map/icons/", indexed by DESK_OBJECT.
	/// </summary>
	public static string[] TEXTURE_NAMES = (
		"bonus_aerobomb bonus_box bonus_coins_gold bonus_coins_silver bonus_earthquake bonus_freezing bonus_frog bonus_poison bonus_seeds_health bonus_slowdown " +
		"buster_help buster_slowdown buster_total_destroy " +
		"enemy_bird_blue enemy_bird_red enemy_bird_yellow enemy_gorilla_dark enemy_gorilla_yellow enemy_gravedigger enemy_infantryman enemy_jackson enemy_kamikaze enemy_pilot enemy_pyrotechnist enemy_red_baron enemy_senior_gravedigger " +
		"mechanics_airstrike mechanics_bodyguard mechanics_fog mechanics_gourmet mechanics_jihad mechanics_kid_hungry mechanics_release_corn mechanics_release_cucumber mechanics_release_eggplan mechanics_release_pepper mechanics_release_pumpkin mechanics_release_tomatos mechanics_release_frog mechanics_release_peas mechanics_superweapon " +
		"plant_corn plant_cucumber plant_peas plant_pepper plant_pumpkin plant_tomatos " +
		"boss_captain boss_drakula boss_dyson boss_king boss_zombopoleon").Split(' ');

	public class Lecture {
		public string caption;
		public string text;
		public DESK_OBJECT deskObject;

		public Lecture(DESK_OBJECT deskObject, string caption, string text) {
			this.deskObject = deskObject;
			this.caption = caption;
			this.text = text;
		}
	}

	public Lecture[] lectures;
	public int lecturer;

	public Briefing(int lecturer, params Lecture[] lectures) {
		this.lecturer = lecturer;
		this.lectures = lectures;
	}
}
