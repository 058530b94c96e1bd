/*
 * Checks that every TEXT_ID except NO gives non-blank text in every Localization language.
 */
using System;
using Xunit;

public class TextsTests
{
	[Fact]
	public void EveryTextIdAnswersInEveryLanguage()
	{
		Localization.LANGUAGE was = Localization.language;
		try {
			foreach (Localization.LANGUAGE language in Enum.GetValues(typeof(Localization.LANGUAGE))) {
				Localization.language = language;
				foreach (TEXT_ID id in Enum.GetValues(typeof(TEXT_ID))) {
					if (id == TEXT_ID.NO) continue;
					Assert.False(string.IsNullOrWhiteSpace(LocalizedTexts.GetValue(id)), id + " in " + language);
				}
			}
		} finally {
			// Puts back the language saved before the loop, even when an assertion throws.
			Localization.language = was;
		}
	}
}
