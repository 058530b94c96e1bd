/*
 * ShopDesc.cs
 * Stores entries in the shop menu with its corresponding names and prices
 */

using UnityEngine;

/// <summary>
/// Holds the shop's catalogue as a static array of entries, and each entry pairs an icon index and
/// a price label with a ten-language description and a localized offer name. The array is filled by
/// a static field initializer, so every value it reads from CONST and LocalizedTexts is read once,
/// when the type is first used. Entries are never changed after that. Entries have no id field, so
/// an entry's position in the array is its only identity. Each description is a single string with
/// embedded newlines, and whoever shows it is left to split or render it.
/// </summary>
public class ShopDesc {
	/// <summary>
	/// Picks the entry's icon. In the list the values run from 0 to 7 and repeat across groups of
	/// entries, so the index is not unique. For example, 0 is used by the level 2 and level 3
	/// sunflower upgrades, the one-charge first aid, the first coin pack, the fertilizers, the
	/// cache, both social rewards, all three medal packs, the restore entry and double coins.
	/// </summary>
	public int iconIndex;
	/// <summary>
	/// Price label shown for the entry, stored as text rather than a number. Plant and special
	/// entries get a number converted with ToString. Coin, medal and reward entries get the
	/// buy-button text instead. Both constructors overwrite this empty default with their argument,
	/// so a null argument leaves the field null.
	/// </summary>
	public string price = string.Empty;
	/// <summary>
	/// Per-language description texts, always of length ten when built by either constructor. Slot
	/// 0 holds English, then German, French, Spanish, Italian, Russian, Chinese, Korean, Japanese,
	/// and slot 9 holds Chinese_2. Each string's first line is the item title and later lines are
	/// detail rows separated by \n. Callers must index it with the same language order.
	/// </summary>
	public string[] description;
	/// <summary>
	/// Localized display name for the offer, kept as the object passed in. The plant, special,
	/// fertilizer and artifact entries build one from ten strings in the same language order as the
	/// description. The coin, medal, cache, social, restore and double-coin entries pass a
	/// parameterless LocalizedText instead.
	/// </summary>
	public LocalizedText offerName;

	/// <summary>
	/// Full constructor taking one description string per language, with Chinese_2 as a separate
	/// argument. The parameter order sets the array layout: the twelfth string lands in slot 9 of
	/// description. No argument is checked, so nulls are stored as given.
	/// </summary>
	public ShopDesc (int iconIndex, string price, string english, string german, string french, string spanish, string italian, string russian, string chinese, string korean, string japanese, string chinese_2, LocalizedText offerName)
	{
		// Copied as given, with no range check against the number of available icons.
		this.iconIndex = iconIndex;
		// Stored exactly as passed, with no parsing or formatting. For a plant entry, a
		// PRICE_PLANT element of 1500 would become the label "1500".
		this.price = price;
		// Builds a fresh ten-element array whose order follows the parameter list. Reordering
		// these arguments would silently shift every language's text to a different slot for every
		// entry in the list.
		this.description = new string[] {english,german,french,spanish,italian,russian,chinese,korean,japanese,chinese_2};
		// Stores the reference to the passed LocalizedText, so the entry and the caller both refer
		// to the same object.
		this.offerName = offerName;
	}

	/// <summary>
	/// Overload without a separate Chinese_2 text. It forwards the chinese argument twice, so slots
	/// 6 and 9 of description hold the same string. Because it takes twelve parameters and the full
	/// constructor takes thirteen, calls resolve by argument count with no ambiguity.
	/// </summary>
	public ShopDesc (int iconIndex, string price, string english, string german, string french, string spanish, string italian, string russian, string chinese, string korean, string japanese, LocalizedText offerName)
		: this( iconIndex, price, english, german, french, spanish, italian, russian, chinese, korean, japanese, chinese, offerName)
	{
	}

