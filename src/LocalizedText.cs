/// <summary>
/// One text in the ten languages, indexed by Localization.LANGUAGE. A language left out or left
/// blank gets the English text (the first one), or an empty string when there is none.
/// </summary>
public class LocalizedText {
	public string[] values;

	public LocalizedText(params string[] texts) {
		values = new string[10];
		for (int i = 0; i < values.Length; i++) {
			values[i] = i < texts.Length && !string.IsNullOrWhiteSpace(texts[i]) ? texts[i] : (texts.Length > 0 ? texts[0] : string.Empty);
		}
	}
}
