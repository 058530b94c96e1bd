/// <summary>
/// The same language under the game's own name: Localization_APvDZ.language is Localization.language.
/// </summary>
public class Localization_APvDZ : Localization {
}