	/// <summary>
	/// Catalogue in fixed order, 36 entries. Indices 0 to 13 are plant upgrades, level 2 then level
	/// 3 for each plant. The level 2 upgrades use PRICE_PLANT 0,1,5,3,4,2,6, the level 3 upgrades
	/// use 8,9,13,11,12,10,14, and fertilizers and artifact take 7 and 15. Indices 14 to 20 read
	/// PRICE_SPEC 0 to 6 in order. Indices 21 to 25 are coin packs, then fertilizers, artifact,
	/// cache, two social rewards, three medal packs, restore and double coins. Coin and medal
	/// descriptions splice in the CONST values, so a PRICE_COINS[0] of 500 gives "Handful of
	/// coins\nBuy 500 coins".
	/// </summary>
	public static ShopDesc[] list = {
		new ShopDesc( 0, CONST.PRICE_PLANT[0].ToString(), // Sun flower
			// English
		              "Sunflower\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Sonnenblume\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Tournesol\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement",
			// Spanish
		              "Girasol\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Girasole\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Подсолнух\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "向日葵\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "해바라기\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "ヒマワリ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "向日葵\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(
			// English
		              "Colonel Sunflower",
			// German
		              "Oberst Sonnenblume",
			// French
		              "Colonel Tournesol",
			// Spanish
		              "Coronel Girasol",
			// Italian 
		              "Colonnello Girasole",
			// Russian
		              "Полковник Подсолнух",
			// Chinese
		              "上校向日葵",
			// Korean
		              "해바라기 대령",
			// Japanese
		              "ヒマワリ大佐",
			// Chinese_2
		              "上校向日葵")
		),
		new ShopDesc( 0, CONST.PRICE_PLANT[8].ToString(), // Sun flower
		              // English
		              "Sunflower\nUpgrade Level 3\n- New ability \"Ricochet\"\n- New equipment item",
		              // German
		              "Sonnenblume\nLevel 3 upgraden\n- Neue Fertigkeit: \"Querschläger\"\n- Neue Ausrüstung",
		              // French
		              "Tournesol\nNiveau de mise à jour 3\n- Nouvelle compétence \"Ricochet\"\n- Nouvel équipement",
		              // Spanish
		              "Girasol\nActualizar al nivel 3\n- Nueva habilidad \"Rebote\"\n- Nuevo equipamiento",
		              // Italian 
		              "Girasole\nAggiornamento Livello 3\n- Nuova abilità \"Rimbalzo\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Подсолнух\nУлучшение 3 уровня\n- Новая способность \"Рикошет\"\n- Новая экипировка",
		              // Chinese
		              "向日葵\n升级级别 3\n新能力「跳飛」\n新裝備",
		              // Korean
		              "해바라기\n업그레이드 레벨 3\n새로운 능력 \"물수제비뜨기\"\n새로운 장비",
		              // Japanese
		              "ヒマワリ\nアップグレードレベル 3\n新しい能力「跳弾」\n新しい装備品",
		              // Chinese_2
		              "向日葵\n升级级别 3\n新能力「跳飞」\n新装备",
		              new LocalizedText(
		              // English
		              "Patron Sunflower",
		              			 // German
        		      "Chef Sonnenblume",
		              // French
        		      "Patron Tournesol",
		              // Spanish
                      "Patrón Girasol",
		              // Italian
                      "Capo Girasole",
		              // Russian
                      "Патрон Подсолнух",
		              // Chinese
                      "守護神向日葵",
		              // Korean
                      "해바라기 패트런 ",
		              // Japanese
		              "ヒマワリ後援者",
		              // Chinese_2
                      "向日葵守护神")
		),		
		new ShopDesc( 1, CONST.PRICE_PLANT[1].ToString(), // Tomato
			// English
		              "Tomato\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Tomate\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Tomate\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Tomate\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Pomodoro\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Помидор\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "番茄\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "토마토\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "トマト\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "番茄\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(
			// English
		              "Senior Private Tomato",
			// German
		              "Obergefreiten Tomate",
			// French
		              "Soldat supérieur Tomate",
			// Spanish
		              "Soldado mayor Tomate",
			// Italian 
		              "Soldato anziano Pomodoro",
			// Russian
		              "Старший рядовой Помидор",
			// Chinese
		              "一等兵番茄",
			// Korean
		              "토마토 병장 ",
			// Japanese
		              "上級トマト兵士",
			// Chinese_2
		              "番茄一等兵"
		              )

		),
		new ShopDesc( 1, CONST.PRICE_PLANT[9].ToString(), // Tomato
		              // English
		              "Tomato\nUpgrade Level 3\n- New ability \"Stunning\"\n- New equipment item" ,
		              // German
		              "Tomate\nLevel 3 upgraden\n- Neue Fertigkeit: \"Betäubung\"\n- Neue Ausrüstung",
		              // French
		              "Tomate\nNiveau de mise à jour 3\n- Nouvelle compétence \"Étourdissement\"\n- Nouvel équipement",
		              // Spanish
		              "Tomate\nActualizar al nivel 3\n- Nueva habilidad \"Desconcierto\"\n- Nuevo equipamiento",
		              // Italian 
		              "Pomodoro\nAggiornamento Livello 3\n- Nuova abilità \"Tramortimento\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Помидор\nУлучшение 3 уровня\n- Новая способность \"Оглушение\"\n- Новая экипировка",
		              // Chinese
		              "番茄\n升级级别 3\n新能力「驚嚇彈」\n新裝備" ,
		              // Korean
		              "토마토\n업그레이드 레벨 3\n새로운 능력 \"기절\"\n새로운 장비",
		              // Japanese
		              "トマト\nアップグレードレベル 3\n新しい能力「びっくり」\n新しい装備品",
		              // Chinese_2
		              "番茄\n升级级别 3\n新能力「惊吓弹」\n新装备",
		              new LocalizedText(
		              // English
		              "Legionnaire Tomato",
		              // German
		              "Legionär Tomate",
		              // French
		              "Légionnaire Tomate",
		              // Spanish
		              "Legionario Tomate",
		              // Italian
		              "Legionario Pomodoro",
		              // Russian
		              "Легионер Помидор",
		              // Chinese
		              "軍團兵番茄",
		              // Korean
		              "토마토 군단병",
		              // Japanese
		              "トマト外国人部隊兵士",
		              // Chinese_2
		              "军团番茄兵"
		              )
		),
		new ShopDesc( 2, CONST.PRICE_PLANT[5].ToString(),	// Pumkin
			// English
		              "Pumpkin\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Kürbis\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Citrouille\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Calabaza\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Zucca\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Тыква \nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "南瓜\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "호박\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "カボチャ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "南瓜\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(		//Ober-Techniker Kürbis
			// English
			              "Senior Engineer Pumpkin",
			// German
			              "Ober-Techniker Kürbis",
			// French
			              "Ingénieur supérieur Citrouille",
			// Spanish
		              	  "Ingeniero mayor Calabaza",
			// Italian 
		              	  "Ingegnere anziano Zucca",
			// Russian
		              	  "Старший инженер Тыква",
			// Chinese
		              	  "高級工兵南瓜",
			// Korean
		              	  "호박 선임 공병",
			// Japanese
		              "上級カボチャ技術者",
			// Chinese_2
		              "高级南瓜工兵"
			              )
		),
		new ShopDesc( 2, CONST.PRICE_PLANT[13].ToString(),	// Pumkin
		              // English
		              "Pumpkin\nUpgrade Level 3\n- New ability \"Lusty Pumpkin\"\n- New equipment item",
		              // German
		              "Kürbis\nLevel 3 upgraden\n- Neue Fertigkeit: \"Kräftiger Kürbis\"\n- Neue Ausrüstung" ,
		              // French
		              "Citrouille\nNiveau de mise à jour 3\n- Nouvelle compétence \"Citrouille\"\n- Nouvel équipement" ,
		              // Spanish
		              "Calabaza\nActualizar al nivel 3\n- Nueva habilidad \"Calabaza fuerte\"\n- Nuevo equipamiento",
		              // Italian 
		              "Zucca\nAggiornamento Livello 3\n- Nuova abilità \"Zucca vigorosa\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Тыква \nУлучшение 3 уровня\n- Новая способность \"Ядреная тыква\"\n- Новая экипировка",
		              // Chinese
		              "南瓜\n升级级别 3\n新能力「勁爆的南瓜」\n新裝備",
		              // Korean
		              "호박\n업그레이드 레벨 3\n새로운 능력 \"잘 자란 호박\"\n새로운 장비",
		              // Japanese
		              "カボチャ\nアップグレードレベル 3\n新しい能力「元気なカボチャ」\n新しい装備品",
		              // Chinese_2
		              "南瓜\n升级级别 3\n新能力「劲爆的南瓜」\n新装备",
		              new LocalizedText(
		              // English
		              "Legionnaire Pumpkin",
		              // German
		              "Legionär Kürbis",
		              // French
		              "Légionnaire Citrouille",
		              // Spanish
		              "Legionario Calabaza",
		              // Italian
		              "Legionario Zucca",
		              // Russian
		              "Легионер Тыква",
		              // Chinese
		              "軍團兵南瓜",
		              // Korean
		              "호박 군단병",
		              // Japanese
		              "カボチャ外国人部隊兵士",
		              // Chinese_2
		              "军团南瓜兵"
		              )
		),
		new ShopDesc( 3, CONST.PRICE_PLANT[3].ToString(),	// Erbse
			// English
		              "Peas\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Erbse\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Petit pois\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Guisante\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Pisello\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Горох\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "豌豆\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "완두콩\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "エンドウ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "豌豆\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(
		              // English
		              "Major Peas",
		              // German
		              "Major Erbse",
		              // French
		              "Général Petit pois",
		              // Spanish
		              "Comandante Guisante",
		              // Italian 
		              "Comandante Pisello",
		              // Russian
		              "Майор Горох",
		              // Chinese
		              "少校豌豆",
		              // Korean
		              "완두콩 소령",
		              // Japanese
		              "エンドウ少佐",
		              // Chinese_2
		              "豌豆少校"
		              )
		),
		new ShopDesc( 3, CONST.PRICE_PLANT[11].ToString(),	// Erbse
		              // English
		              "Peas\nUpgrade Level 3\n- New ability \"Ricochet\"\n- New equipment item",
		              // German
		              "Erbse\nLevel 3 upgraden\n- Neue Fertigkeit: \"Querschläger\"\n- Neue Ausrüstung",
		              // French
		              "Petit pois\nNiveau de mise à jour 3\n- Nouvelle compétence \"Ricochet\"\n- Nouvel équipement"  ,
		              // Spanish
		              "Guisante\nActualizar al nivel 3\n- Nueva habilidad \"Rebote\"\n- Nuevo equipamiento",
		              // Italian 
		              "Pisello\nAggiornamento Livello 3\n- Nuova abilità \"Rimbalzo\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Горох\nУлучшение 3 уровня\n- Новая способность \"Рикошет\"\n- Новая экипировка",
		              // Chinese
		              "豌豆\n升级级别 3\n新能力「跳飛」\n新裝備",
		              // Korean
		              "완두콩\n업그레이드 레벨 3\n새로운 능력 \"물수제비뜨기\"\n새로운 장비",
		              // Japanese
		              "エンドウ\nアップグレードレベル 3\n新しい能力「跳弾」\n新しい装備品",
		              // Chinese_2
		              "豌豆\n升级级别 3\n新能力「跳飞」\n新装备",
		              new LocalizedText(
		              // English
		              "Patron Peas",
		              // German
		              "Chef Erbse",
		              // French
		              "Patron Petit pois",
		              // Spanish
		              "Patrón Guisante",
		              // Italian
		              "Capo Pisello",
		              // Russian
		              "Патрон Горох",
		              // Chinese
		              "守護神豌豆",
		              // Korean
		              "완두콩 패트런",
		              // Japanese
		              "エンドウ後援者",
		              // Chinese_2
		              "豌豆守护神"
		              )
		),
		new ShopDesc( 4, CONST.PRICE_PLANT[4].ToString(),	// Gurke
			// English
		              "Cucumber\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Gurke\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Concombre\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Pepino\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Cetriolo\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Огурец\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "黃瓜\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "오이\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "キュウリ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "黄瓜\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(	// Ober-Bombenschützen Gurke
		              // English
		              "Senior Bombardier Cucumber",
		              // German
		              "Ober-Bombenschützen Gurke",
		              // French
		              "Bombardier supérieur Concombre",
		              // Spanish
		              "Bombardero mayor Pepino",
		              // Italian
		              "Bombardiere anziano Cetriolo",
		              // Russian
		              "Старший Бомбардир Огурец",
		              "高級投彈手黃瓜",
		              // Korean
		              "오이 선임 폭격수 ",
		              // Japanese
		              "上級キュウリ爆撃手",
		              // Chinese_2
		              "黄瓜高级投弹手"
		              )
		),
		new ShopDesc( 4, CONST.PRICE_PLANT[12].ToString(),	// Gurke
		              // English
		              "Cucumber\nUpgrade Level 3\n- New ability \"Stunning\"\n- New equipment item",
		              // German 
		              "Gurke\nLevel 3 upgraden\n- Neue Fertigkeit: \"Betäubung\"\n- Neue Ausrüstung",
		              // French
		              "Concombre\nNiveau de mise à jour 3\n- Nouvelle compétence \"Étourdissement\"\n- Nouvel équipement",
		              // Spanish
		              "Pepino\nActualizar al nivel 3\n- Nueva habilidad \"Desconcierto\"\n- Nuevo equipamiento",
		              // Italian 
		              "Cetriolo\nAggiornamento Livello 3\n- Nuova abilità \"Tramortimento\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Огурец\nУлучшение 3 уровня\n- Новая способность \"Оглушение\"\n- Новая экипировка",
		              // Chinese
		              "黃瓜\n升级级别 3\n新能力「驚嚇彈」\n新裝備",
		              // Korean
		              "오이\n업그레이드 레벨 3\n새로운 능력 \"기절\"\n새로운 장비",
		              // Japanese
		              "キュウリ\nアップグレードレベル 3\n新しい能力「びっくり」\n新しい装備品",
		              // Chinese_2
		              "黄瓜\n升级级别 3\n新能力「惊吓彈」\n新装备",
		              new LocalizedText(
		              // English
		              "Legionnaire Cucumber",
		              // German
		              "Legionär Gurke",
		              // French
		              "Légionnaire Concombre",
		              // Spanish
		              "Legionario Pepino",
		              // Italian 
		              "Legionario Cetriolo",
		              // Russian
		              "Легионер Огурец",
		              // Chinese
		              "軍團兵黃瓜",
		              // Korean
		              "오이 군단병",
		              // Japanese
		              "キュウリ外国人部隊兵士",
		              // Chinese_2
		              "军团黄瓜兵"
		              )
		),
		new ShopDesc( 5, CONST.PRICE_PLANT[2].ToString(),	// Mais
			// English
		              "Corn\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Mais\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Maïs\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Maíz\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian
		              "Mais\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Кукуруза\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "玉米\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "옥수수\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "トウモロコシ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "玉米\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(
		              // English
		              "Senior Cannoneer Corn",
		              // German
		              "Oberkanonier Mais",
		              // French
		              "Canonnier supérieur Maïs",
		              // Spanish
		              "Artillero mayor Maíz",
		              // Italian
		              "Cannoniere anziano Mais",
		              // Russian
		              "Старший артиллерист Кукуруза",
		              // Chinese
		              "高級炮兵玉米",
		              // Korean
		              "옥수수 선임 포병",
		              // Japanese
		              "上級トウモロコシ砲手",
		              // Chinese_2
		              "高级玉米炮兵"
		              )
		),
		new ShopDesc( 5, CONST.PRICE_PLANT[10].ToString(),	// Mais
		              // English
		              "Corn\nUpgrade Level 3\n- New ability \"Lusty Corn\"\n- New equipment item" ,
		              // German
		              "Mais\nLevel 3 upgraden\n- Neue Fertigkeit: \"Kräftiger Mais\"\n- Neue Ausrüstung",
		              // French 
		              "Maïs\nNiveau de mise à jour 3\n- Nouvelle compétence \"Maïs vigoureux\"\n- Nouvel équipement",
		              // Spanish
		              "Maíz\nActualizar al nivel 3\n- Nueva habilidad \"Maíz fuerte\"\n- Nuevo equipamiento",
		              // Italian 
		              "Mais\nAggiornamento Livello 3\n- Nuova abilità \"Mais vigoroso\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Кукуруза\nУлучшение 3 уровня\n- Новая способность \"Ядреный кукуруз\"\n- Новая экипировка",
		              // Chinese
		              "玉米\n升级级别 3\n新能力「勁爆的玉米」\n新裝備",
		              // Korean
		              "옥수수\n업그레이드 레벨 3\n새로운 능력 \"잘 자란 옥수수\"\n새로운 장비",
		              // Japanese
		              "トウモロコシ\nアップグレードレベル 3\n新しい能力「元気なトウモロコシ」\n新しい装備品",
		              // Chinese_2
		              "玉米\n升级级别 3\n新能力「劲爆的玉米」\n新装备",
		              new LocalizedText(
		              // English
		              "Legionnaire Corn",
		              // German
		              "Legionär Mais",
		              // French
		              "Légionnaire Maïs",
		              // Spanish
		              "Legionario Maíz",
		              // Italian 
		              "Legionario Mais",
		              // Russian
		              "Легионер Кукуруза",
		              // Chinese
		              "軍團兵玉米",
		              // Korean
		              "옥수수 군단병",
		              // Japanese
		              "トウモロコシ外国人部隊兵士",
		              // Chinese_2
		              "军团玉米兵"
		              )
		),
		new ShopDesc( 6, CONST.PRICE_PLANT[6].ToString(),	// Paprika
			// English
		              "Pepper\nUpgrade Level 2\n- Damage increase\n- New equipment item",
			// German
		              "Paprika\nLevel 2 upgraden\n- Schaden erhöht\n- Neue Ausrüstung",
			// French
		              "Poivron\nNiveau de mise à jour 2\n- Dégâts accrus\n- Nouvel équipement" ,
			// Spanish
		              "Pimiento\nActualizar al nivel 2\n- Aumento de daños\n- Nuevo equipamiento",
			// Italian 
		              "Pepe\nAggiornamento Livello 2\n- Aumento danno\n- Nuovo oggetto equipaggiamento",
			// Russian
		              "Перец\nУлучшение 2 уровня\n- Новая экипировка\n- Увеличен урон",
			// Chinese
		              "辣椒\n升级级别 2\n新裝備\n損害增加。",
			// Korean
		              "피망\n업그레이드 레벨 2\n새로운 장비\n피해가 증가합니다.",
			// Japanese
		              "トウガラシ\nアップグレードレベル 2\n新しい装備品\nダメージが増える。",
			// Chinese_2
		              "辣椒\n升级级别 2\n新装备\n损害增加。",
		              new LocalizedText(
		              // English
		              "Senior Pyrotechnist Pepper",
		              // German
		              "Ober-Pyrotechniker Paprika",
		              // French
		              "Pyrotechnicien supérieur Piment",
		              // Spanish
		              "Pirotécnico mayor Pimienta",
		              // Italian 
		              "Pirotecnico anziano Pepe",
		              // Russian
		              "Старший пиротехник Перец",
		              // Chinese
		              "高級煙火兵辣椒",
		              // Korean
		              "피망 선임 발사병",
		              // Japanese
		              "上級トウガラシ火薬技術者",
		              // Chinese_2
		              "辣椒火药师"
		              )
		),
		new ShopDesc( 6, CONST.PRICE_PLANT[14].ToString(),	// Paprika
		              // English
		              "Pepper\nUpgrade Level 3\n- New ability \"Napalm\"\n- New equipment item",
		              // German
		              "Paprika\nLevel 3 upgraden\n- Neue Fertigkeit: \"Napalm\"\n- Neue Ausrüstung",
		              // French
		              "Poivron\nNiveau de mise à jour 3\n- Nouvelle compétence \"Napalm\"\n- Nouvel équipement" ,
		              // Spanish
		              "Pimiento\nActualizar al nivel 3\n- Nueva habilidad \"Napalm\"\n- Nuevo equipamiento",
		              // Italian 
		              "Pepe\nAggiornamento Livello 3\n- Nuova abilità \"Napalm\"\n- Nuovo oggetto equipaggiamento",
		              // Russian
		              "Перец\nУлучшение 3 уровня\n- Новая способность \"Языки пламени\"\n- Новая экипировка",
		              // Chinese
		              "辣椒\n升级级别 3\n新能力「凝固汽油彈」\n新裝備",
		              // Korean
		              "피망\n업그레이드 레벨 3\n새로운 능력 \"네이팜\"\n새로운 장비",
		              // Japanese
		              "トウガラシ\nアップグレードレベル 3\n新しい能力「ナパーム」\n新しい装備品",
		              // Chinese_2
		              "辣椒\n升级级别 3\n新能力「凝固汽油弹」\n新装备",
		              new LocalizedText(
		              // English
		              "Legionnaire Pepper",
		              // German
		              "Legionär Paprika",
		              // French
		              "Légionnaire Piment",
		              // Spanish
		              "Legionario Pimienta",
		              // Italian 
		              "Legionario Pepe",
		              // Russian
		              "Легионер Перец",
		              // Chinese
		              "軍兵團辣椒",
		              // Korean
		              "피망 군단병",
		              // Japanese
		              "トウガラシ兵士",
		              // Chinese_2
		              "军团辣椒兵"
		              )
		),
		new ShopDesc( 0, CONST.PRICE_SPEC[0].ToString(),	// 急救	First-Aid
			// English
		              "First-Aid\nBuy 1 charge\n- Replenishment of seed sacks",
			// German
		              "Erste Hilfe\n1 Ladung kaufen\n- Auffüllung der Saatgut-Säcke",
			// French
		              "Premiers soins\nAcheter 1 charge\n- Remplissage des sacs de graines" ,
			// Spanish
		              "Primeros auxilios\nCompra 1 carga\n- Reabastecimiento de sacos de semillas",
			// Italian 
		              "Kit medico\nCompra 1 carica\n- Rifornimento dei sacchi di semi",
			// Russian
		              "Первая помощь\nКупить 1 заряд\n- Пополнение мешков с семенами",
			// Chinese
		              "急救\n購買 1 個補充包\n補充種子袋",
			// Korean
		              "응급 처치\n차지 1개 구매\n씨앗 자루 보충",
			// Japanese
		              "応急手当\n1チャージ購入\n種の袋の補給",
			// Chinese_2
		              "急救\n购买1个物资\n补充种子袋"
		              ,
		              new LocalizedText(	//Erste Hilfe
			// English
		              	"First-Aid",
			// German
		              	"Erste Hilfe",
			// French
		              	"Premiers soins",
			// Spanish
		              	"Primeros auxilios",
			// Italian
		              	"Kit medico",
			// Russian
		              	"Первая помощь",
			// Chinese TW
		              	"急救",
			// Korean
		              	"응급 처치",
			// Japanese
		              	"応急手当",
			// Chinese_2
		              	"急救"
		              	)
		),
		new ShopDesc( 1, CONST.PRICE_SPEC[1].ToString(),	// 急救	First-Aid
		              // English
		              "First-Aid\nBuy 3 charges\n- Replenishment of seed sacks",
		              // German
		              "Erste Hilfe\n3 Ladungen kaufen\n- Auffüllung der Saatgut-Säcke",
		              // French
		              "Premiers soins\nAcheter 3 charges\n- Remplissage des sacs de graines" ,
		              // Spanish
		              "Primeros auxilios\nCompra 3 cargas\n- Reabastecimiento de sacos de semillas",
		              // Italian 
		              "Kit medico\nCompra 3 cariche\n- Rifornimento dei sacchi di semi",
		              // Russian
		              "Первая помощь\nКупить 3 заряда\n- Пополнение мешков с семенами",
		              // Chinese
		              "急救\n購買 3 個補充包\n補充種子袋",
		              // Korean
		              "응급 처치\n차지 3개 구매\n씨앗 자루 보충",
		              // Japanese
		              "応急手当\n3チャージ購入\n種の袋の補給",
		              // Chinese_2
		              "急救\n购买3个物资\n补充种子袋",
		              new LocalizedText(
		              // English
		              	  "First-Aid",
		              // German
		              	  "Erste Hilfe",
		              // French
		              	  "Premiers soins",
		              // Spanish
		              	  "Primeros auxilios",
		              // Italian
		              	  "Kit medico",
		              // Russian
		              	  "Первая помощь",
		              // Chinese TW
		              	  "急救",
		              // Korean
		              	  "응급 처치",
		              // Japanese
		              	  "応急手当",
		              // Chinese_2
		              	  "急救"
		              	  )
		),
		new ShopDesc( 3, CONST.PRICE_SPEC[2].ToString(),	// 無敵	Untouchable
		              // English
		              "Untouchable\nBuy 1 charge\n- Slowdown or stoppage of all zombies",
		              // German
		              "Unberührbarkeit\n1 Ladung kaufen\n- Verlangsamen oder Stoppen aller\n  Zombies",
		              // French
		              "Intouchable\nAcheter 1 charge\n- Ralentissement ou arrêt de tous les\n  zombies" ,
		              // Spanish
		              "Intocable\nCompra 1 carga\n- Ralentiza o detiene a todos los zombis" ,
		              // Italian 
		              "Intoccabile\nCompra 1 carica\n- Rallentamento o arresto di tutti gli\n  zombi",
		              // Russian
		              "Неприкасаемый\nКупить 1 заряд\n- Замедление или остановка всех зомби",
		              // Chinese
		              "不可觸及\n購買 1 個補充包\n讓所有僵尸減速或停止運動",
		              // Korean
		              "무적\n차지 1개 구매\n모든 좀비 속도의 저하 또는 정지",
		              // Japanese
		              "アンタッチャブル\n1チャージ購入\n全てのゾンビを減速または停止させる",
		              // Chinese_2
		              "不可触及\n购买1个物资\n让所有僵尸减速或停止运动",
		              new LocalizedText(				// Unberührbarkeit
		              // English
		              	  "Untouchable",
		              // German
		              	  "Unberührbarkeit",
		              // French
		              	  "Intouchable",
		              // Spanish
		              	  "Intocable",
		              // Italian
		              	  "Intoccabile",
		              // Russian
		              	  "Неприкасаемый",
		              // Chinese TW
		              	  "不可觸及",
		              // Korean
		              	  "무적",
		              // Japanese
		              	  "アンタッチャブル",
		              // Chinese_2
		              	  "不可触及"
		              	  )
		),
		new ShopDesc( 4, CONST.PRICE_SPEC[3].ToString(),	// 無敵	Untouchable
		              // English
		              "Untouchable\nBuy 3 charges\n- Slowdown or stoppage of all zombies",
		              // German
		              "Unberührbarkeit\n3 Ladungen kaufen\n- Verlangsamen oder Stoppen aller\n  Zombies",
		              // French
		              "Intouchable\nAcheter 3 charges\n- Ralentissement ou arrêt de tous les\n  zombies" ,
		              // Spanish
		              "Intocable\nCompra 3 cargas\n- Ralentiza o detiene a todos los zombis" ,
		              // Italian 
		              "Intoccabile\nCompra 3 cariche\n- Rallentamento o arresto di tutti gli\n  zombi",
		              // Russian
		              "Неприкасаемый\nКупить 3 заряда\n- Замедление или остановка всех зомби",
		              // Chinese
		              "不可觸及\n購買 3 個補充包\n讓所有僵尸減速或停止運動",
		              // Korean
		              "무적\n차지 3개 구매\n모든 좀비 속도의 저하 또는 정지",
		              // Japanese
		              "アンタッチャブル\n3チャージ購入\n全てのゾンビを減速または停止させる",
		              // Chinese_2
		              "不可触及\n购买3个物资\n让所有僵尸减速或停止运动",
		              new LocalizedText(
		              // English
		              	  "Untouchable",
		              // German
		              	  "Unberührbarkeit",
		              // French
		              	  "Intouchable",
		              // Spanish
		              	  "Intocable",
		              // Italian
		              	  "Intoccabile",
		              // Russian
		              	  "Неприкасаемый",
		              // Chinese TW
		              	  "不可觸及",
		              // Korean
		              	  "무적",
		              // Japanese
		              	  "アンタッチャブル",
		              // Chinese_2
		              	  "不可触及"
		              	  )
		),
		new ShopDesc( 6, CONST.PRICE_SPEC[4].ToString(),	// 空襲	Airstrike
		              // English
		              "Airstrike\nBuy 1 charge\n- Elimination of all zombies",
		              // German
		              "Bombardierung\n1 Ladung kaufen\n- Vernichtung aller Zombies",
		              // French
		              "Attaque aérienne\nAcheter 1 charge\n- Extermination des zombies"  ,
		              // Spanish
		              "Ataque aéreo\nCompra 1 carga\n- Eliminación de todos los zombis",
		              // Italian 
		              "Attacco aereo\nCompra 1 carica\n- Eliminazione di tutti gli zombi",
		              // Russian
		              "Воздушный удар\nКупить 1 заряд\n- Уничтожение всех зомби",
		              // Chinese
		              "空襲\n購買 1 個補充包\n消滅所有僵尸",
		              // Korean
		              "공습\n차지 1개 구매\n모든 좀비 제거",
		              // Japanese
		              "空襲\n1チャージ購入\n全てのゾンビを排除",
		              // Chinese_2
		              "空袭\n购买1个物资\n消灭所有僵尸",
		              new LocalizedText(			// Bombardierung
		              // English
		              	  "Airstrike",
		              // German
		              	  "Bombardierung",
		              // French
		              	  "Attaque aérienne",
		              // Spanish
		              	  "Ataque aéreo",
		              // Italian
		              	  "Attacco aereo",
		              // Russian
		              	  "Воздушный удар",
		              // Chinese TW
		              	  "空襲",
		              // Korean
		              	  "공습",
		              // Japanese
		              	  "空襲",
		              // Chinese_2
		              	  "空袭"
		              	  )
		),
		new ShopDesc( 7, CONST.PRICE_SPEC[5].ToString(),	// 空襲	Airstrike
		              // English
		              "Airstrike\nBuy 3 charges\n- Elimination of all zombies",
		              // German
		              "Bombardierung\n3 Ladungen kaufen\n- Vernichtung aller Zombies",
		              // French
		              "Attaque aérienne\nAcheter 3 charges\n- Extermination des zombies"  ,
		              // Spanish
		              "Ataque aéreo\nCompra 3 cargas\n- Eliminación de todos los zombis",
		              // Italian 
		              "Attacco aereo\nCompra 3 cariche\n- Eliminazione di tutti gli zombi",
		              // Russian
		              "Воздушный удар\nКупить 3 заряда\n- Уничтожение всех зомби",
		              // Chinese
		              "空襲\n購買 3 個補充包\n消滅所有僵尸",
		              // Korean
		              "공습\n차지 3개 구매\n모든 좀비 제거",
		              // Japanese
		              "空襲\n3チャージ購入\n全てのゾンビを排除",
		              // Chinese_2
		              "空袭\n购买3个物资\n消灭所有僵尸",
		              new LocalizedText(
		              // English
		              	  "Airstrike",
		              // German
		              	  "Bombardierung",
		              // French
		              	  "Attaque aérienne",
		              // Spanish
		              	  "Ataque aéreo",
		              // Italian
		              	  "Attacco aereo",
		              // Russian
		              	  "Воздушный удар",
		              // Chinese TW
		              	  "空襲",
		              // Korean
		              	  "공습",
		              // Japanese
		              	  "空襲",
		              // Chinese_2
		              	  "空袭"
		              	  )
		),
		new ShopDesc( 7, CONST.PRICE_SPEC[6].ToString(),	// Angebot
		              // English
		              "Sale\n40% discount\n- 5 charges of \"First-Aid\"\n- 5 charges of \"Untouchable\"\n- 5 charges of \"Airstrike\"",
		              // German
		              "Angebot\nRabatt 40%\n- 5 ladungen \"Erste Hilfe\"\n- 5 ladungen \"Unberührbarkeit\"\n- 5 ladungen \"Bombardierung\"",
		              // French
		              "Promo\n40 % de remise\n- 5 charges \"Premiers soins\"\n- 5 charges \"Intouchable\"\n- 5 charges \"Attaque aérienne\"" ,
		              // Spanish
		              "Oferta\n40% de descuento\n- 5 cargas \"Primeros auxilios\"\n- 5 cargas \"Intocable\"\n- 5 cargas \"Ataque aéreo\"" ,
		              // Italian 
		              "Offerta\nSconto 40%\n- 5 cariche \"Kit medico\"\n- 5 cariche \"Intoccabile\"\n- 5 cariche \"Attacco aereo\"",
		              // Russian
		              "Распродажа\nСкидка 40%\n- 5 зарядов \"Первой помощи\"\n- 5 зарядов \"Неприкасаемого\"\n- 5 зарядов \"Воздушного удара\"",
		              // Chinese
		              "促銷\n40% 折扣 \n- 5发额外\"急救\"\n- 5发额外\"不可触及\"\n- 5发额外\"空袭\"",
		              // Korean
		              "판매\n40% 할인\n- \"응급처치\" 5개 차지 \n- \"무적\" 5개 차지 \n- \"공습\" 5개 차지 ",
		              // Japanese
		              "セール\n40%割引 \n- \"応急手当\"5回分\n- \"アンタッチャブル\"5回分\n- \"空襲\"5回分",
		              // Chinese_2
		              "促销\n40% 折扣\n- 5发额外\"急救\"\n- 5发额外\"不可触及\"\n- 5发额外\"空袭\"",
		              new LocalizedText(
		              // English
		              	  "Sale",
		              // German
		              	  "Angebot",
		              // French
		              	  "Promo",
		              // Spanish
		              	  "Oferta",
		              // Italian
		              	  "Offerta",
		              // Russian
		              	  "Распродажа",
		              // Chinese TW
		              	  "促銷",
		              // Korean
		              	  "판매",
		              // Japanese
		              	  "セール",
		              // Chinese_2
		              	  "促销"
		              	  )
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Handful of coins\nBuy " +CONST.PRICE_COINS[0].ToString()+" coins",
		              // German
		              "Handvoll Münzen\nKaufen " +CONST.PRICE_COINS[0].ToString() + " münzen",
		              // French
		              "Poignée de pièces\nAcheter " +CONST.PRICE_COINS[0].ToString()+ " pièces" ,
		              // Spanish
		              "Puñado\nComprar " + CONST.PRICE_COINS[0].ToString()+ " monedas",
		              // Italian 
		              "Manciata di monete\nComprare " +CONST.PRICE_COINS[0].ToString() + " monete",
		              // Russian
		              "Горстка монет\nКупить " +CONST.PRICE_COINS[0].ToString()+ " монет",
		              // Chinese
		              "一把金幣\n購買 " + CONST.PRICE_COINS[0].ToString() + " 金幣",
		              // Korean
		              "코인 한 움큼\n" + CONST.PRICE_COINS[0].ToString() + " 구매 동전",
		              // Japanese
		              "ひと握りのコイン\n" +CONST.PRICE_COINS[0].ToString()+ "コインを買う",
		              // Chinese_2
		              "一把金币\n购买 " + CONST.PRICE_COINS[0].ToString() + " 金币（10元）",
		              new LocalizedText()
		),
		new ShopDesc( 1, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Pouch of coins\nBuy " + CONST.PRICE_COINS[1].ToString() + " coins",
		              // German
		              "Beutel Münzen\nKaufen " + CONST.PRICE_COINS[1].ToString() + " münzen",
		              // French
		              "Bourse de pièces\nAcheter " + CONST.PRICE_COINS[1].ToString() + " pièces" ,
		              // Spanish
		              "Bolsa de monedas\nComprar " + CONST.PRICE_COINS[1].ToString() + " monedas",
		              // Italian 
		              "Sacco di monete\nComprare " + CONST.PRICE_COINS[1].ToString() + " monete",
		              // Russian
		              "Мешочек\nКупить " + CONST.PRICE_COINS[1].ToString() + " монет",
		              // Chinese
		              "一袋金幣\n購買 " + CONST.PRICE_COINS[1].ToString() + " 金幣",
		              // Korean
		              "코인 한 주머니\n" + CONST.PRICE_COINS[1].ToString() + " 구매 동전",
		              // Japanese
		              "袋入りのコイン\n" + CONST.PRICE_COINS[1].ToString() + "コインを買う",
		              // Chinese_2
		              "一袋金币\n购买 " + CONST.PRICE_COINS[1].ToString() + " 金币（20元）",
		              new LocalizedText()
		),
		new ShopDesc( 2, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Pot of coins\nBuy " + CONST.PRICE_COINS[2].ToString() + " coins",
		              // German
		              "Topf Münzen\nKaufen " + CONST.PRICE_COINS[2].ToString() + " münzen",
		              // French
		              "Pot de pièces\nAcheter " + CONST.PRICE_COINS[2].ToString() + " pièces" ,
		              // Spanish
		              "Olla de monedas\nComprar " + CONST.PRICE_COINS[2].ToString() + " monedas" ,
		              // Italian 
		              "Pentola di monete\nComprare " + CONST.PRICE_COINS[2].ToString() + " monete",
		              // Russian
		              "Горшок\nКупить " + CONST.PRICE_COINS[2].ToString() + " монет",
		              // Chinese
		              "一罐金幣\n購買 " + CONST.PRICE_COINS[2].ToString() + " 金幣",
		              // Korean
		              "코인 한 단지\n" + CONST.PRICE_COINS[2].ToString() + " 구매 동전",
		              // Japanese
		              "鍋入りのコイン\n" + CONST.PRICE_COINS[2].ToString() + "コインを買う",
		              // Chinese_2
		              "一罐金币\n购买 " + CONST.PRICE_COINS[2].ToString() + " 金币（36元）",
		              new LocalizedText()
		),
		new ShopDesc( 3, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Chest of coins\nBuy " + CONST.PRICE_COINS[3].ToString() + " coins",
		              // German
		              "Truhe Münzen\nKaufen " +CONST.PRICE_COINS[3].ToString() + " münzen",
		              // French
		              "Coffre de pièces\nAcheter " + CONST.PRICE_COINS[3].ToString()  + " pièces" ,
		              // Spanish
		              "Cofre de monedas\nComprar " + CONST.PRICE_COINS[3].ToString()  + " monedas" ,
		              // Italian 
		              "Forziere di monete\nComprare " +CONST.PRICE_COINS[3].ToString() + " monete",
		              // Russian
		              "Сундук\nКупить " + CONST.PRICE_COINS[3].ToString()  + " монет",
		              // Chinese
		              "一箱金幣\n購買 " + CONST.PRICE_COINS[3].ToString() + " 金幣",
		              // Korean
		              "코인 한 상자\n" + CONST.PRICE_COINS[3].ToString() + " 구매 동전",
		              // Japanese
		              "箱入りのコイン\n" +CONST.PRICE_COINS[3].ToString() + "コインを買う",
		              // Chinese_2
		              "一箱金币\n购买 " + CONST.PRICE_COINS[3].ToString() + " 金币（68元）",
		              new LocalizedText()
		),
		new ShopDesc( 4, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Heap of coins\nBuy " + CONST.PRICE_COINS[4].ToString()  + " coins",
		              // German
		              "Haufen Münzen\nKaufen " + CONST.PRICE_COINS[4].ToString()  + " münzen" ,
		              // French
		              "Tas de pièces\nAcheter " + CONST.PRICE_COINS[4].ToString()  + " pièces" ,
		              // Spanish
		              "Tesoro\nComprar " + CONST.PRICE_COINS[4].ToString()  + " monedas" ,
		              // Italian 
		              "Mucchio di monete\nComprare " +CONST.PRICE_COINS[4].ToString()  + " monete",
		              // Russian
		              "Гора монет\nКупить " +CONST.PRICE_COINS[4].ToString()  + " монет",
		              // Chinese
		              "一堆金幣\n購買 " + CONST.PRICE_COINS[4].ToString()  + " 金幣",
		              // Korean
		              "코인 한 더미\n" +CONST.PRICE_COINS[4].ToString()  + " 구매 동전",
		              // Japanese
		              "コインの山\n" + CONST.PRICE_COINS[4].ToString() + "コインを買う",
		              // Chinese_2
		              "一堆金币\n购买 " + CONST.PRICE_COINS[4].ToString()  + " 金币（128元）",
		              new LocalizedText()
		),
		new ShopDesc( 0, CONST.PRICE_PLANT[7].ToString(),		// 肥料
		              // English
					  "Fertilizers\n40% discount\n- Upgrade all plants to the\n maximum level",
		              // German
		              "Dünger\nRabatt 40%\n- Alle Pflanzen bis zur maximalen\n Stufe upgraden",
		              // French
		              "Engrais\n40 % de remise\n- Mettre à jour l'ensemble des plantes\n au niveau maximum" ,
		              // Spanish
		              "Fertilizantes\n40% de descuento \n- Actualizar todas las plantas\n al máximo nivel",
		              // Italian 
		              "Fertilizzanti\nSconto 40%\n- Aggiorna tutte le piante\n al massimo livello",
		              // Russian
		              "Пучок растений\nСкидка 40%\n- Повысить все растения до\n максимального уровня",
		              // Chinese
		              "肥料\n40% 折扣\n升级所有植物\n到最高级别",
		              // Korean
		              "비료\n40% 할인\n모든 식물들을\n최대 레벨까지 업그레이드",
		              // Japanese
		              "肥料\n40%割引 \n全ての植物を\n最大レベルまでアップグレード",
		              // Chinese_2
		              "肥料\n40% 折扣\n升级所有植物\n到最高级别",
		              new LocalizedText(	// Dünger
		              // English
		              "Fertilizers",
		              // German
		              "Dünger",
		              // French
		              "Engrais",
		              // Spanish
		              "Fertilizantes",
		              // Italian
		              "Fertilizzanti",
		              // Russian
		              "Пучок растений",
		              // Chinese
		              "肥料",
		              // Korean
		              "비료",
		              // Japanese
		              "肥料",
		              // Chinese_2
		              "肥料"
		              )
		),
		new ShopDesc( 1, CONST.PRICE_PLANT[15].ToString(),		// 文物
		              // English
					  "Artifact\nEndows with super strength\n- Increases the damage of all plants\n- Decreases the reloading time of all\n   plants",
		              // German
		              "Artefakt\nVerleiht Superstärke\n- Erhöht den Schaden aller Pflanzen\n- Verkürzt die Nachladezeit aller\n  Pflanzen",
		              // French
		              "Artefact\nOctroie la surpuissance\n- Augmente les dégâts de toutes les plantes\n- Réduit le temps de recharge de toutes\n  les plantes",
		              // Spanish
		              "Artefacto\nDota de superfuerza\n- Aumenta el daño de todas las plantas\n- Disminuye el tiempo de recarga de\n  todas las plantas",
		              // Italian
		              "Manufatto\nFornisce super poteri\n- Aumenta il danno di tutte le piante\n- Diminuisce il tempo di ricarica delle\n  piante",
		              // Russian
		              "Артефакт\nНаделяет сверхсилой\n- Увеличивает урон всех растений\n- Уменьшает время перезарядки всех\n   растений",
		              // Chinese
		              "文物\n賦予超能力\n提高所有植物的攻擊力\n減少所有植物的重新裝彈時間",
		              // Korean
		              "아티팩트\n수퍼 파워를 부여합니다.\n모든 식물의 파괴가 증가합니다.\n모든 식물의 재장전 시간이 감소합니다.",
		              // Japanese
		              "人工遺物\nスーパーパワーを授けます\n全ての植物のダメージを増やします\n全ての植物の装弾時間を減らします",
		              // Chinese_2
		              "文物\n赋予超能力\n提高所有植物的攻击力\n减少所有植物的重新装弹时间",
		              new LocalizedText(	// Artefakt
		              // English
		              "Artifact",
		              // German
		              "Artefakt",
		              // French
		              "Artefact",
		              // Spanish
		              "Artefacto",
		              // Italian
		              "Manufatto",
		              // Russian
		              "Артефакт",
		              // Chinese
		              "文物",
		              // Korean
		              "아티팩트",
		              // Japanese
		              "人工遺物",
		              // Chinese_2
		              "文物"
		              )
		),		
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
					  "Cache\nGet coins",
		              // German
		              "Versteck\nHol dir Münzen",
		              // French
		              "Cachette\nRecevoir des pièces" ,
		              // Spanish
		              "Escondite\nConsigue monedas" ,
		              // Italian 
		              "Nascondiglio\nOttieni monete",
		              // Russian
		              "Тайник\nПолучить монеты",
		              "\n",
		              // Korean
		              "은닉처\n코인 얻기",
		              // Japanese
		              "貯蔵庫\nコインを獲得する",
		              // Chinese_2
		              "隐蔽处\n获取金币",
		              new LocalizedText()
		),

		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
					  "Facebook\nLike us and get 400 coins!",
		              // German
		              "Facebook\nLike us und erhalte 400 Münzen!",
		              // French
		              "Facebook\nLike us et recevez 400 pièces!" ,
		              // Spanish
		              "Facebook\nLike us y consigue 400 monedas!" ,
		              // Italian 
		              "Facebook\nLike us e ottieni 400 monete!",
		              // Russian
		              "Facebook\nЛайкни нас и получи 400 монет!",
			              "Facebook\nLike us and get 400 coins!",
			              "Facebook\nLike us and get 400 coins!",
			              "Facebook\nLike us and get 400 coins!",
					   "Facebook\nLike us and get 400 coins!",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
					  "Twitter\nFollow us and get 400 coins!",
		              // German
		              "Twitter\nFollow us, erhalte 400 Münzen!",
		              // French
		              "Twitter\nFollow us, recevez 400 pièces!" ,
		              // Spanish
		              "Twitter\nFollow us, consigue 400 monedas",
		              // Italian 
		              "Twitter\nFollow us e ottieni 400 monete!",
		              // Russian
		              "Twitter\nПодпишись и получи 400 монет!",
				   "Twitter\nFollow us and get 400 coins!",
				   "Twitter\nFollow us and get 400 coins!",
				   "Twitter\nFollow us and get 400 coins!",
				   "Twitter\nFollow us and get 400 coins!",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy // Medals
		              // English
		              "Handful of medals\nBuy " +CONST.MEDAL_PRICE[0].ToString() + " medals",
		              // German
		              "Eine Handvoll Medaillen\n " + CONST.MEDAL_PRICE[0].ToString() + " Medaillen kaufen",
		              // French
		              "Poignée de médailles\nAcheter " + CONST.MEDAL_PRICE[0].ToString() + " médailles" ,
		              // Spanish
		              "Un puñado de medallas\nComprar " + CONST.MEDAL_PRICE[0].ToString() + " medallas",
		              // Italian 
		              "Manciata di medaglie\nCompra " +CONST.MEDAL_PRICE[0].ToString()  + " medaglie",
		              // Russian
		              "Горстка медалей\nКупить " +CONST.MEDAL_PRICE[0].ToString()  + " медалей",
		              // Chinese
		              "一把金牌 \n购买 " + CONST.MEDAL_PRICE[0].ToString()  + " 个金牌",
		              // Korean
		              "한 움큼의 메달\n " +CONST.MEDAL_PRICE[0].ToString()  + " 개의 메달 사기",
		              // Japanese
		              "メダルひとつかみ\nメダルを買う" +CONST.MEDAL_PRICE[0].ToString() + " ",
		              // Chinese_2
		              "一把金牌\n购买 " + CONST.MEDAL_PRICE[0].ToString()  + " 个金牌（5元）",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Loads of medals\nBuy " +CONST.MEDAL_PRICE[1].ToString()  + " medals",
		              // German
		              "Bergeweise Medaillen\n " + CONST.MEDAL_PRICE[1].ToString()  + " Medaillen kaufen",
		              // French
		              "Charges de médailles\nAcheter " + CONST.MEDAL_PRICE[1].ToString()  + " médailles" ,
		              // Spanish
		              "Un montón de medallas\nComprar " + CONST.MEDAL_PRICE[1].ToString()  + " medallas",
		              // Italian 
		              "Carichi di medaglie\nCompra "  + CONST.MEDAL_PRICE[1].ToString()  + " medaglie",
		              // Russian
		              "Куча медалей\nКупить " + CONST.MEDAL_PRICE[1].ToString()  + " медалей",
		              // Chinese
		              "一堆堆金牌\n購買 " + CONST.MEDAL_PRICE[1].ToString()  + " 個金牌",
		              // Korean
		              "수많은 메달\n " + CONST.MEDAL_PRICE[1].ToString()  + " 개의 메달 사기",
		              // Japanese
		              "メダルたくさん\nメダルを買う" + CONST.MEDAL_PRICE[1].ToString()  + " ",
		              // Chinese_2
		              "一堆堆金牌\n购买 " + CONST.MEDAL_PRICE[1].ToString()  + " 个金牌（10元）",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
		              "Box with medals\nBuy " + CONST.MEDAL_PRICE[2].ToString() + " medals",
		              // German
		              "Eine Schachtel Medaillen\n " + CONST.MEDAL_PRICE[2].ToString()  + " Medaillen kaufen",
		              // French
		              "Boîte de médailles\nAcheter " + CONST.MEDAL_PRICE[2].ToString()  + " médailles" ,
		              // Spanish
		              "Caja con medallas\nComprar " + CONST.MEDAL_PRICE[2].ToString()  + " medallas",
		              // Italian 
		              "Scatola di medaglie\nCompra " + CONST.MEDAL_PRICE[2].ToString()  + " medaglie",
		              // Russian
		              "Ящик медалей\nКупить " +CONST.MEDAL_PRICE[2].ToString()  + " медалей",
		              // Chinese
		              "一箱子金牌\n購買 " +CONST.MEDAL_PRICE[2].ToString()  + " 個金牌",
		              // Korean
		              "한 박스의 메달\n " +CONST.MEDAL_PRICE[2].ToString()  + " 개의 메달 사기",
		              // Japanese
		              "箱入りメダル\nメダルを買う" +CONST.MEDAL_PRICE[2].ToString()  + " ",
		              // Chinese_2
		              "一箱子金牌\n购买 " +CONST.MEDAL_PRICE[2].ToString()  + " 个金牌（30元）",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy //Restore
		              // English
					  "Restore purchases\nDouble Coins",
		              // German
		              "Wiederherstellen\nDoppelte Münzen",
		              // French
		              "Restaurez les achats\nPièces x 2" ,
		              // Spanish
		              "Restaurar\nDoblar las monedas" ,
		              // Italian 
		              "Ripristina acquisti\nRaddoppia monete" ,
		              // Russian
		              "Восстановить\nДвойные монеты",
		              string.Empty,
		              // Korean
		              "구매 복구하기\n더블 코인",
		              // Japanese
		              "購入情報の復元\nコイン2倍",
		              // Chinese_2
		              "还原购买\n加倍钱币",
		              new LocalizedText()
		),
		new ShopDesc( 0, LocalizedTexts.GetValue( TEXT_ID.BUY_BUTTON),		// Buy
		              // English
					  "Double Coins\nDouble all coin pickups",
		              // German
		              "Doppelte Münzen\nVerdoppelt alle eingesammelten Münzen",
		              // French
		              "Pièces x 2\nDoublez le nombre de pièces ramassées" ,
		              // Spanish
		              "Doblar las monedas\nDoblar todas las recogidas de monedas" ,
		              // Italian 
		              "Raddoppia monete\nRaddoppia tutte le monete che raccogli" ,
		              // Russian
		              "Двойные монеты\nПолучать в 2 раза больше монет",
		              string.Empty,
		              // Korean
		              "더블 코인\n모든 코인 획득 시 두 배가 됨",
		              // Japanese
		              "コイン2倍\n拾い集めるコインが全て2倍に",
		              // Chinese_2
		              "加倍钱币\n加倍所有捡起的钱币",
		              new LocalizedText()
		)
	};
}
