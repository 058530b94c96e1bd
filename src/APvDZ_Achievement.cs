using UnityEngine;
using System.Globalization;

/// <summary>
/// State of one achievement, kept in PlayerPrefs under APvDZ_Progress.PREFIX_KEY + id as
/// "progress param wasReported facebook twitter". levelParam counts within a level and is not kept.
/// </summary>
public class APvDZ_Achievement {
	public string id;
	public ACHIEVEMENT_TYPE type;
	public double progress;
	public int param;
	public int levelParam;
	public int criticalParam;
	public bool wasReported;
	public bool facebook;
	public bool twitter;

	public APvDZ_Achievement(string id) : this(id, ACHIEVEMENT_TYPE.INSTANT, 1) {
	}

	public APvDZ_Achievement(string id, ACHIEVEMENT_TYPE type, int critical) {
		this.id = id;
		this.type = type;
		criticalParam = critical;
		string[] values = PlayerPrefs.GetString(APvDZ_Progress.PREFIX_KEY + id, string.Empty).Split(' ');
		if (values.Length == 5) {
			progress = double.Parse(values[0], CultureInfo.InvariantCulture);
			param = int.Parse(values[1], CultureInfo.InvariantCulture);
			wasReported = values[2] == "1";
			facebook = values[3] == "1";
			twitter = values[4] == "1";
		}
	}

	public void Save() {
		PlayerPrefs.SetString(APvDZ_Progress.PREFIX_KEY + id, progress.ToString(CultureInfo.InvariantCulture) + " " + param.ToString(CultureInfo.InvariantCulture) + " " + (wasReported ? "1" : "0") + " " + (facebook ? "1" : "0") + " " + (twitter ? "1" : "0"));
		PlayerPrefs.Save();
	}
}
