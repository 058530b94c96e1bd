using System.Globalization;

/// <summary>
/// The player's language: the device's one when it is one of the ten, English otherwise.
/// </summary>
public class Localization {
	public enum LANGUAGE { english, german, french, spanish, italian, russian, chinese, korean, japanese, chinese2 }

	public static LANGUAGE language = FromCulture(CultureInfo.CurrentUICulture);

	static LANGUAGE FromCulture(CultureInfo culture) {
		switch (culture.TwoLetterISOLanguageName) {
		case "de": return LANGUAGE.german;
		case "fr": return LANGUAGE.french;
		case "es": return LANGUAGE.spanish;
		case "it": return LANGUAGE.italian;
		case "ru": return LANGUAGE.russian;
		case "ko": return LANGUAGE.korean;
		case "ja": return LANGUAGE.japanese;
		case "zh":
			// Traditional script is "chinese", simplified is "chinese2".
			string name = culture.Name;
			return name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO") ? LANGUAGE.chinese : LANGUAGE.chinese2;
		default: return LANGUAGE.english;
		}
	}
}
