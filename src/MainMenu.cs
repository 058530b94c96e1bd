/*
 * Drives the main menu: it routes buttons to level select, shop, achievements and exit, and keeps
 * the shop badge and social login button in step with coin changes and server connection state. It
 * also redeems promo codes through an Android text prompt and a web request. Awake runs Start once
 * per process through a static flag and hooks the prompt events, and OnDestroy removes those along
 * with the coin and server hooks. Buttons whose inspector click target is OpenInfo are hidden from
 * both Awake and Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using APvDZ;

public class MainMenu : BaseMenu {
	public BaseMenu loadingMenu;
	public LevelSelectMenu levelSelectMenu;
	public Toggle toggleSoundButton;
	public BaseMenu infoMenu;
	public AchievementsMenu achievementsMenu;
	public ShopMenu shopMenu;
	public ExitMenu exitMenu;
	public GameObject exitButton;
	public Text shopCount;
	public WaitMenu waitMenu;
	public RawImage avatar;
	public ButtonOnlyLeft fbButton;
	public GameObject [] socialIcons;


	/// <summary>
	/// Awake calls this once per process through StartOnce, and Unity calls it again, so each hook is
	/// taken off before it is added.
	/// </summary>
	public void Start() {
		UnityEngine.MonoBehaviour.print("-------MainMenu::Start--------------");
		toggleSoundButton.isOn = SoundMusic.isOnSound;

		OnChangeCoins(Upgrade.GetCoins());
		Upgrade.onChangeCoins -= OnChangeCoins;
		Upgrade.onChangeCoins += OnChangeCoins;

		Singleton<RequestsServer>.Instance.onChangeState -= OnFBChangeState;
		Singleton<RequestsServer>.Instance.onChangeState += OnFBChangeState;
		OnFBChangeState(Singleton<RequestsServer>.Instance.state);
        
		//! удаляем иконки и включаем нужную платформу
        socialIcons[0].SetActive(false);
        // One of the three social icons stays visible: index 1 on the NVDA platform, index 2 on
        // every other platform.
        if (APvDZ_Platform.current == PLATFORM.NVDA)
        {
            socialIcons[2].SetActive(false);
        }
        else
        {
            socialIcons[1].SetActive(false);
        }
        hidButton();
	}

    private void hidButton() {
        UnityEngine.MonoBehaviour.print("-------------------");
        // Walks the active Transforms under the object named Canvas and deactivates any button
        // wired in the inspector to OpenInfo; listeners added from code are not counted.
        Transform[] ts = (GameObject.Find("Canvas").transform).GetComponentsInChildren<Transform>();
        for (int i = 0; i < ts.Length; i++) {
            if (ts[i].GetComponent<Button>())
            {
                Button btn = ts[i].GetComponent<Button>();
                if (btn.onClick.GetPersistentEventCount() > 0)
                {
                    for (int j = 0; j < btn.onClick.GetPersistentEventCount(); j++)
                    {
                        UnityEngine.MonoBehaviour.print("------" + btn.onClick.GetPersistentMethodName(j));
                        if (btn.onClick.GetPersistentMethodName(j) == "OpenInfo")
                        {
                            UnityEngine.MonoBehaviour.print("jjjj:" + j);
                            UnityEngine.MonoBehaviour.print("hide btn--" + btn.onClick.GetPersistentMethodName(j));
                            btn.gameObject.SetActive(false);
                        }
                    }

                }
            }
            
        }
    }
    public void Update() {
        base.Update();
    }

    public void exit() {
        // Acts only on the frame Escape goes down. On Android it calls the static exitGame method
        // of the player activity class through JNI.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            print("exit");
            if (Application.platform == RuntimePlatform.Android) {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
                jc.CallStatic("exitGame", new object[0]);
            }
        }
    }

    public void Play() {

        // On first launch, with no was_intro flag and no points on location 0 level 0, scene
        // 02_back_3 loads with location and level set to -1. Otherwise an ad is shown and level
        // select opens with this menu as its back menu.
        if (PlayerPrefs.GetInt("was_intro", 0) != 1 && APvDZ_Progress.GetLevelPoints(0, 0) <= 0) {
            GameLogic.SetLevelLocationNumber(-1, -1);
            loadingMenu.Open();
            Application.LoadLevelAsync("02_back_3");
        } else {
            PAI_ADV.ShowAdv(PAI_ADV.Adv_Type.LEVEL_SELECT);
            levelSelectMenu.OpenWithBack(this);	
        }
    }

    public void ToggleSound(bool value) {
        if (value != SoundMusic.isOnSound) {
            SoundMusic.isOnSound = value;
        }
    }

    public void OpenInfo() {
    }

    public void OpenSocial() {
        achievementsMenu.OpenWithBack(this);
    }

    public void OpenShop() {

        shopMenu.OpenWithBack(this);
	}

    //退出游戏
    public void ExitPrompt() {
        print("exit");
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayerActivity");
            jc.CallStatic("exitGame", new object[0]);
        }
    }

	/// <summary>
	/// Does not call the base handler, so the back button only logs here and never leaves the main
	/// menu.
	/// </summary>
	public override void ClickBackButton() {
		print("ClickBackButton--");
	}

	public void OnDestroy() {
		Upgrade.onChangeCoins -= OnChangeCoins;
		// The prompt handlers are added in Awake, so they are removed here to stop events from
		// reaching a destroyed menu.
		EtceteraAndroidManager.promptFinishedWithTextEvent -= PromptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent -= PromptCancelledEvent;

		// The server singleton may already be gone during teardown, hence the null check before
		// unhooking.
		if (Singleton<RequestsServer>.Instance != null) {
			Singleton<RequestsServer>.Instance.onChangeState -= OnFBChangeState;
		}
	}

	protected void OnChangeCoins(int value) {
		// The badge counts the specials and plants that the given coin amount makes available in
		// the shop; at zero its parent is hidden.
		int count = Upgrade.GetShopEnabledSpecCount(value) + Upgrade.GetShopEnabledPlantCount(value);
		shopCount.transform.parent.gameObject.SetActive(count > 0);
		shopCount.text = count.ToString();
	}
   
	//在线方式输入密码
	public void EnterPromoCode() {
		// The wait dialog stays up until ReedemError closes it; cancelling the prompt takes the
		// same path with an empty code.
		waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_WAIT), LocalizedTexts.GetValue(TEXT_ID.PROC_REQUEST), true, false, false, this);
		EtceteraAndroid.showAlertPrompt("Outgiving of goodies.", "Enter the password!", "Look for the passwords in social networks.", string.Empty, "OK", "Cancel");
	}

	private void PromptFinishedWithTextEvent(string code) {

		if (string.IsNullOrEmpty(code)) {
			ReedemError("Didn't you forget to enter something?");

		} else {
			// The profile lookup only decides whether the user id is added; on error the request
			// carries just the code and device id.
			Facebook.instance.getMe((string error, FacebookMeResult me) => {
				WWW www = new WWW("https://api.promo-service.example/promo/pm_use.php?code=" + WWW.EscapeURL(code) + "&uid=" + WWW.EscapeURL(PAI_ADV.getDeviceID()) + (string.IsNullOrEmpty(error) ? "&fbid=" + WWW.EscapeURL(me.id) : string.Empty));
				waitMenu.StartCoroutine(WaitForRequest(www, (WWW w) => {

					if (string.IsNullOrEmpty(w.error)) {
						var dictionary = Json.decode(w.text) as Dictionary<string, object>;

						if (dictionary != null && dictionary.ContainsKey("status")) {
							// JSON numbers decode as long, so the status is unboxed to long before
							// narrowing. Status 0 carries coins as a string, and any other status
							// shows the server's message.
							int status = (int)(long)dictionary["status"];
							switch (status) {
								case 0:
									{
										int coins = int.Parse(dictionary["coins"] as string);
										Upgrade.AddCoins(coins);
										string answer = " Bingo! Now you're " + coins + " coins richer!";
										if (dictionary.ContainsKey("message") && !string.IsNullOrEmpty(dictionary["message"] as string)) {
											answer += "\n" + (dictionary["message"] as string);
										}

										ReedemError(answer);
										break;
									}
								default:
									{
										ReedemError(dictionary["message"] as string);
										break;
									}
							}

						} else {
							ReedemError("There has occurred a little error on the server!");
						}

					} else {
						ReedemError("Something went wrong.\nPlease make sure you're connected to the internet and try again.");
					}

				}));
			});
		}
	}

	/// <summary>
	/// Yields the WWW object until the request completes, then hands it to the callback; it runs as
	/// a coroutine on the wait menu's object.
	/// </summary>
	IEnumerator WaitForRequest(WWW www, Action<WWW> callback) {
		yield return www;
		callback(www);
	}

	/// <summary>
	/// Used for every outcome, success included: it shows an alert whose button closes the wait
	/// dialog.
	/// </summary>
	private void ReedemError(string error) {
		Debug.Log(AMAlerts.Show("Outgiving of goodies.", error, new[] { string.Empty, "OK" }, (button) => {
			waitMenu.SetActive(false);
		}));
	}

	private void PromptCancelledEvent() {
		PromptFinishedWithTextEvent(string.Empty);
	}

    /// <summary>
    /// Static, so it survives reloading this scene and keeps StartOnce to its one Start call.
    /// </summary>
    private static bool hasStarted = false;
    //修改字体
    private void changetext1()
    {
        // Replaces the fallback font names on each active Text under Canvas and logs its details.
        // Font is a shared asset, so the new list applies to every Text using it.
        Transform[] ts = (GameObject.Find("Canvas").transform).GetComponentsInChildren<Transform>();
        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].GetComponent<Text>())
            {
                print("------------");
                print(ts[i].name);
                print(ts[i].GetComponent<Text>().text);
                print(ts[i].GetComponent<Text>().font);
                for (int j = 0; j < ts[i].GetComponent<Text>().font.fontNames.Length; j++)
                {
                    print("========="+ts[i].GetComponent<Text>().font.fontNames[j]);
                }
                string[] fonts = { "Liberation Sans", "Arial", "Magical Mystery Tour", "Kabel", "Droid Sans Fallback" };
                ts[i].GetComponent<Text>().font.fontNames = fonts;

                if (ts[i].GetComponent<Text>().text == "Loading")
                {
                    print("========="+ts[i].GetComponent<Text>().transform.position);
                }
            }
        }
    }

    public override void Awake()
    {
        // StartOnce runs before base.Awake and before the prompt events are hooked.
        UnityEngine.MonoBehaviour.print("-------MainMenu::Awake--------------");
        StartOnce();
        base.Awake();
        exitButton.SetActive(true);
        EtceteraAndroidManager.promptFinishedWithTextEvent += PromptFinishedWithTextEvent;
        EtceteraAndroidManager.promptCancelledEvent += PromptCancelledEvent;
        hidButton();
    }
     private void StartOnce() {
        if (!hasStarted) {
            UnityEngine.MonoBehaviour.print("=====add--,mainmenu======");
            Start();
            hasStarted = true;
        } else {
            //do nothing
        }

    }
     private void OnFBChangeState(RequestsServer.STATE state) {
         // Shows the avatar only when online, and disables the login button only while connecting,
         // so it cannot be pressed again mid-connection.
         Debug.Log("OnFBChangeState " + state);

         switch (state) {
             case RequestsServer.STATE.ONLINE: {
                     avatar.gameObject.SetActive(true);
                     avatar.texture = Singleton<RequestsServer>.Instance.GetPlayerAvatar();
                     fbButton.interactable = true;
                     break;
                 }
             case RequestsServer.STATE.CONNECTING: {
                     avatar.gameObject.SetActive(false);
                     fbButton.interactable = false;
                     break;
                 }
             case RequestsServer.STATE.OFFLINE: {
                     avatar.gameObject.SetActive(false);
                     fbButton.interactable = true;
                     break;
                 }
         }
     }

     public void FacebookLoginLogout() {
         // When offline with no network, shows a failure message over the top popup or menu
         // instead of toggling; otherwise the server's Toggle is called.
         if (Singleton<RequestsServer>.Instance.state == RequestsServer.STATE.OFFLINE && Application.internetReachability == NetworkReachability.NotReachable) {
             MenuController.GetMenu<ShopMenu>().waitMenu.Show(LocalizedTexts.GetValue(TEXT_ID.PROC_FAIL), LocalizedTexts.GetValue(TEXT_ID.FB_NO_INTERNET_MASSAGE), false, true, false, BaseMenu.activePopupMenu != null ? BaseMenu.activePopupMenu : BaseMenu.activeMenu, (bool result) => { });
         } else {
             Singleton<RequestsServer>.Instance.Toggle();
         }
     }
}
