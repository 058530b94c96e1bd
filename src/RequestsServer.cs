/*
 * Keeps the player's Facebook identity and friend list, syncs local level scores with a remote
 * server, and runs social posting, like and follow checks, analytics sessions and local
 * notifications. Start begins analytics and calls Login. A successful /me request adds the player
 * as the first entry of _userDatas, then CheckPermissions loads friends, posts local scores
 * through GetScores and fills each friend's score grid from the reply. The player lookups
 * (GetPlayerAvatar, GetPlaces, GetScores, invites) rely on enumeration returning the first added
 * entry first. Pending social actions are kept in single callback fields, so only one of each kind
 * runs at a time; they are finished by their flow or failed by Logout.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public class RequestsServer : Singleton<RequestsServer>
{
	#region Request Data

	/// <summary>
	/// JSON body for a score sync: fbid is the player, friends are the ids whose scores are wanted,
	/// and scores maps "LL-NN" keys to the player's points.
	/// </summary>
	class RequestData
	{
		public long fbid;
		public List<long> friends;
		public Dictionary<string, int> scores;
	}

	class RequestInviteData
	{
		public long fbid;
		public List<long> invites;
	}

	/// <summary>
	/// One entry per Facebook user. scores is a 3x30 grid indexed [location, level] and stays null
	/// until a server reply fills it. avatar starts as a copy of defaultAvatar and is overwritten
	/// when the picture download completes.
	/// </summary>
	public class UserData
	{
		public string name;
		public int[,] scores;
		public Texture2D avatar;
	}
	#endregion

	#region Score Item

	/// <summary>
	/// One leaderboard row. In GetScores, place is the 1-based rank; in GetPlaces it is the flat
	/// index (0 to 89) of the highest level with points.
	/// </summary>
	public class ScoreItem
	{
		public int place;
		public string name;
		public int score;
		public Texture avatar;
	}

	#endregion

	#region Game State

	public enum STATE
	{
		ONLINE,
		CONNECTING,
		OFFLINE
	}
	#endregion

	#region Event

	/// <summary>
	/// Raised when state changes, and also after each parsed server reply and each friend-list
	/// load, so handlers can be called repeatedly with the same state.
	/// </summary>
	public Action<STATE> onChangeState;

	#endregion

	#region Logic

	/// <summary>
	/// Allows only one score sync in flight; the request callback clears it whether or not the
	/// request failed.
	/// </summary>
	bool _isGetting;
	string url = "http://api.bratalin.org/pvz.php";

	/// <summary>
	/// StartSession also cancels notifications scheduled by an earlier pause or quit. Login runs
	/// with checkState true, so it does nothing unless the state is OFFLINE.
	/// </summary>
	public void Start()
	{
		StartSession();
		Login();
	}

    /// <summary>
    /// Collects every positive local score over 3 locations and 30 levels; location 1, level 7
    /// gives the key "01-07". The whole request goes as one "cmd" field of JSON, and the reply is
    /// parsed only when there is no transport error. A call made while a sync is pending is
    /// dropped.
    /// </summary>
    void GetScores(long meId, List<long> friendIds)
    {
		if (_isGetting) return;
		_isGetting = true;

		Dictionary<string, int> scores = new Dictionary<string, int>();
		for (int location = 0; location < 3; location++)
		{
			for (int level = 0; level < 30; level++)
			{
				int points = APvDZ_Progress.GetLevelPoints(location, level);
				if (points > 0)
				{
					// Each location/level pair is visited once, so Add never meets a duplicate
					// key.
					scores.Add(location.ToString("00") + "-" + level.ToString("00"), points);
				}
			}
		}

		RequestData request = new RequestData()
		{
			fbid = meId,
			friends = friendIds,
			scores = scores
		};

        WWWForm form = new WWWForm();
		string json = Json.encode(request);
        form.AddField("cmd", json, Encoding.UTF8);
    
        WWW www = new WWW(url, form);
        // The flag is cleared even on error so a later sync can retry.
        StartCoroutine(WaitForRequest(www, (WWW w) =>
        {
            if (string.IsNullOrEmpty(w.error))
            {
				ParseResponse(w.text);
            }
			_isGetting = false;
        }));
    }

    /// <summary>
    /// Sends the invited ids under the player's id. The reply goes through ParseResponse, where an
    /// "invited" count restores lives.
    /// </summary>
    void InviteFriends(long meId, List<long> friends)
    {
        RequestInviteData request = new RequestInviteData()
        {
            fbid = meId,
            invites = friends
        };

        WWWForm form = new WWWForm();
        string json = Json.encode(request);
        form.AddField("cmd", json, Encoding.UTF8);

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www, (WWW w) =>
        {
            if (string.IsNullOrEmpty(w.error))
            {
                ParseResponse(w.text);
            }
        }));
    }

    /// <summary>
    /// Yielding the WWW suspends the coroutine until the download finishes; the callback then runs
    /// whatever the outcome, so every caller checks w.error itself.
    /// </summary>
    IEnumerator WaitForRequest(WWW www, Action<WWW> callback)
    {
        yield return www;
		callback(www);
    }

    /// <summary>
    /// Expects an object with an optional "friends" map (id string to score map) and an optional
    /// "invited" integer. Friend ids not already in _userDatas are ignored. CallCallback runs at
    /// the end even when decoding yields no object.
    /// </summary>
    void ParseResponse(string data)
    {
		var response = Json.decode(data) as Dictionary<string, object>;
        if (response != null)
        {
            if (response.ContainsKey("friends"))
            {
                var friendScores = response["friends"] as Dictionary<string, object>;
                if (friendScores != null)
                {
                    foreach (var friend in friendScores)
                    {
						// A key that is not numeric throws here, which ends parsing of the
						// remaining entries and skips CallCallback.
						long fid = long.Parse(friend.Key);
						var scores = ParseScores(friend.Value as Dictionary<string, object>);
						if (scores != null && _userDatas.ContainsKey(fid))
						{
							_userDatas[fid].scores = scores;
						}
                    }
                }
            }
            if (response.ContainsKey("invited"))
            {
                // The value must arrive boxed as a long; any other boxed type throws on the unbox.
                int count = (int)(long)response["invited"];
				Upgrade.UnSpendLife(count, false);
            }
        }
		CallCallback();
    }

	/// <summary>
	/// Always returns a full 3x30 grid, with zero where no entry exists. Keys that do not split
	/// into two integers, values that are not long, and indices outside the grid are skipped. For
	/// example, "02-15":1200 sets [2,15]=1200, while "03-00" is dropped because location 3 is out
	/// of range.
	/// </summary>
	int[,] ParseScores(Dictionary<string, object> scoresDictionary)
	{
		int[,] scores = new int[3, 30];
		if (scoresDictionary != null)
		{
			foreach (var item in scoresDictionary)
			{
				var parts = item.Key.Split('-');

				if (parts.Length != 2)
				{
					continue;
				}

				int location, level;
				if (int.TryParse(parts[0], out location) && int.TryParse(parts[1], out level) && item.Value is long
					&& location >= 0 && location < scores.GetLength(0)
					&& level >= 0 && level < scores.GetLength(1))
				{
					scores[location, level] = (int)(long)item.Value;
				}
			}
		}

		return scores;
	}

	/// <summary>
	/// Skips the first entry (the player). For each friend it scans flat indices 89 down to 0,
	/// mapping i to [i/30, i%30] (47 maps to location 1, level 17), and records the first positive
	/// one. Friends with a null grid or no points are left out. The result keeps dictionary order
	/// and is not sorted.
	/// </summary>
	public ScoreItem[] GetPlaces()
	{
		int count = 0;
		List<ScoreItem> items = new List<ScoreItem>();
		foreach (KeyValuePair<long, UserData> pair in _userDatas)
		{
			UserData user = pair.Value;
			if (count++ == 0)
			{
				continue;
			}

			for (int i = 89; i >= 0; i--)
			{
				if (user.scores != null && user.scores[i / 30, i % 30] > 0)
				{
					items.Add(new ScoreItem()
					{
						place = i,
						name = user.name,
						avatar = user.avatar
					});
					break;
				}
			}
		}

		return items.ToArray();
	}

	/// <summary>
	/// Leaderboard for one level. The player's points come from local progress and friends' points
	/// from their grids. locationNumber must be below 3 and levelNumber 0 to 29 for the lookup. A
	/// negative location yields an empty list, so all five result slots are null.
	/// </summary>
	public ScoreItem[] GetScores(int locationNumber, int levelNumber)
	{
		List<ScoreItem> items = new List<ScoreItem>();

		if (locationNumber >= 0)
		{
			int count = 0;
			foreach (KeyValuePair<long, UserData> pair in _userDatas)
			{
				UserData user = pair.Value;

				// Post-increment: the first entry sees count 0 and reads local progress. After the
				// increment, count == 1 on the next line marks the player's row, which is kept
				// even with 0 points.
				int points = count++ != 0 ? (user.scores == null ? 0 : user.scores[locationNumber, levelNumber]) : APvDZ_Progress.GetLevelPoints(locationNumber, levelNumber);
				if (points > 0 || count == 1)
				{
					items.Add(new ScoreItem()
					{
						name = user.name,
						score = points,
						avatar = user.avatar
					});
				}
			}
		}

		// OrderByDescending is stable, so tied scores keep dictionary order.
		items = items.OrderByDescending(x => x.score).ToList();
		for (int i = 0; i < items.Count; i++)
		{
			items[i].place = i + 1;
		}
		// The player's row is found by reference equality of avatars. With an empty dictionary
		// GetPlayerAvatar returns defaultAvatar, no row matches, and index stays -1.
		int index = -1;
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].avatar == GetPlayerAvatar())
			{
				index = i;
				break;
			}
		}
		// When the player is below the fourth row, rows from index 2 are removed so the player
		// lands at index 3. For index 7, dif is 4 and RemoveRange(2,4) drops rows 2 to 5, moving
		// the player to 3. The assigned places are kept, so the shown ranks skip.
		int dif = index - 3;
		if (index > 0 && dif > 0)
		{
			items.RemoveRange(2, dif);
		}

		// Five slots, but at most the first four are filled; the rest stay null, and callers must
		// handle null rows.
		ScoreItem[] result = new ScoreItem[5];
		for (int i = 0; i < 4 && i < items.Count; i++)
		{
		   result[i] = items[i];
		}

		return result;
	}

    /// <summary>
    /// Posts the purchase's original JSON and signature to the validation URL. The callback gets
    /// true only when there is no error and the body is exactly "SUCCESS". obj must be a
    /// GooglePurchase, or the cast throws. The method is static, so it borrows the singleton
    /// instance to run the coroutine.
    /// </summary>
    public static void ValidatePurchase(object obj, Action<bool> callback)
    {
		GooglePurchase info = (GooglePurchase)obj;
        WWWForm form = new WWWForm();
        form.AddField("sd", info.originalJson);
        form.AddField("s", info.signature);

        WWW www = new WWW(APvDZ_Platform.validateURL, form);
        Singleton<RequestsServer>.Instance.StartCoroutine(Singleton<RequestsServer>.Instance.WaitForRequest(www, (WWW w) =>
        {
            if (string.IsNullOrEmpty(w.error))
            {
				callback(w.text == "SUCCESS");
            }
            else
            {
                callback(false);
            }
        }));
    }
    #endregion

    #region Notifications

    /// <summary>
    /// Id of the scheduled lives notification, kept in PlayerPrefs so a later launch can cancel it.
    /// Null means none is scheduled, and setting null deletes the key.
    /// </summary>
    int? _notifyLifeId
    {
        get
        {
            if (PlayerPrefs.HasKey("LifeNotifyId"))
            {
                return PlayerPrefs.GetInt("LifeNotifyId");
            }

            return null;
        }
        set
        {
            if (value != null)
            {
                PlayerPrefs.SetInt("LifeNotifyId", value.Value);
            }
            else
            {
                PlayerPrefs.DeleteKey("LifeNotifyId");
            }
        }
    }

    /// <summary>
    /// Scheduled reminder ids, stored as one '|'-joined string: {5,9,12} becomes "5|9|12". A null
    /// or empty array deletes the key, so the getter then returns null. Each read parses the string
    /// again.
    /// </summary>
    int[] _notifyId
    {
        get
        {
            if (!PlayerPrefs.HasKey("NotifyId"))
            {
                return null;
            }
            string[] parts = PlayerPrefs.GetString("NotifyId", string.Empty).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            int[] ids = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                ids[i] = int.Parse(parts[i]);
            }
            return ids;
        }
        set
        {
            if (value != null && value.Length > 0)
            {
                string s = string.Empty;
                for (int i = 0; i < value.Length; i++)
                {
                    if (i > 0)
                    {
                        s += "|";
                    }
                    s += value[i].ToString();
                }
                PlayerPrefs.SetString("NotifyId", s);
            }
            else
            {
                PlayerPrefs.DeleteKey("NotifyId");
            }
        }
    }

    #endregion

    #region MonoBehaviour

    /// <summary>
    /// Each analytics service is started only when its key or account id is set.
    /// </summary>
    public void StartSession()
    {
        if (!string.IsNullOrEmpty(APvDZ_Platform.google_accountid))
        {
            GoogleAnalytics.StartSession();
        }
        if (!string.IsNullOrEmpty(APvDZ_Platform.flurry_key))
        {
            FlurryBinding.StartSession(APvDZ_Platform.flurry_key);
        }
        RemoveNotifications();
    }

    /// <summary>
    /// Pause mirrors OnApplicationQuit: it stops sessions and schedules notifications. Resume
    /// mirrors StartSession.
    /// </summary>
    public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
            if (!string.IsNullOrEmpty(APvDZ_Platform.google_accountid))
            {
                GoogleAnalytics.StopSession();
            }
            if (!string.IsNullOrEmpty(APvDZ_Platform.flurry_key))
            {
                FlurryBinding.EndSession();
            }

            AddNotifications();
        }
		else
		{
            if (!string.IsNullOrEmpty(APvDZ_Platform.google_accountid))
            {
                GoogleAnalytics.StartSession();
            }
            if (!string.IsNullOrEmpty(APvDZ_Platform.flurry_key))
            {
                FlurryBinding.StartSession(APvDZ_Platform.flurry_key);
            }
            RemoveNotifications();
        }
	}

    public void OnApplicationQuit()
    {
        if (!string.IsNullOrEmpty(APvDZ_Platform.google_accountid))
        {
            GoogleAnalytics.StopSession();
        }
        if (!string.IsNullOrEmpty(APvDZ_Platform.flurry_key))
        {
            FlurryBinding.EndSession();
        }

        AddNotifications();
    }

    /// <summary>
    /// The lives notification is scheduled only while lives are below the maximum and none is
    /// already stored. Its delay is the number of seconds until Upgrade.maxLifesTime.
    /// </summary>
    void AddNotifications()
    {
        Debug.Log("AddNotifications");

        if (Upgrade.GetLifes() < CONST.MAX_LIFE_COUNT)
        {
            if (_notifyLifeId == null)
            {
                // Random.value * 3, truncated, picks one of the localized texts starting at index
                // 98, in the current language.
                string msg = LocalizedTexts.values[98 + (int)(UnityEngine.Random.value * 3)].values[(int)Localization_APvDZ.language];
                _notifyLifeId = EtceteraAndroid.scheduleNotification((long)((Upgrade.maxLifesTime - DateTime.UtcNow).TotalSeconds), "Zombie Harvest", msg, msg, string.Empty);
            }
        }

        // Reminders are scheduled only when no earlier set is stored. Each fires
        // NOTIFICATION_PERIOD[i] days from now; a period of 1 gives about 86400 seconds.
        if (_notifyId == null)
        {
            int[] ids = new int[CONST.NOTIFICATION_PERIOD.Length];
            for (int i = 0; i < CONST.NOTIFICATION_PERIOD.Length; i++)
            {
                string s = LocalizedTexts.values[39 + (int)(UnityEngine.Random.value * 3)].values[(int)Localization_APvDZ.language];
                ids[i] = EtceteraAndroid.scheduleNotification((long)((DateTime.UtcNow.AddDays(CONST.NOTIFICATION_PERIOD[i]) - DateTime.UtcNow).TotalSeconds), "Zombie Harvest", s, s, string.Empty);
            }
            _notifyId = ids;
        }
    }

    /// <summary>
    /// Cancels each stored id and clears the stored values so the next AddNotifications schedules
    /// afresh, then cancels everything else still pending as well.
    /// </summary>
    void RemoveNotifications()
    {
        Debug.Log("RemoveNotifications");
        if (_notifyLifeId != null)
        {
            EtceteraAndroid.cancelNotification(_notifyLifeId.Value);
            _notifyLifeId = null;
        }
        if (_notifyId != null)
        {
            for (int i = 0; i < _notifyId.Length; i++)
            {
                EtceteraAndroid.cancelNotification(_notifyId[i]);
            }

            _notifyId = null;
        }

        EtceteraAndroid.cancelAllNotifications();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set in Init from the "Avatar" resource. Users get Instantiate copies, so downloads and
    /// Logout's Destroy act on the copies and leave this texture alone.
    /// </summary>
    public Texture2D defaultAvatar;

    /// <summary>
    /// Holds the player first and friends after. Logout swaps in a new empty dictionary.
    /// </summary>
    Dictionary<long, UserData> _userDatas = new Dictionary<long, UserData>();

    STATE _state = STATE.OFFLINE;

    public Dictionary<long, UserData> userDatas
	{
		get { return _userDatas; }
	}

	/// <summary>
	/// Returns the first entry's avatar, or defaultAvatar when the dictionary is empty. GetScores
	/// compares against this reference to find the player's row.
	/// </summary>
	public Texture2D GetPlayerAvatar()
	{
		if (_userDatas.Count > 0)
		{
			using (var item = _userDatas.GetEnumerator())
			{
				item.MoveNext();
				return item.Current.Value.avatar;
			}
		}
		return defaultAvatar;
	}

	/// <summary>
	/// The setter raises onChangeState only on a real change.
	/// </summary>
	public STATE state
	{
		get { return _state; }
		private set
		{
			if (_state != value)
			{
				_state = value;
				CallCallback();
			}
		}
	}

    #endregion

    #region Helpers

    void CallCallback()
	{
		if (onChangeState != null)
		{
			onChangeState(_state);
		}
	}

	/// <summary>
	/// Reports true when the request to the public Graph picture endpoint completes without error.
	/// </summary>
	public void CheckInternet(Action<bool> callback)
	{
		StartCoroutine(WaitForRequest(new WWW("http://graph.facebook.com/facebook/picture?redirect=false"), (w) =>
			{
				callback(string.IsNullOrEmpty(w.error));
			}));
	}
    #endregion

    #region FaceBook

    /// <summary>
    /// Subscribes the handlers only when an app id is configured. Cleanup unsubscribes under the
    /// same check, so both must see the same fbAppId.
    /// </summary>
    public override void Init()
	{
        defaultAvatar = Resources.Load<Texture2D>("Avatar");
        if (!string.IsNullOrEmpty(APvDZ_Platform.fbAppId))
        {
            FacebookAndroid.init(true);
            FacebookManager.sessionOpenedEvent += OnLoginSuccess;
            FacebookManager.loginFailedEvent += OnLoginFailed;
            FacebookManager.reauthorizationSucceededEvent += OnReauthorizationSuccess;
            FacebookManager.reauthorizationFailedEvent += OnReauthorizationFailed;
            FacebookManager.dialogCompletedWithUrlEvent += OnDialogCompletedWithUrlEvent;
            FacebookManager.dialogFailedEvent += OnDialogFailedEvent;
            Facebook.instance.useSessionBabysitter = false;
        }
    }

    public override void Cleanup()
	{
        if (!string.IsNullOrEmpty(APvDZ_Platform.fbAppId))
        {
            FacebookManager.sessionOpenedEvent -= OnLoginSuccess;
            FacebookManager.loginFailedEvent -= OnLoginFailed;
            FacebookManager.reauthorizationSucceededEvent -= OnReauthorizationSuccess;
            FacebookManager.reauthorizationFailedEvent -= OnReauthorizationFailed;
            FacebookManager.dialogCompletedWithUrlEvent -= OnDialogCompletedWithUrlEvent;
            FacebookManager.dialogFailedEvent -= OnDialogFailedEvent;
        }
	}

	/// <summary>
	/// checkState false lets this run while CONNECTING. force false means a failing /me request
	/// logs out instead of opening login again.
	/// </summary>
	void OnLoginSuccess()
	{
		Login(false, false);
	}

	void OnLoginFailed(P31Error error)
	{
		Logout();
	}

	/// <summary>
	/// Passes false so missing permissions lead to Logout rather than another reauthorization
	/// request.
	/// </summary>
	void OnReauthorizationSuccess()
	{
		CheckPermissions(false);
	}

	void OnReauthorizationFailed(P31Error error)
	{
		Logout();
	}

	void OnDialogCompletedWithUrlEvent(string url)
	{
		string[] parts = url.Split('?');
		if (parts.Length == 2 && parts[0] == "fbconnect://success")
		{
			url = parts[1];
			string[] urlParts = url.Split('&');
			if (urlParts.Length > 0)
			{
				switch (urlParts[0].Split('=')[0])
				{
					case "request":
						{
							List<long> list = new List<long>();
							for (int i = 1; i < urlParts.Length; i++)
							{
								string[] keyValue = urlParts[i].Split('=');
								long id = long.Parse(keyValue[1]);
								list.Add(id);
							}
							if (_userDatas.Count > 0)
							{
								var item = _userDatas.GetEnumerator();
								item.MoveNext();
								InviteFriends(item.Current.Key, list);
							}
							break;
						}
				} 
			}
		}
	}

	void OnDialogFailedEvent(P31Error error)
	{
	}

	/// <summary>
	/// With checkState true, the call returns unless the state is OFFLINE. It sets CONNECTING, then
	/// requests /me. On error, force opens the native login (whose success re-enters through
	/// OnLoginSuccess); otherwise it logs out. On success it adds the player if new and continues
	/// to CheckPermissions with force true.
	/// </summary>
	public void Login(bool force = false, bool checkState = true)
	{
		if (state != STATE.OFFLINE)
		{
            if (checkState) return;
		}
		state = STATE.CONNECTING;
		Facebook.instance.graphRequest("v2.2/me?fields=id,name", (string error, object result) =>
			{
				if (!string.IsNullOrEmpty(error))
				{
                    if (!force)
                    {
                        Logout();
                    }
                    else
                    {
                        FacebookAndroid.login();
                    }
				}
				else
				{
					FacebookMeResult me = Json.decodeObject<FacebookMeResult>(result);
					UserData data = new UserData()
					{
						name = me.name,
						avatar = (Texture2D)Texture2D.Instantiate(defaultAvatar)
					};

					long id = long.Parse(me.id);
					// A repeat login finds the id present, keeps the existing name and avatar, and
					// starts no second download.
					if (!_userDatas.ContainsKey(id))
					{
						_userDatas.Add(id, data);
						// LoadImageIntoTexture replaces the contents of the user's own avatar
						// copy. It runs only if the id is still present, so a download that
						// finishes after Logout is dropped.
						StartCoroutine(WaitForRequest(new WWW("http://graph.facebook.com/" + id.ToString() + "/picture?width=120&height=120"), (w) =>
							{
								if (string.IsNullOrEmpty(w.error))
								{
									if (_userDatas.ContainsKey(id))
									{
										w.LoadImageIntoTexture(_userDatas[id].avatar);
									}
								}
							}));
					}

					CheckPermissions();
				}
				
			});
	}

	/// <summary>
	/// Destroys every avatar copy and replaces the dictionary. Pending wall-post and like callbacks
	/// get false, then OFFLINE fires onChangeState if the state changed.
	/// </summary>
	public void Logout()
	{
		FacebookAndroid.logout();
		using (var item = _userDatas.GetEnumerator())
		{
			while (item.MoveNext())
			{
				Texture2D.Destroy(item.Current.Value.avatar);
				item.Current.Value.avatar = null;
			}
		}
		_userDatas = new Dictionary<long, UserData>();

        if (_faceBookWallPostCallback != null)
        {
			_faceBookWallPostCallback(false);
			_faceBookWallPostCallback = null;
        }
        if (_faceBookLikeCallback != null)
        {
            _faceBookLikeCallback(false);
            _faceBookLikeCallback = null;
        }

        state = STATE.OFFLINE;
	}

	public void Toggle()
	{
		if (state == STATE.ONLINE)
		{
			Logout();
		}
		else
		{
			// force true makes a failed /me request open the native login dialog.
			Login(true);
		}
	}

    /// <summary>
    /// All three permissions are required. With them, it loads friends, syncs scores, goes ONLINE,
    /// and sends any deferred wall post and like check. Without them, force asks for publish
    /// permissions (success returns here with force false); otherwise it logs out.
    /// </summary>
    void CheckPermissions(bool force = true)
    {
		var list = FacebookAndroid.getSessionPermissions();
		if (list.Contains("publish_actions")
			&& list.Contains("user_friends")
			&& list.Contains("user_likes"))
		{
			Facebook.instance.graphRequest("v2.2/me/friends", (string error, object result) =>
			{
                if (string.IsNullOrEmpty(error))
                {
                    var friendsResult = Json.decodeObject<FacebookFriendsResult>(result);
                    var data = friendsResult.data;

                    List<long> ids = new List<long>();
                    foreach (var item in data)
                    {
                        UserData user = new UserData()
                        {
                            name = item.name,
							avatar = (Texture2D)Texture2D.Instantiate(defaultAvatar)
                        };
                        long id = long.Parse(item.id);
                        if (!_userDatas.ContainsKey(id))
                        {
                            _userDatas.Add(id, user);
                            StartCoroutine(WaitForRequest(new WWW("http://graph.facebook.com/" + id.ToString() + "/picture?width=120&height=120"), (w) =>
                                {
                                    if (string.IsNullOrEmpty(w.error))
                                    {
                                        if (_userDatas.ContainsKey(id))
                                        {
                                            w.LoadImageIntoTexture(_userDatas[id].avatar);
                                        }
                                    }
                                }));
                        }
                        // Ids already present are still added, so the server gets the full friend
                        // list.
                        ids.Add(id);
                    }

                    // Notifies listeners of the new friend list while the state may still be
                    // CONNECTING; the state change below notifies again.
                    CallCallback();
                    // The first key is the player, who was added in Login before this request.
                    GetScores(_userDatas.Keys.First(), ids);
                    state = STATE.ONLINE;
                }
                else
                {
                    Logout();
                }
			});

            // A post queued by FaceBookWallPost during login is sent here, without waiting for the
            // friends reply.
            if (_faceBookWallPostCallback != null)
            {
                Facebook.instance.graphRequest("v2.2/me/feed", HTTPVerb.POST, new Dictionary<string, object> {
                        { "message", _fbMessage },
                        { "link", _fbLink },
                        { "picture", _fbImage },
                        { "caption", "Zombie Harvest" }
                    }, (error, result) => 
                    {
                        _faceBookWallPostCallback(string.IsNullOrEmpty(error));
                        _faceBookWallPostCallback = null;
                    });
            }
            CheckLike();

		}
        else
        {
            if (force)
            {
                FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions", "user_friends", "user_likes" }, FacebookSessionDefaultAudience.EVERYONE);
            }
            else
            {
                Logout();
            }
        }
    }

    public void FacebookInviteFriends()
    {
        FacebookAndroid.showDialog("apprequests", new Dictionary<string, string>() {
                    { "title", "It's amazing!!!" },
                    { "message", "Come play my awesome game!" },
                });
    }

    Action<bool> _faceBookLikeCallback;

	/// <summary>
	/// Returns true only when the check starts now, while ONLINE. It returns false when refused (no
	/// app id, null callback, a check already pending, or CONNECTING), and also after queuing the
	/// callback and starting Login(true). In that last case the callback still runs later, from
	/// CheckPermissions or Logout.
	/// </summary>
	public bool CheckLike(Action<bool> callback)
    {
        if (string.IsNullOrEmpty(APvDZ_Platform.fbAppId))
        {
            return false;
        }

        if (callback == null || _faceBookLikeCallback != null || state == STATE.CONNECTING)
        {
            return false;
        }

        _faceBookLikeCallback = callback;
        if (state == STATE.ONLINE)
        {
            CheckLike();

            return true;
        }
        else
        {
            Login(true);
            return false;
        }
    }

    /// <summary>
    /// Queries the likes edge for a fixed page id; the result counts as true when its text contains
    /// that id. If it does not, a second query is handed to WaitForReturn.Do and the page URL is
    /// opened. That second query delivers its result, or false on error. Each path clears the
    /// callback after calling it.
    /// </summary>
    private void CheckLike()
    {
        if (_faceBookLikeCallback != null)
        {
            Facebook.instance.graphRequest("v2.2/me/likes/330434957130194", HTTPVerb.GET, (error, result) =>
            {
                if (string.IsNullOrEmpty(error))
                {
                    bool res = result.ToString().Contains("330434957130194");
                    if (res)
                    {
                        _faceBookLikeCallback(true);
                        _faceBookLikeCallback = null;
                    }
                    else
                    {
                        WaitForReturn.Do(() =>
                        {
                            Facebook.instance.graphRequest("v2.2/me/likes/330434957130194", HTTPVerb.GET, (error1, result1) =>
                            {
                                if (string.IsNullOrEmpty(error1))
                                {
                                    bool res1 = result1.ToString().Contains("330434957130194");
                                    _faceBookLikeCallback(res1);
                                    _faceBookLikeCallback = null;
                                }
                                else
                                {
                                    _faceBookLikeCallback(false);
                                    _faceBookLikeCallback = null;
                                }
                            });
                        });
                        Application.OpenURL("https://www.facebook.com/zombieharvest");
                    }
                }
                else
                {
                    _faceBookLikeCallback(false);
                    _faceBookLikeCallback = null;
                }
            });
        }
    }

    /// <summary>
    /// The stored message, image and link let a post requested while offline be sent later from
    /// CheckPermissions.
    /// </summary>
    Action<bool> _faceBookWallPostCallback;

    string _fbMessage;
    string _fbImage;
    string _fbLink;

    /// <summary>
    /// "%username%" in msg is replaced with "#". Returns true only when the post is sent now. False
    /// covers both refusal and deferral behind Login(true); after deferral the callback fires later
    /// from CheckPermissions or Logout.
    /// </summary>
    public bool FaceBookWallPost(string msg, string image, string link, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(APvDZ_Platform.fbAppId))
        {
            return false;
        }

        if (callback == null || _faceBookWallPostCallback != null || state == STATE.CONNECTING)
        {
            return false;
        }

        _fbMessage = msg.Replace("%username%", "#");
        _fbImage = image;
        _fbLink = link;
        _faceBookWallPostCallback = callback;

        if (state == STATE.ONLINE)
        {
            Facebook.instance.graphRequest("v2.2/me/feed", HTTPVerb.POST, new Dictionary<string, object> {
            { "message", _fbMessage },
            { "link", _fbLink },
            { "picture", _fbImage },
            { "caption", "Zombie Harvest" }
        }, (error, result) =>
            {
                _faceBookWallPostCallback(string.IsNullOrEmpty(error));
                _faceBookWallPostCallback = null;
            });

            return true;
        }
        else
        {
            Login(true);
            return false;
        }
    }

    #endregion

    #region Twitter

    /// <summary>
    /// Set after the first init so the Twitter handlers are subscribed only once.
    /// </summary>
    bool _twWasInit = false;

    string _twMsg;
    string _twImage;
    string _twLink;

    /// <summary>
    /// The handlers are lambdas with no stored references, so they stay subscribed. Every finished
    /// request reports true, and every failed one false, to whichever Twitter callback is pending.
    /// Thread.Sleep blocks the calling thread for 500 ms.
    /// </summary>
    void _twitterInit()
    {
        TwitterManager.loginSucceededEvent += (string username) =>
        {
            _twitterLogin();
        };
        TwitterManager.loginFailedEvent += (string error) =>
        {
            TwitterWallPostResult(false);
        };
        TwitterManager.requestDidFinishEvent += (object response) =>
        {
            TwitterWallPostResult(true);
        };
        TwitterManager.requestDidFailEvent += (string error) =>
        {
            TwitterWallPostResult(false);
        };
        TwitterManager.tweetSheetCompletedEvent += (result) =>
        {
            TwitterWallPostResult(result);
        };

        TwitterAndroid.init(APvDZ_Platform.twKey, APvDZ_Platform.twSecret, "twitterplugin");

        // wait for a bit for Twitter to initialize before doing anything
        System.Threading.Thread.Sleep(500);

        _twWasInit = true;
		// try to login right away after initialization
		_twitterLogin();
    }

    /// <summary>
    /// When not logged in, this shows the login dialog and stops; the login-success handler calls
    /// back here to carry out whichever action is pending.
    /// </summary>
    void _twitterLogin()
    {
        if (!TwitterAndroid.isLoggedIn())
        {
			TwitterAndroid.showLoginDialog(false);
            return;
        }

	    if (_twitterCallback != null)
		{
			_twPostMessage();
		}
        if (_followCallback != null)
        {
			_checkFollow();
        }
	}

    /// <summary>
    /// Prefixes the stored image name with the streaming-assets "/raw/" path, then blocks in 10 ms
    /// steps until the file is loaded. It posts the message and link, joined by a space, with the
    /// image bytes.
    /// </summary>
    void _twPostMessage()
    {
        _twImage = Application.streamingAssetsPath + "/raw/" + _twImage;

        WWW www = new WWW(_twImage);
        while (!www.isDone) Thread.Sleep(10);

        TwitterAndroid.postStatusUpdate(_twMsg + " " + _twLink, www.bytes);
    }

    /// <summary>
    /// Sends a follow request for a fixed user id. The outcome arrives through the request events,
    /// so success means the request succeeded.
    /// </summary>
    void _checkFollow()
    {
        TwitterAndroid.performRequest("post", "/1.1/friendships/create.json", new Dictionary<string, string> { { "user_id", "2817132247" }, { "follow", "true" } });
    }

    /// <summary>
    /// Stores the post fields, then initializes Twitter on first use or goes straight to login.
    /// </summary>
    void _loginAndPublishScoreTwitter(string msg, string image, string link)
    {
        _twMsg = msg;
        _twImage = image;
        _twLink = link;

        if (!_twWasInit)
        {
            _twitterInit();
        }
        else
        {
            _twitterLogin();
        }
    }

	#region TwitterWallPost

	Action<bool> _twitterCallback;

    /// <summary>
    /// Refuses when no key is configured, the callback is null, or any Twitter action is pending.
    /// Otherwise it returns true at once; the result arrives later through TwitterWallPostResult.
    /// </summary>
    public bool TwitterWallPost(string msg, string image, string link, Action<bool> callback)
    {
        if (string.IsNullOrEmpty(APvDZ_Platform.twKey))
        {
            return false;
        }

		if (callback == null || _twitterCallback != null || _followCallback != null)
        {
            return false;
        }

        _twitterCallback = callback;
        _loginAndPublishScoreTwitter(msg, image, link);

        return true;
    }

    /// <summary>
    /// Delivers the same value to every pending Twitter callback and clears them all.
    /// </summary>
    public void TwitterWallPostResult(bool value)
    {
        if (_twitterCallback != null)
        {
			_twitterCallback(value);
		}
		_twitterCallback = null;
        if (_followCallback != null)
        {
            _followCallback(value);
        }
		_followCallback = null;
    }

	#endregion

	#region CheckTwitterFollow

	Action<bool> _followCallback;

	/// <summary>
	/// Unlike TwitterWallPost, a refusal is reported by calling callback(false) at once. It also
	/// refuses when there is no network.
	/// </summary>
	public void CheckTwitterFollow(Action<bool> callback)
    {
        if (string.IsNullOrEmpty(APvDZ_Platform.twKey) || 
            Application.internetReachability == NetworkReachability.NotReachable ||
			_twitterCallback != null ||
			_followCallback != null)
        {
			callback(false);
            return;
        }

        _followCallback = callback;

        if (!_twWasInit)
        {
            _twitterInit();
        }
        else
        {
            _twitterLogin();
        }
    }	

	#endregion

	#endregion
}
