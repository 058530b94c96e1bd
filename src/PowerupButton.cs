/*
 * Drives one power-up button each frame. It shows the saved stock plus any extra charges, switches
 * the background sprite, and enables or disables the button under id-specific conditions. After 12
 * s of being usable it flashes a hint when the situation suits that power-up. AddExtra grants 2
 * charges, UseExtra spends them and WinLevel adds leftovers to the saved stock. Reset locks the
 * button when the required level progress is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupButton : MonoBehaviour {
	public const int ANNIHILATION = 0;
	public const int UNTOUCHABLE = 1;
	public const int FIRS_AID = 2;
    public Text count;
    public Button button;
    public GameObject flash;
    public GameObject hint;
	public Sprite[] backButtonSprite;

    public int id = -1;
	/// <summary>
	/// -100 never equals a real count, so the first Update always refreshes the display.
	/// </summary>
	int _count = -100;
	float _lockTime = 0; 
	float _time = 0;
    int _extra = 0;
    bool canUse = true;
	// Update is called once per frame
	public void Update() {
        int tmpCount = Upgrade.GetSpec(id) + Mathf.Max(_extra, 0);
        // A locked button shows -1, which hides the counter and uses the empty-looking sprite.
        if (canUse == false)
            tmpCount = -1;
        else
            tmpCount = Upgrade.GetSpec(id) + Mathf.Max(_extra, 0);
        if ( _count != tmpCount)
        {
            _count = tmpCount;
            // The displayed count is capped at 99.
            count.text = Mathf.Min(99, _count).ToString();
            
			if (_count >= 0) {
				count.transform.parent.gameObject.SetActive(true);
				(button.targetGraphic as Image).sprite = backButtonSprite[1];
			} else {
				count.transform.parent.gameObject.SetActive(false);
				button.interactable = false;
				flash.SetActive(false);
				(button.targetGraphic as Image).sprite = backButtonSprite[0];
			}
        }

        // isForce means the button must be disabled. canForce means the hint flash is allowed, by
        // default with at least 7 enemies.
        bool isForce = GameLogic.isEnd || GameLogic.isStartingLevel || _count < 0;
        bool canForce = (BaseEnemy.all.Count >= 7);

        switch(id) {
        case FIRS_AID:
            isForce = isForce || !Fertilizer.CanRestore();
            // First aid flashes when a restore is possible and the Fertilizer count is 2 or less.
            canForce = !isForce && Fertilizer.GetCount() <= 2;
            break;
        case UNTOUCHABLE:
                if (!GameLogic.isPause)
                {
                    if (_lockTime > 0)
                    {
                        // The lock from SetLockTime (3 s) counts down only while the game is not
                        // paused.
                        _lockTime -= Time.deltaTime;
                    }
                }   
            isForce = isForce || _lockTime > 0;
            
            // Untouchable flashes only with fewer annihilations than untouchables, and
            // annihilation flashes otherwise, so a tie favours annihilation.
            canForce = canForce && Upgrade.GetSpec(ANNIHILATION) < Upgrade.GetSpec(UNTOUCHABLE);
            break;
        case ANNIHILATION:
            isForce = isForce || !GameLogic.CanAnnihilation();
            canForce = canForce && !(Upgrade.GetSpec(UNTOUCHABLE) > Upgrade.GetSpec(ANNIHILATION));
            break;
        }

        // The XOR is true only when the wanted state differs from the current one, so colors and
        // the timer change only on a transition. The disabled color is white when no stock is left
        // and gray when the button is only blocked.
        if(isForce ^ !button.interactable) {
            if(isForce) {
                var cb = button.colors;
                cb.disabledColor = _count < 0 ? Color.white : Color.gray;
                button.colors = cb;
            }
            button.interactable = !isForce;
            if (!button.interactable)
            {
                _time = 0;
            }
        }        
        if(!GameLogic.isPause) {
            _time += Time.deltaTime;
            // Flashing sets _time to -4. The flash turns off once _time climbs back to 0, so it
            // lasts 4 s and the next one can come no sooner than 12 s after that.
            if (_time > 12f && button.interactable)
            {
                if (canForce)
                {
                    _time = -4;
                    flash.SetActive (true);
                }
            }
            if(_time >= 0) {
                flash.SetActive(false);
            }
        }
    }

    public void AddExtra()
    {
        _extra = 2;
        // A negative saved count is raised to 0 before the extras count.
        if (Upgrade.GetSpec(id) < 0)
        {
            Upgrade.AddSpec(id, -Upgrade.GetSpec(id));
        }
        canUse = true;
    }

    public void WinLevel()
    {
        if (_extra > 0)
        {
            Upgrade.AddSpec(id, _extra);
            _extra = 0;
        }
    }

    public void Reset()
    {
        _extra = 0;
        canUse = true;
        switch (id)
        {
            case FIRS_AID:
                // The button stays usable only if GetLevelPoints for the fixed level pair of its
                // id is above 0.
                if (APvDZ_Progress.GetLevelPoints(0,16) <= 0)
                {
                    canUse = false;                   
                }
                break;
            case UNTOUCHABLE:
                if (APvDZ_Progress.GetLevelPoints(0, 12) <= 0)
                {
                    canUse = false;                    
                }
                break;
            case ANNIHILATION:
                if (APvDZ_Progress.GetLevelPoints(0, 23) <= 0)
                {
                    canUse = false;                    
                }
                break;
        }
        var colors = button.colors;
        colors.disabledColor = Color.white;
        button.colors = colors;
    }

    public bool UseExtra()
    {
        // Decrements even when no extra is left. After AddExtra, calls go 2→1 true, 1→0 true, then
        // 0→-1 false. Update clamps negative values to 0 for display.
        return (--_extra) >= 0;
    }

    public void SetLockTime() {
        _lockTime = 3.0f;
    }
}
