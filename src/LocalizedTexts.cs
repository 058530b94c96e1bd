/*
 * Turns a text identifier and the currently selected language into a display string by indexing a
 * fixed two-dimensional table. The table is a static array of LocalizedText rows, built once when
 * the class is first used, and each row takes its translations as positional constructor
 * arguments. GetValue uses the integer value of the TEXT_ID as the row index and the integer value
 * of Localization.language as the position within that row. Nothing is looked up by key or name,
 * so correct results depend on the enum ordinals matching the row order and the argument order.
 */
using UnityEngine;



/// <summary>
/// Holds only static members: a glyph, the translation table and the lookup method. It keeps no
/// per-instance state, so every caller shares the same table.
/// </summary>
public class LocalizedTexts
{

    /// <summary>
    /// A single glyph exposed to other code. It is a public static field that is not readonly, so
    /// an assignment anywhere changes it for every later reader.
    /// </summary>
    public static char CoinChar = '☭';

    /// <summary>
    /// Row position is the only key. Row i answers the TEXT_ID whose integer value is i, and
    /// argument j within a row answers the language whose integer value is j. The first row fixes
    /// that column order: english, german, french, spanish, italian, russian, chinese, korean,
    /// japanese, chinese2. For example, id value 2 with language value 1 selects the third row,
    /// "Play", and returns "Spielen". Every row counts toward the index, including repeated texts
    /// such as the second "Buy" and rows built with no arguments. Inserting, deleting or moving any
    /// row shifts every later id.
    /// </summary>
    public static LocalizedText[] values = 
    {
        new LocalizedText(
            "english", "german", "french", "spanish", "italian", "russian", "chinese", "korean", "japanese", "chinese2"
        ),
        new LocalizedText(
            "english", "german", "french", "spanish", "italian", "russian"
        ),
        new LocalizedText("Play", "Spielen", "Jouer", "Jugar", "Gioca", "Играть", "開始遊戲", "플레이", "プレイ", "开始游戏"),
        new LocalizedText("Buy", "Kaufen", "Acheter", "Comprar", "Acquista", "Купить", "購買", "구매", "購入", "购买"),
        new LocalizedText("Shop", "Laden", "Boutique", "Tienda", "Negozio", "Магазин", "商店", "상점", "店", "商店"),
        new LocalizedText("Achievements", "Erfolge", "Trophées", "Logros", "Obiettivi", "Достижения", "成就", "성취", "実績", "成就"),
        new LocalizedText("Achievement", "Erfolg", "Trophée", "Logro", "Obiettivo", "Достижение", "成就", "성취", "実績", "成就"),
        new LocalizedText("Insufficient coins!", "Nicht genug Münzen!", "Pas assez de pièces!", "¡Monedas insuficientes!", "Monete insufficienti!", "Недостаточно монет!", "錢幣不足！", "코인이 부족합니다!", "コインが足りません！", "钱币不足！"),
        new LocalizedText("Is it hard?", "Bist du unentschlossen?", "Trop difficile ?", "¿Es difícil?", "È difficile?", "Трудно?", "遊戲難嗎？", "어렵습니까?", "難しい？", "游戏难吗？"),
        new LocalizedText("More charges!", "Weitere Ladungen!", "D'autres charges !", "¡Más cargas!", "Più cariche!", "Больше зарядов!", "更多補充包！", "더 많은 차지가 필요합니다!", "さらに攻撃！", "更多物资！"),
        new LocalizedText("About", "Über uns", "À propos", "Acerca de", "Info", "О нас", "關於", "정보", "概要", "关于"),
        new LocalizedText("Mission \n", "Mission \n", "Opération \n", "Misión \n", "Missione \n", "Миссия \n", "任務\n", "임무\n", "ミッション\n", "任务"),
        new LocalizedText("Buy", "Kaufen", "Acheter", "Comprar", "Acquista", "Купить", "購買", "구매", "購入", "购买"),
        new LocalizedText("Buy now", "Jetzt kaufen", "Acheter", "Comprar ahora", "Compra ora", "Купить сейчас", "立即購買", "지금 구매", "今すぐ購入", "购买"),
        new LocalizedText("Success!", "Erfolg!", "Bravo !", "¡Éxito!", "Successo!", "Успех!", "成功！", "성공!", "成功！", "成功！"),
        new LocalizedText("Insufficient coins!", "Nicht genug Münzen!", "Pas assez de pièces!", "¡Monedas insuficientes!", "Monete insufficienti!", "Недостаточно монет!", "錢幣不足！", "코인이 부족합니다!", "コインが足りません！", "钱币不足！"),
        new LocalizedText("You need \n more Coins to complete your purchase\nBuy \n coins?", "Du brauchst noch \n Münzen, um den Kauf\n abzuschließen \n. Münzen kaufen?", "Il vous manque \n pièces pour effectuer l'achat\nAcheter \n pièces ?", "Necesitas \n monedas más para completar la compra\n¿Comprar \n monedas?", "Ti servono altre \n monete per completare\n l'acquisto. Comprare \n monete?", "Вам нужно еще \n монет, чтобы совершить\nпокупку. Купить \n монет?", "你還需 \n  個金幣才能完成購買。\n購買 \n 金幣？", "구매를 완료하려면 \n  개의 코인이 더 필요합니다.\n\n 개의 코인을 구매하시겠습니까?", "購入するにはコインが \n  枚足りません。\n\n コインを購入しますか？", "你还需\n个金币才能完成购买。\n\n购买\n 金币？"),

        new LocalizedText("Achievement", "Erfolg", "Trophée", "Logro", "Obiettivo", "Достижение", "成就", "성취", "実績", "成就"),
        new LocalizedText("#\nwill help you\nDo you want to buy it?", "#\nhilft dir\n Jetzt kaufen?", "#\nvous aidera\nVoulez-vous l'acheter ?", "#\nte ayudará\n¿Quieres comprarlo?", "#\n ti aiuterà\nVuoi acquistarlo?", "#\nвам поможет!\nЖелаете купить?", "#\n將會對你有所幫助。\n要購買嗎？", "#\n이(가) 도움이 될 것입니다. \n구매하시겠습니까?", "#\nが力になるはずです。\n購入しますか？", "#\n会帮助你,\n你想买吗？"),
        new LocalizedText("Coins", "Münzen", "Pièces", "Monedas", "Monete", "Монеты", "金幣", "코인", "コイン", "金币"),
        new LocalizedText("Score", "Punkte", "Score", "Puntos", "Punti", "Очки", "得分", "점수", "スコア", "得分"),
        new LocalizedText("Processing your request...", "Anfrage wird bearbeitet ...", "Requête en cours...", "Procesando tu solicitud...", "Elaborazione richiesta...", "Ваш запрос обрабатывается", "正在處理你的請求…", "요청을 처리하고 있습니다…", "リクエストを処理しています…", "正在处理你的请求…"),
        new LocalizedText("Purchase failed", "Kauf fehlgeschlagen", "Échec de l'achat", "Error de compra", "Acquisto fallito", "Не удалось совершить покупку", "購買失敗", "구매 실패", "購入に失敗しました", "购买失败"),
        new LocalizedText("Purchase successful", "Kauf erfolgreich", "Achat réussi", "Compra exitosa", "Acquisto effettuato", "Покупка совершена успешно", "購買成功", "구매 성공", "購入に成功しました", "!!!购买"),
        new LocalizedText("Pause", "Pause", "Pause", "Pausa", "Pausa", "Пауза", "暫停", "일시 정지", "一時停止", "暂停"),
        new LocalizedText("Restart level", "Level neu starten", "Recommencer niveau", "Reiniciar nivel", "Riavvia livello", "Перезапустить уровень", "重新開始關卡", "레벨 재시작", "レベルを再スタート", "重新开始关卡"),
        new LocalizedText("Are you sure you want to restart the level?", "Möchtest du den Level wirklich neu starten?", "Voulez-vous vraiment recommencer le niveau ?", "¿Seguro que quieres reiniciar el nivel?", "Vuoi davvero riavviare il livello?", "Вы хотите перезапустить уровень?", "是否確定要重新開始關卡？", "이 레벨을 다시 시작하시겠습니까?", "レベルを再スタートしますか？", "你确定你要重新开始吗?"),
        new LocalizedText("Main menu", "Hauptmenü", "Menu principal", "Menú principal", "Menu", "Главное меню", "主選單", "기본 메뉴", "メインメニュー", "主菜单"),
        new LocalizedText("Do you want to exit into the main menu?\nCurrent mission progress will be lost", "Willst du zum Hauptmenü gehen? Der Fortschritt\nder aktuellen Mission geht dabei verloren", "Voulez-vous retourner au menu principal ?\nLa progression de la mission actuelle sera perdue", "¿Quieres salir al menú principal?\nEl progreso actual de la misión se perderá", "Vuoi tornare al menu principale?\nPerderai i progressi in questa missione", "Вы хотите выйти в главное меню?\nПрогресс текущей миссии будет утерян", "你想退出至主選單嗎？\n目前的任務進展將會丟失", "기본 메뉴로 나가시겠습니까?\n현재 임무 진행이 중단됩니다.", "終了してメインメニューに戻りますか？\n現在のミッションの進行は失われます", "你想退出主菜单吗？"),
        new LocalizedText("Are you enjoying Zombie Harvest?\nPlease take a moment to leave a review. Five star ratings help us bring more great games to you!", "Macht dir Zombie Harvest Spaß?\nDann nimm dir bitte einen kurzen Augenblick Zeit, deine Bewertung abzugeben. Mit fünf Sternen hilfst du uns, weitere tolle Spiele zu entwickeln!", "Zombie Harvest vous plaît ?\nFaites-nous part de vos commentaires. Donnez-nous 5 étoiles pour nous permettre de vous proposer davantage de jeux !", "¿Estás disfrutando de Zombie Harvest?\nTómate un momento para dejar una reseña. ¡Las valoraciones de cinco estrellas nos ayudan a traerte más juegos geniales!", "Ti stai divertendo con Zombie Harvest?\nTi andrebbe di lasciare una recensione? Una valutazione con cinque stelle ci aiuterà a farti divertire con nuovi fantastici giochi!", "Вам нравится игра?\nПожалуйста, найдите минуту, чтобы оставить отзыв. Оценки в пять звезд помогают нам делать больше классных игр для вас!", "Zombie Harvest 好玩嗎？\n請花一些時間上留下你的評論。五星評分是我們為你帶來更多精彩遊戲的動力！", "Zombie Harvest를 즐기고 계십니까?\n 잠시 시간을 내서 후기를 남겨 주십시오. 별 5개 평가는 저희가 보다 재미있는 게임을 만드는 데 도움이 됩니다!", "Zombie Harvestをお楽しみ\nいただけましたか？是非書いてください。より多くの評価が私たちの次の楽しいゲームを作る糧になります！", "Zombie Harvest 好玩吗？\n请花一些时间上留下你的评论。 五星评分是我们为你带来更多精彩游戏的动力！"),
        new LocalizedText("\nYou need to protect\nthe seeds!", "\nDu musst die Samen\nretten!", "\nVous devez protéger\nles graines !", "\n¡Tienes que proteger\nlas semillas!", "\nDevi proteggere\ni semi!", "\nНужно спасать\nсемена!", "\n你需要保護種子！", "\n씨앗을 지켜내야 합니다!", "\n種を守りましょう！", "\n你需要保护种子!"),
        new LocalizedText("The End", "german", "french", "spanish", "italian", "Конец", "chinese", "korean", "japanese"),
        new LocalizedText("to be continued...", "german", "french", "spanish", "italian", "продолжение следует...", "chinese", "korean", "japanese"),
        new LocalizedText("Hint", "Tipp", "Indice", "Pista", "Aiuto", "Подсказка", "提示", "힌트", "ヒント", "提示"),
        new LocalizedText("Make a soldier stronger by\npromoting him to a higher rank", "Mache deinen Kämpfer stärker,\nindem du ihn beförderst", "Pour rendre un soldat plus\nfort, faites-le passer au rang\nle plus élevé", "Haz un soldado más fuerte\nascendiéndolo a un rango\nmás alto", "Rendi un soldato più\nforte, promuovendolo a un\nlivello superiore", "Сделайте бойца сильнее,\nповысив его звание", "將士兵升級至更高等級，\n使其更加強大。", "병사를 더 높은\n계급으로 진급시키면\n힘이 더욱 강력해집니다.", "兵士をより高い\nランクに昇進させて強く\nしてください。", "将士兵升级\n至更高等级,\n使其更加强大"),
        new LocalizedText("Tap \"buy\"", "Tippe auf \"Kaufen\"", "Tapez sur \"Acheter\"", "Toca \"Comprar\"", "Clicca su \"Acquista\"", "Нажмите кнопку \"Купить\"", "點按「購買」", "\"구매\"를 클릭하십시오.", "「購入」をタップ", "点击\"购买\""),
        new LocalizedText("When your stock of sacks is running out -\nuse \"First Aid\"!", "Wenn die Reserve der Saatgut-Säcke am Ende sind -\n verwende \"erste Hilfe\"!", "Quand votre stock de sacs s'épuise,\nutilisez les \"Premiers soins\"!", "Cuando el stock de sacos se esté agotando,\n¡usa \"Primeros auxilios\"!", "Quando i tuoi sacchi stanno per finire,\nusa il \"Kit medico\"!", "Когда запасы мешков на исходе,\nиспользуйте \"Первую помощь\"!", "在種子袋即將耗盡時 –\n 使用「急救」！", "자루 비축품이 부족하면,\n \"응급 처치\"를 사용하십시오!", "種の在庫が無くなりそうな時は「応急手当」を使いましょう！", "当种子袋储量耗尽时 -\n 使用[急救]!"),
        new LocalizedText("If your enemies are too fast -\nslow them down!", "Wenn die Gegner zu schnell sind -\nmache sie langsamer!", "Si vos ennemis sont trop rapides,\nralentissez-les!", "Si tus enemigos son demasiado rápidos,\n¡ralentízalos!", "Se i tuoi nemici sono troppo veloci,\nrallentali!", "Если противники слишком быстрые -\nпритормозите их!", "倘若敵人行動太快 –\n放慢它們的速度！", "적이 너무 빠를 경우,\n속도를 줄이십시오!", "敵が速すぎるなら、\n敵を遅くしましょう！", "倘若敌人行动太快 -\n放慢它们的速度!"),
        new LocalizedText("If there are too many enemies -\njust tap the button", "Wenn es zu viel Gegner werden -\ntippe einfach die Schaltfläche an!", "Si les ennemis sont trop nombreux,\ntapez sur le bouton", "Si hay demasiados enemigos,\nsimplemente toca el botón", "Se ci sono troppi nemici,\ntocca il pulsante", "Если противников слишком много,\nпросто нажмите кнопку", "倘若敵人太多 –\n點按此按鈕即可", "적이 너무 많으면,\n버튼을 누르십시오.", "敵が多すぎるなら、\nボタンをタップしましょう", "倘若敌人太多 –\n点按此按钮即可"),
        new LocalizedText("Hurry up, these damned zombies are eating up the last seed sacks. You need to save the seeds!", "Schneller! Diese verdammten Zombies fressen die letzten Saatgut-Säcke. Du musst die Samen retten!", "Vite, ces satanés zombies sont en train de dévorer les derniers sacs de graines. Vous devez faire quelque chose !", "Date prisa, estos malditos zombis se están comiendo los últimos sacos de semillas. ¡Tienes que salvar las semillas!", "Sbrigati, questi dannati zombi stanno divorando gli ultimi sacchi di semi. Devi salvare i semi!", "Поспешите, эти проклятые зомби доедают последние мешки с семенами. Нужно спасать семена!", "趕快，這些可惡的僵尸正在吃光最後的種子袋。你需要挽救種子！", "이 망할 좀비들이 마지막 씨앗 자루를 먹어치우고 있습니다. 씨앗을 지켜야 합니다!", "まずい、ゾンビが最後の種の袋をガツガツ食べています。種を守りましょう！", "赶快，这些可恶的僵尸正在吃光最后的种子袋。你需要挽救种子！"),
        new LocalizedText("Senior Private Tomato is losing strength, he needs your help!", "Der Gefreite Tomate wehrt sich mit letzten Kräften, er braucht deine Hilfe!", "Le Soldat supérieur Tomate s'affaiblit, il a besoin de votre aide !", "¡El soldado mayor Tomate está perdiendo fuerza y necesita tu ayuda!", "Il soldato scelto Pomodoro sta esaurendo le forze, ha bisogno del tuo aiuto!", "Старший рядовой Помидор отбивается из последних сил, ему нужна ваша помощь!", "一等兵番茄正在喪失力量，它需要你的幫助！", "토마토 병장의 파워가 약해지고 있습니다. 여러분의 도움이 필요합니다!", "上級トマト兵士が疲れ果てています。助けてあげましょう！", "一等兵番茄正在丧失力量，它需要你的帮助!"),

        new LocalizedText("These damned zombies have just intensified their onslaught. You need to defend the seeds at all costs!", "Diese verdammten Zombies verstärkten nur den Druck. Du musst die Samen um jeden Preis schützen!", "Ces satanés zombies ont intensifié leur assaut. Il faut protéger les graines à tout prix !", "Estos malditos zombis acaban de redoblar su embestida. ¡Tienes que defender las semillas a toda costa!", "Questi dannati zombi hanno appena intensificato l'assalto. Devi difendere i semi a qualunque costo!", "Эти проклятые зомби только усилили натиск. Нужно защитить семена любой ценой!", "這些可惡的僵尸加強了它們的攻勢。你需要不惜一切代價保護種子！", "이 망할 좀비들이 지금 막 공격을 강화했습니다. 무슨 일이 있어도 씨앗만은 지켜내야 합니다! ", "ゾンビがさらに激しく攻撃してきました。なんとしても種を守りましょう！", "这些可恶的僵尸加强了它们的攻势。你需要不惜一切代价保护种子！"),
        new LocalizedText("Please wait...", "Bitte warten...", "Patientez...", "Espera...", "Attendi...", "Подождите пожалуйста...", "請等待...", "잠시 기다려 주십시오...", "お待ちください…", "请等待..."),
        new LocalizedText("Error", "Fehler", "Erreur", "Error", "Errore", "Ошибка", "錯誤", "오류", "エラー", "错误"),
        new LocalizedText("It's shopping time!", "Zeit zum Einkaufen!", "À vos caddies !", "¡Es hora de comprar!", "È tempo di spendere!", "Время покупок!", "是時候購物了！", "쇼핑 시간입니다!", "買い物しましょう！", "购物时间到了！"),
        new LocalizedText("#\nwill help you to win a victory in the\nnext battle! Do you want to buy it?", "#\nhilft den nächsten Kampf\nzu gewinnen! Jetzt kaufen?", "#\nvous aidera à remporter la victoire\nà la prochaine bataille !\nVoulez-vous l'acheter ?", "¡#\nte ayudará a obtener una victoria\nen la próxima batalla!\n¿Quieres comprarlo?", "#\nti aiuterà a vincere nella\nprossima battaglia! Vuoi acquistarlo?", "#\nпоможет одержать победу в\nследующей битве! Желаете купить?", "#\n將幫助你在下次戰役中贏得勝利！\n要購買嗎？", "#\n(은)는 다음 전투에서 여러분이 \n승리하는 데 도움이 될 것입니다. \n구매하시겠습니까?", "#\nは次の戦いで勝利するのに役立つでしょう！\n購入しますか？", "#\n将帮助你在下次战斗时获得胜利\n你想购买吗？"),
        new LocalizedText("Shake!", "Schütteln!", "Secouer!", "¡Agita!", "Scuoti!", "Трясти!", "搖動！", "흔들기!", "シェイク！", "摇动！"),
        new LocalizedText("Rate", "Bewerten", "Noter", "Calificar", "Valuta", "Оценить", "評分", "등급", "評価する", "评分"),
        new LocalizedText("Later", "Später", "Plus tard", "Más tarde", "Più tardi", "Позже", "以後再說", "나중에", "後でする", "以后再说"),
        new LocalizedText("Air reinforcements!", "Luftunterstützung!", "Renforts aériens !", "¡Suministros aéreos!", "Rinforzi aerei!", "Авиа поддержка!", "空中援軍！", "하늘에서의 지원!", "エア補強！", "空中援军！"),
        new LocalizedText("Don't give up, soldier.\nThis bonus reserve might\nsolve your problems!", "Gib nicht auf, Soldat.\nDiese Bonusreserve könnte deine\nProbleme vielleicht lösen!", "N'abandonnez pas, soldat!\nCette réserve de bonus pourrait\nrésoudre vos problèmes !", "No te rindas, soldado.\n ¡Esta reserva de bonificación\npodría resolver sus problemas!", "Non mollare, soldato!\nQuesta riserva di bonus potrebbe\nrisolvere i tuoi problemi!", "Солдат, не падай духом.\nЭти запасы бонусов\nрешат все твои проблемы!", "不要放棄，士兵。\n該獎勵儲備或許\n可以解決你的問題！", "아직 포기하지 마세요.\n이 보너스로 문제를 해결\n할 수 있을지도 몰라요!", "諦めないで。\nボーナスを\n試してみて下さい！", "不要放弃，士兵。\n该奖励储备或许\n可以解决你的问题！"),

        new LocalizedText("South", "Süden", "Sud", "Sur", "Sud", "Юг", "南", "남쪽", "南", "南"),
        new LocalizedText("West", "Westen", "Ouest", "Oeste", "Occidente", "Запад", "西方", "서쪽", "西", "西"),
        new LocalizedText("North", "Norden", "Nord", "Norte", "Nord", "Север", "北", "북쪽", "北", "北"),
        new LocalizedText("East", "Osten", "Est", "Oriente", "Oriente", "Восток", "东方", "동쪽", "東", "东"),
        new LocalizedText("You've not got enough funds for your purchase", "Du hast nicht genug Geld für den Kauf", "Vous n'avez pas assez pour effectuer l'achat", "No tienes suficientes fondos para la compra", "Non hai abbastanza denaro per effettuare l'acquisto", "У вас недостаточно монет для совершения покупки", "你還未取得足夠的購買資金。", "귀하는 구매 자금이 충분하지 않습니다.", "購入するには資金が不足しています。", "你还未取得足够的购买资金。"),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText("Exit the game", "Spiel beenden", "Quitter le jeu", "Salir del juego", "Esci dal gioco", "Выход из игры", "結束遊戲", "게임 종료", "ゲームを終了", "退出游戏"),
        new LocalizedText("Do you really want to exit?", "Willst du das Spiel wirklich beenden?", "Voulez-vous vraiment quitter?", "¿De verdad quieres salir?", "Vuoi davvero uscire?", "Вы действительно желаете покинуть игру?", "確定要結束嗎？", "정말로 종료하시겠습니까?", "本当に終了しますか？", "你确定要退出吗？"),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText("Done!", "Fertig!", "Terminé!", "¡Hecho!", "Fatto!", "Выполнено!", "完成！", "완료!", "完了!", "完成！"),
        new LocalizedText("Thank you", "Danke", "Merci", "Gracias", "Grazie", "Спасибо", "谢谢。", "감사합니다", "ありがとう。", "谢谢。"),
        new LocalizedText("Say thanks to developers", "Sagen Sie den Entwicklern Danke", "Dites merci aux développeurs", "Agradece a los desarrolladores", "Ringrazia gli sviluppatori", "Поблагодарить разработчиков", "对开发者表示感谢。", "개발자에게 감사의 마음을 전하세요", "開発者にお礼を言う。", "对开发者表示感谢。"),
        new LocalizedText("Say thanks\nto developers", "Sagen Sie den\nEntwicklern Danke", "Dites merci\naux développeurs", "Agradece a\nlos desarrolladores", "Ringrazia\ngli sviluppatori", "Поблагодарить\nразработчиков", "对开发者表示感谢。", "개발자에게 감사의\n마음을 전하세요", "開発者にお礼を言う。", "对开发者表示感谢。"),
        new LocalizedText("BrataLin\n\nCEO - John Doe\nCMO - Jane Roe\nLead Programmer - Alex Smith\nProgrammer - Sam Brown, Chris Green\nLead Game Designer - Pat Miller\nLevel Designer - Pat Miller\nLead Technical and FX Artist - Lee Walker\nInterface Artist - Kim Taylor, Max White\nConcept Artists - Kim Taylor, Dana Black\nLead QA - Robin Gray\nQA - Jordan Hill\n\nMusic and sounds by: Soundsmith, Terry Stone\nAnimation: Casey Wood, Studio Example\nTexts by: B. Writer\n\nSpecial thanks for Morgan Lake\n\n© 2016 Zombie Harvest. All rights reserved.\nwww.seedgame.example\n"),
        new LocalizedText("Unlock", "Öffnen", "Ouvrir", "Liberar", "Sblocca", "Открыть", "解锁", "잠금 해제", "アンロック", "解锁"),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText(),
        new LocalizedText(),

        new LocalizedText("Your purchases have been restored", "Ihre Einkäufe wurden geladen", "Vos achats ont été restaurés", "Tus compras se han restablecido", "I tuoi acquisti sono stati ripristinati", "Покупки были восстановлены", "您的购买已还原", "구매내역이 복구되었습니다", "あなたの購入は回復されました", "您的购买已还原"),
        new LocalizedText("There are no previous purchases", "Keine bisherigen Einkäufe vorhanden", "Aucun achat n'a été effectué à présent", "No había ninguna compra", "Non ci sono acquisti precedenti", "Предыдущие покупки отсутствуют", "没有以往的购买", "이전 구매내역이 없습니다", "過去の購入はありません", "没有以往的购买"),
        new LocalizedText("Health", "Gesundheit", "Santé", "Salud", "Salute", "Здоровье", " ", "체력", "健康", "健康"),
        new LocalizedText("It's necessary in order to start the level", "Das ist notwendig,\num das Level zu beginnen", "C'est nécessaire pour\nrecommencer le niveau", "Es necesario para comenzar el nivel", "È necessario per iniziare il livello", "Необходимо для начала уровня", " ", "레벨을 시작하기 위해 필요합니다", "このレベルを始めるにはこれが必要", "需要它才能开始这一级"),
        new LocalizedText("Restoring:", "Wiederherstellen:", "Rechargement :", "Restaurando:", "Ripristino:", " Восстановление:", string.Empty, "복구:", "回復：", "正在还原："),
        new LocalizedText("If you restart the level,\nyou'll lose a life!", "Wenn du den Level neu startest,\nverlierst du ein Leben!", "Si vous recommencez le niveau,\nvous allez perdre une vie !", "¡Si reinicias el nivel\nperderás una vida!", "Riavviando il livello,\nperderai una vita!", "Если вы начнете уровень заново,\nвы потеряете жизнь!", string.Empty, "레벨을 재시작하면\n생명을 잃습니다!", "このレベルで再開すれば、\nライフを失います！", "如果重新开始这个关卡，\n你将会失去一条生命！"),
        new LocalizedText("Are you sure you want to leave\nthe level? You'll lose a life!", "Möchtest du den Level\nwirklich verlassen?\nDu verlierst dabei ein Leben!", "Souhaitez-vous vraiment\nquitter le niveau ?\nVous allez perdre une vie.", "¿Seguro que quieres abandonar\nel nivel?\n¡Perderás una vida!", "Vuoi davvero lasciare il livello?\nPerderai una vita!", "Вы действительно хотите\nпокинуть уровень?\nВы потеряете жизнь!", string.Empty, "레벨에서 나가시겠습니까?\n생명을 잃게 됩니다!", "本当にこのレベルをやめますか？\n ライフを失ってしまいますよ！", "即使失去一条生命，\n你也确定要离开这个关卡吗？"),
        new LocalizedText("New world!", "Neue Welt!", "Nouveau tableau !", "¡Un nuevo mundo!", "Nuovo mondo!", "Новая локация!", string.Empty, "새로운 세상!", "新たな世界だ！", "新世界！"),
        new LocalizedText("Do you want to unlock it?", "Freischalten?", "Souhaitez-vous ouvrir?", "¿Quieres desbloquear esta zona?", "Vuoi sbloccarlo?", "Желаете открыть?", string.Empty, "잠금 해제하시겠습니까?", "冒険する？", "你想要将它解锁码？"),
        new LocalizedText("Or", "Oder", "Ou", "O", "O", "или", string.Empty, "또는", "または", "或者"),
        new LocalizedText("Free", "Gratis", "Gratuit", "Gratis", "Gratis", "Даром", string.Empty, "무료", "無料", "免费"),
        new LocalizedText("Replenish x2", "Wiederauffüllen x2", "Reconstituer x2", "Reponer x2", "Riempi di nuovo x2", "Пополнить x2", "重新补满 x2", "보충하기 x2", "補給する x2", "重新补满 x2"),
        new LocalizedText("Free", "Gratis", "Gratuit", "Gratis", "Gratis", "Бесплатно", "免费", "무료", "無料", "免费"),
        new LocalizedText("Connect", "Connect", "Connect", "Connect", "Connect", "Войти", "连接", "연결", "接続する", "连接"),
        new LocalizedText("Want to challenge\nyour friends?", "Möchtest du dich mit\nFreunden messen?", "Souhaitez-vous jouer\nen multi-joueurs ?", "¿Quieres competir\ncon amigos?", "Vuoi competere con\ngli amici?", "Желаете сразиться\nс друзьями?", "\n", "친구와\n경쟁하시겠습니까?", "友達と一緒に攻略\nしませんか？", "你想要和朋友一\n 决高下吗？"),
        new LocalizedText("Me!", "Ich!", "Moi", "¡Yo!", "Me!", "Я!", string.Empty, "나!", "Me！", "我！"),
        new LocalizedText("Invite", "Einladen", "Inviter", "Invitar", "Invita", "Пригласить", string.Empty, "초대", "招待する", "邀请"),
        new LocalizedText("High scores", "Höchstpunktzahlen", "Meilleurs scores", "Récords", "Record", "Рекорды", string.Empty, "높은 점수", "ハイスコア", "高分"),
        new LocalizedText("No connection to the internet.", "Keine Internetverbindung.", "Vous n'avez pas de connexion Internet.", "No hay conexión a internet.", "Nessuna connessione a Internet.", "Нет соединения с интернетом.", string.Empty, "인터넷에 연결되지 않음", "インターネットに接続されていません", "没有网络连接"),
        new LocalizedText("Zombie Valley", "Zombietal", "La Vallée des Zombies", "Valle Zombi", "Vallata degli zombi", "Долина зомби", string.Empty, "좀비 계곡", "ゾンビの谷", "僵尸峡谷"),
        new LocalizedText("City el Zombio", "El-Zombio-Stadt", "Ville el Zombio", "Ciudad El Zombio", "El Zombio", "Сити эль Зомбио", string.Empty, "시티 엘 좀비오", "シティ・エル・ゾンビオ", "僵尸之城"),
        new LocalizedText("Zombieville", "Zombiedorf", "Zombieville", "Zombieville", "Zombieville", "Зомбищево", string.Empty, "좀비빌", "ゾンビの町", "僵尸小镇"),
        new LocalizedText("El Zombielerra", "El Zombielerra", "El Zombielerra", "El Zombielerra", "El Zombielerra", "Эль Зомбильерра", string.Empty, "엘 좀비레라", "エル・ゾンビレラ", "僵尸勒拉城"),
        new LocalizedText("No offers available.", "Keine Angebote.", "Aucune offre disponible.", "No hay ofertas disponibles.", "Nessuna offerta disponibile.", "Нет доступных предложений", string.Empty, "할인 없음", "利用可能なオファーはありません", "没有可用的优惠"),
        new LocalizedText("Lives restored! Come back!", "Leben wiederhergestellt! Komm zurück!", "Les vies sont récupérées ! Reviens!", "¡Vidas restablecidas! ¡Vuelve!", "Hai ripristinato le vite! Torna a giocare!", "Жизни восстановлены! Возвращайся!", string.Empty, "생명이 복구되었어요! 돌아오세요!", "体力が回復した！ 復活だ！", "生命已经还原！马上回来！"),
        new LocalizedText("Lives restored! We're waiting for you in the game!", "Leben wiederhergestellt! Wir warten im Spiel auf dich!", "Les vies sont récupérées ! Nous t'attendons dans le jeu !", "¡Vidas restablecidas! ¡Te esperamos en el juego!", "Hai ripristinato le vite! Ti aspettiamo sul campo di battaglia!", "Жизни восстановлены! Ждем в игре!", string.Empty, "생명이 복구되었어요! 게임에서 기다리고 있을게요!", "体力が回復した！ ゲームの再開をお待ちしていましたよ！", "生命已经还原！我们在游戏中等着你！"),
        new LocalizedText("Come back to us — you're full of energy again!", "Komm zu uns zurück – du strotzt ja wieder vor Energie!", "Reviens - tu as plein d'énergie à nouveau !", "Vuelve a casa, ¡ya tienes toda tu energía otra vez!", "Torna da noi, ora hai fatto il pieno di energia!", "Возвращайся к нам - ты вновь полон сил!", string.Empty, "돌아오세요. 다시 에너지가 가득 찼어요! 잠금 해제", "おかえりなさい、あなたの体力は全回復しました！ アンロック", "快回来 — 你现在又能量充沛了！ 解锁"),
        new LocalizedText("You lost a life!", "Du hast ein     \nLeben verloren! ", "Vous avez perdu \nune vie !      ", "¡Has perdido   \nuna vida!     ", "Hai perso      \nuna vita!      ", "Вы потеряли    \nжизнь!        ", string.Empty, "생명을 잃었습니다!", "ライフがな   \nくなりました！ ", "你失去了一条命！"),
        new LocalizedText("Do you want to continue?", "Möchtest du fortfahren?", "Voulez-vous continuer ?", "¿Quieres continuar?", "Vuoi continuare?", "Продолжить?", string.Empty, "계속하시겠습니까?", "続ける?！", "你想要继续吗？"),
        new LocalizedText("Practically free!", "Praktisch kostenlos!", "Presque gratuit !", "¡Casi regalado!", "Praticamente gratis!", "Почти даром!", string.Empty, "거의 무료!", "事実上、無料！", "差不多免费送！"),
        new LocalizedText("Get one free!", "1 zum Nulltarif!", "Un article gratuit !", "¡Consigue uno gratis!", "Prendine uno gratis!", "Второй в подарок!", string.Empty, "무료로 받으세요!", "1つを無料でゲット！", "免费获得一件！"),
        new LocalizedText("Two for the price of one!", "2 zum Preis von 1!", "Deux pour le prix d'un !", "¡Dos al precio de uno!", "Due al prezzo di uno!", "Два, по цене одного!", string.Empty, "1개 가격으로 2개를!", "1つの料金で2つ分！", "买一送一！"),
        new LocalizedText("Free boosters!", "Kostenlose Booster!", "Boosters gratuits !", "¡Potenciadores gratis!", "Bonus in omaggio!", "Бустеры в подарок!", string.Empty, "무료 부스터!", "無料ブースター！", "免费技能提升！"),
        new LocalizedText("Unreal discount!", "Überirdisch günstig!", "Remise incroyable !", "¡Descuento surrealista!", "Uno sconto incredibile!", "Нереальная скидка!", string.Empty, "초대박 할인!", "夢のようなディスカウント！", "难以置信的折扣！"),
        new LocalizedText("Offer includes", "Angebot enthält", "L'offre comprend", "La oferta incluye", "L'offerta include", "Предложение включает", string.Empty, "혜택 포함", "割引内容", "优惠物品包括："),
        new LocalizedText("You bought:", "Gekauft:", "Vous avez acheté :", "Has comprado:", "Hai acquistato:", "Вы приобрели:", string.Empty, "구매 상품:", "購入したもの：", "你购买了："),
        new LocalizedText("Congratulations!", "Glückwunsch!", "Félicitations !", "¡Enhorabuena!", "Congratulazioni!", "Поздравляем!", string.Empty, "축하합니다!", "おめでとうございます！", "恭喜！"),
        new LocalizedText("Laboratory", "Laboratory", "Laboratory", "Laboratory", "Laboratory", "Лаборатория", string.Empty, "Laboratory", "Laboratory", "Laboratory"),
        new LocalizedText(
            "Our nerds sent the\nexperimantal outfit.\nGive it a try in action!",
            "Unsere Nerds haben das \nexperimentelle \nOutfit geschickt.\nProbieren Sie es \nin Aktion aus!",
            "Nos passionnés ont envoyé\nla tenue expérimentale.\nVenez l'essayer en action !",
            "¡Nuestros empollones enviaron\nel equipo experimental.\n¡Dale una oportunidad en acción!",
            "I nostri infaticabili \nideatori hanno inviato \nin via sperimentale \nl'equipaggiamento. \nProvalo in azione!",
            "Наши яйцеголовые прислали\n экспериментальную экипировку.\nОпробуй ее в бою!",
            string.Empty,
            "저희 너드가 실험적인\n의상을 보냈습니다.\n실제로 한번 해보세요!",
            "私たちの仲間が、\n実験的な装備を送信しました。\n実際に使ってみてください。!",
            "Our nerds sent the\nexperimantal outfit.\nGive it a try in action!"
        ),
        new LocalizedText(
            "Wanna keep\nthe outfit forever?\nHurry up to buy and win!",
            "Wollen Sie das Outfit für\nimmer behalten? \nBeeilen Sie sich, zu kaufen \nund zu gewinnen!",
            "Vous voulez garder\nla tenue pour toujours ?\nDépêchez-vous, achetez \net gagnez !",
            "¿Quieres mantener\nel equipo para siempre? \n¡Date prisa y compra y gana!",
            "Desideri tenerlo\nper sempre? Affrettati\nad acquistarlo e vinci!",
            "Хочешь оставить\nэкипировку навсегда? \nСпеши купить, чтобы победить!",
            string.Empty,
            "이 의상을 영원히 갖고\n싶으시다고요? \n어서 사 입고 게임에서 이기세요!",
            "この装備をずっと使い\n続けたいでしょうか。\n急いで購入し、勝利しましょう。",
            "Wanna keep\nthe outfit forever?\nHurry up to buy and win!"
        ),
        new LocalizedText("Loading...", "Wird geladen...", "Chargement...", "Cargando...", "Caricamento...", "Загрузка...", "載入中...", "로드 중...", "ロード中...", "加载中..."),
        new LocalizedText("Cancel", "Cancel", "Cancel", "Cancel", "Cancel", "Отмена", "Cancel", "Cancel", "Cancel", "Cancel"),
        new LocalizedText("Insufficient medals!", "Nicht ausreichend Medaillen!", "Médailles insuffisantes !", "¡Medallas insuficientes!", "Medaglie insufficienti!", "Недостаточно медалей!", " ", "메달 부족!", "メダルが足りない!", "金牌不够！"),
        new LocalizedText("You need medals. Do you want to buy 5 for $0.99?", "Du brauchst Medaillen. Möchtest du 5 für $0.99 kaufen?", "Vous avez besoin de médailles. Voulez-vous en acheter 5 pour 0,99 $ ?", "Necesitas medallas. ¿Quieres comprar 5 por 0,99 $?", "Ti servono medaglie. Vuoi comprarne 5 per $0.99?", "Вам необходимы медали. Купить 5 за $0.99?", " ", "메달이 필요합니다. 5개를 $0.99에 사시겠습니까?", "メダルが必要だ。5個 $0.99で買う?", "你需要金牌。是否要用 0.99$ 购买 5 个？"),
        new LocalizedText("Hot deals!", "Top-Angebote!", "Offres spéciales !", "¡Grandes ofertas!", "Ottime occasioni!", "Спецпредложение!", " ", "최상의 거래 조건!", "耳寄り情報!", "火爆特惠！"),
        new LocalizedText("Upgrade \nLevel 2", "Level 2 \nupgraden", "Niveau de mise \nà jour 2", "Actualizar \nal nivel 2", "Aggiornamento \nLivello 2", "Улучшение \n2 уровня", " ", "업그레이드 \n레벨 2", "アップグレー\nドレベル 2", "升级级别 2"),
        new LocalizedText("Upgrade \nLevel 3", "Level 3 \nupgraden", "Niveau de mise \nà jour 3", "Actualizar \nal nivel 3", "Aggiornamento \nLivello 3", "Улучшение \n3 уровня", " ", "업그레이드 \n레벨 3", "アップグレー\nドレベル 3", "升级级别 3"),
        new LocalizedText("First-Aid \n11 items", "Erste Hilfe \n11 von Elementen", "Premiers soins \n11 d'articles", "Primeros auxilios \n11 elementos", "Kit medico \n11 di oggetti", "Первая помощь \n11 штук", " ", "응급 처치 아이템 11", "応急手当 \nアイテム 11", "急救 \n11 个道具"),
        new LocalizedText("Untouchable \n15 items", "Unberührbarkeit \n15 von Elementen", "Intouchable \n15 d'articles", "Intocable \n15 elementos", "Intoccabile \n15 di oggetti", "Неприкасаемый \n15 штук", " ", "무적 아이템 15", "アンタッチャブル \nアイテム 15", "不可触及 \n15 个道具"),
        new LocalizedText("Airstrike \n9 items", "Bombardierung \n9 von Elementen", "Attaque aérienne \n9 d'articles", "Ataque aéreo \n9 elementos", "Attacco aereo \n9 di oggetti", "Воздушный удар \n9 штук", " ", "공습 처치 \n아이템 9", "空襲 \nアイテム 9", "空袭 \n9 个道具"),
        new LocalizedText("10 500 coins", "10 500 münzen", "10 500 pièces", "10 500 monedas", "10 500 monete", "10 500 монет", " ", "10 500 동전", "10 500 コインを", "10 500 金币"),
        new LocalizedText("28 000 coins", "28 000 münzen", "28 000 pièces", "28 000 monedas", "28 000 monete", "28 000 монет", " ", "28 000 동전", "28 000 コインを", "28 000 金币"),
        new LocalizedText("62 500 coins", "62 500 münzen", "62 500 pièces", "62 500 monedas", "62 500 monete", "62 500 монет", " ", "62 500 동전", "62 500 コインを", "62 500 金币"),
        new LocalizedText("Available from the mission #", "Verfügbar von Mission #", "Disponible pour la mission #", "Disponible desde la misión #", "Disponibile dalla missione #", "Доступен с миссии #", " ", "미션 # 로부터 사용가능", "ミッション # より入手可能", "任务 # 起可用"),
        new LocalizedText("You got " + 100.ToString() + " coins!", "Du hast " + 100.ToString() + " Münzen erhalten!", "Vous avez " + 100.ToString() + " pièces !", "¡Obtuviste " + 100.ToString() + " monedas!", "Hai vinto " + 100.ToString() + " monete!", "Вы получили " + 100.ToString() + " монет!", " ", "" + 100.ToString() + "개의 코인을 받으셨습니다!", "" + 100.ToString() + "コインをゲット!", "你获得了" + 100.ToString() + "钱币!")

    };

    /// <summary>
    /// Resolves text on demand and caches nothing. It reads Localization.language on every call, so
    /// after the language changes, the next call returns the new translation without any rebuild.
    /// Both casts assume the enums keep the default int numbering that matches the table. A TEXT_ID
    /// whose value is negative or not below values.Length makes the outer array index throw
    /// IndexOutOfRangeException, because there is no range check or fallback.
    /// </summary>
    public static string GetValue(TEXT_ID textId)
    {
        // The outer index picks the row and the inner index picks the language within it. For
        // example, with an id value of 0 and a language value of 5, the first row is chosen and
        // its sixth argument, "russian", is returned. That row therefore yields the language key
        // itself. Strings come back exactly as stored, with embedded line breaks and spacing, so
        // any layout or text substitution is left to the caller. The last row's number text was
        // built into the string once at initialization and does not change between calls.
        return values[(int)textId].values[(int)Localization.language];
    }
}
